/*
 * Foreign identity data as strings plus two nullable dates, which stay null when absent.
 */
using System;

namespace RemoteServicesCommons.Models.Prescription
{
    public class PrescriptionBack
    {
        public string ForeignCountry { get; set; }
        public string InChargeInstitution { get; set; }
        public string PersonalIdentificationNumber { get; set; }
        public string IdentificationCardNumber { get; set; }
        public DateTime? ForeignBirthDate { get; set; }
        public DateTime? CardExpireDate { get; set; }
    }
}
