/*
 * Request carrying a care plan document together with the operation type to apply to it.
 */
using RemoteServicesCommons.Models.CarePlan;

namespace RemoteServicesCommons.Requests.CarePlan
{
    public class CarePlanDispatchRequestData : BaseRequestData
    {
        public CarePlanDocumentData CarePlanDocumentData { get; set; }

        public OperationTypeEnum OperationType { get; set; }
    }
}
