/*
 * Dispatch response returning the insertion date, protocol number and document string for the care
 * plan.
 */
using System;

namespace RemoteServicesCommons.Responses.CarePlan
{
    public class CarePlanDispatchResponseData : BaseResponseData
    {
        public DateTime InsertionDate { get; set; }

        public string ProtocolNumber { get; set; }

        public string Document { get; set; }
    }
}
