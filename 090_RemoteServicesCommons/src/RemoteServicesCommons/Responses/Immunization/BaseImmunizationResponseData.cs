/*
 * Immunization response carrying a single association id string.
 */
namespace RemoteServicesCommons.Responses.Immunization
{
    public class BaseImmunizationResponseData : BaseResponseData
    {
        public string AssociationId { get; set; }
    }
}
