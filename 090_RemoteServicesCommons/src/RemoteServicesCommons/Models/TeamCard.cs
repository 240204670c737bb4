/*
 * Card identity strings with a non-nullable ExpirationDate, which holds DateTime.MinValue when not
 * set.
 */
using System;

namespace RemoteServicesCommons.Models
{
    public class TeamCard
    {
        public string CountryCode { get; set; }
        public string PersonalIdentificationNumber { get; set; }
        public string InstitutionIdentificationNumber { get; set; }
        public string IdentificationCard { get; set; }
        public DateTime ExpirationDate { get; set; }
    }
}
