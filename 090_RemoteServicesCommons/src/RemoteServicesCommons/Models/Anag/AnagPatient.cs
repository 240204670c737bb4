/*
 * Patient with practitioner choice and revocation dates, an assistance end date and extra code
 * strings; all three dates are nullable.
 */
using System;

namespace RemoteServicesCommons.Models.Anag
{
    public class AnagPatient : Patient
    {
        public DateTime? PractitionerChoiceDate { get; set; }
        public DateTime? PractitionerRevocationDate { get; set; }
        public DateTime? SSNAssistanceEndDate { get; set; }
        public string Mba { get; set; }
        public string PractitionerCode { get; set; }
        public string HealthCode { get; set; }
    }
}
