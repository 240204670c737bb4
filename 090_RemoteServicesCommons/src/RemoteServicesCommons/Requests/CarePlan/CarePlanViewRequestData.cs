/*
 * Request that names, by protocol number, the care plan to view.
 */
namespace RemoteServicesCommons.Requests.CarePlan
{
    public class CarePlanViewRequestData : BaseRequestData
    {
        public string ProtocolNumber { get; set; }
    }
}
