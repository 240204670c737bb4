/*
 * Outcome request over a start–finish window; both bounds are non-nullable, so an unset one is
 * DateTime.MinValue.
 */
using System;

namespace RemoteServicesCommons.Requests.FSEINI
{
    public class MetadataReportOutcomeRequestData : BaseRequestData
    {
        public DateTime StartTime { get; set; }
        public DateTime FinishTime { get; set; }
    }
}
