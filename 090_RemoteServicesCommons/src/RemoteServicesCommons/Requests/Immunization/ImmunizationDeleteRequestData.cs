/*
 * Request that names, by association id, the immunization record to delete.
 */
namespace RemoteServicesCommons.Requests.Immunization
{
    public class ImmunizationDeleteRequestData : BaseRequestData
    {
        public string AssociationId { get; set; }
    }
}
