/*
 * Care plan summary; Start and End are non-nullable, so unset ones hold DateTime.MinValue.
 */
using System;

namespace RemoteServicesCommons.Models.CarePlan
{
    public class CarePlanInfo
    {
        public string ProtocolNumber { get; set; }
        public string CarePlanType { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool Cancelled { get; set; }
    }
}
