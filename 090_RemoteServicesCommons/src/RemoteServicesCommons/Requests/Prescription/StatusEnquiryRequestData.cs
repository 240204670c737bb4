/*
 * Status enquiry request with a nullable From–To time window and a protocol number.
 */
using System;

namespace RemoteServicesCommons.Requests.Prescription
{
    public class StatusEnquiryRequestData : BaseRequestData
    {
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public string ProtocolNumber { get; set; }
    }
}
