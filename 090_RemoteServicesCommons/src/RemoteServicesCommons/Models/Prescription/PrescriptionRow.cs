/*
 * One prescription line: code, description, counts, drug grouping fields, the NT pair and extra
 * data; Quantity and NumberOfRepeats default to zero.
 */
using System.Collections.Generic;

namespace RemoteServicesCommons.Models.Prescription
{
    public class PrescriptionRow
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public int NumberOfRepeats { get; set; }
        public string AIFANote { get; set; }
        public string AtcCode { get; set; }
        public string Dosage { get; set; }

        public string EqualityGroupCode { get; set; }
        public string EqualityGroupDescription { get; set; }

        public string ReplaceableCode { get; set; }
        public string ReplaceableReason { get; set; }

        //NT (Nota di Trasmissione) usata nel NRE delle prestazioni specialistiche
        public string CodeNT { get; set; }
        public string DescriptionNT { get; set; }

        /// <summary>
        /// Keyed by string, unlike the list on Person, and created by no constructor, so it stays
        /// null until set.
        /// </summary>
        public Dictionary<string, ExtraInfo> ExtraInfo { get; set; }
    }
}
