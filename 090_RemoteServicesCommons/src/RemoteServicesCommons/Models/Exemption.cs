/*
 * Exemption record with codes, a description, a type and two nullable dates that stay null when
 * unknown.
 */
using System;
using System.Collections.Generic;

namespace RemoteServicesCommons.Models
{
    public class Exemption
    {
        public string NationalCode { get; set; }
        public string CountyCode { get; set; }
        public List<string> ConditionCodes { get; set; }
        public string Description { get; set; }
        public ExemptionType Type { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? ExpireDate { get; set; }

        /// <summary>
        /// ConditionCodes starts as an empty list, so items can be added at once, though its setter
        /// can still replace it with null.
        /// </summary>
        public Exemption()
        {
            ConditionCodes = new List<string>();
        }
    }
}
