/*
 * Immunization retrieval request that relies only on the base request fields.
 */
using RemoteServicesCommons.Requests;

namespace RemoteServicesCommons.Requests.Immunization
{
    public class ImmunizationRetrieveRequestData : BaseRequestData
    {
    }
}
