/*
 * Holds one antigen's immunization status: antigen and status codes with their descriptions, a
 * dose number, and minimum, last and next administration dates that may be null.
 */
using System;

namespace CommonUtils.Models.Immunization
{
    public class ImmunizationData
    {
        public string AntigenCode { get; set; }
        public string AntigenDescription { get; set; }
        public string StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public int DoseNumber { get; set; }
        public DateTime? MinimumAdministrationDate { get; set; }
        public DateTime? LastAdministrationDate { get; set; }
        public DateTime? NextAdministrationDate { get; set; }
    }
}
