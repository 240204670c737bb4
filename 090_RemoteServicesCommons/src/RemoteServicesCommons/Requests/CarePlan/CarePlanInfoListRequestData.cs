/*
 * Request listing care plans by search type and plan type string, with nullable start and end
 * times.
 */
using RemoteServicesCommons.Models.CarePlan;
using System;

namespace RemoteServicesCommons.Requests.CarePlan
{
    public class CarePlanInfoListRequestData : BaseRequestData
    {
        public SearchTypeEnum SearchType { get; set; }

        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }

        public string CarePlanType { get; set; }
    }
}
