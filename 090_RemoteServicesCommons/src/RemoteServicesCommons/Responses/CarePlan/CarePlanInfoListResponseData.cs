/*
 * Care plan list response whose constructor starts CarePlanInfo as an empty list, so the list is
 * never null unless it is reassigned.
 */
using RemoteServicesCommons.Models.CarePlan;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.CarePlan
{
    public class CarePlanInfoListResponseData : BaseResponseData
    {
        public List<CarePlanInfo> CarePlanInfo { get; set; }

        public CarePlanInfoListResponseData() : base()
        {
            CarePlanInfo = new List<CarePlanInfo>();
        }
    }
}
