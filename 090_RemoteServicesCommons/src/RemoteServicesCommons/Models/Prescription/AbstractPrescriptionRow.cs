/*
 * Abstract base for one prescription row, holding plain settable properties for the item's code,
 * description, quantity, repeats, dosage, ATC code, equality group, replaceability and extra keyed
 * data; only derived types can be created.
 */
using System.Collections.Generic;

namespace RemoteServicesCommons.Models.Prescription
{
    public abstract class AbstractPrescriptionRow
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
        public string CodeNT { get; set; }
        public string DescriptionNT { get; set; }
        /// <summary>
        /// No initializer or constructor sets this, so it stays null until a caller assigns a
        /// dictionary.
        /// </summary>
        public Dictionary<string, ExtraInfo> ExtraInfo { get; set; }
    }

}
