/*
 * Protocol number, status strings and an EvasionDate that holds DateTime.MinValue when unset.
 */
using System;

namespace RemoteServicesCommons.Models.Prescription
{
    public class StatusEnquiryData
    {

        public string ProtocolNumber { get; set; }
        public DateTime EvasionDate { get; set; }
        public string StatusCode { get; set; }
        public string StatusDescription { get; set; }

    }
}
