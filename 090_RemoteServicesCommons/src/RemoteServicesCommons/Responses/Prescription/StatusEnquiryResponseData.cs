/*
 * Status enquiry response holding a StatusEnquiryData list; nothing here creates the list, so it
 * starts null.
 */
using RemoteServicesCommons.Models.Prescription;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.Prescription
{
    public class StatusEnquiryResponseData : BaseResponseData
    {
        public List<StatusEnquiryData> StatusEnquiryData { get; set; }
    }
}
