/*
 * Request that names, by protocol number, the care plan to delete.
 */
namespace RemoteServicesCommons.Requests.CarePlan
{
    public class CarePlanDeleteRequestData : BaseRequestData
    {
        public string ProtocolNumber { get; set; }
    }
}
