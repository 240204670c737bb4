/*
 * Shared prescription header model with two small helpers: Barcode holds two bar strings and
 * Diagnosis a code with its description. Header gathers identifiers, barcode, type, diagnosis,
 * flags, priority and the back-side data of a prescription. References such as Barcode, Diagnosis
 * and Back start null.
 */
using System;
using System.Collections.Generic;

namespace RemoteServicesCommons.Models.Prescription
{
    public class Barcode
    {
        public string Bar1 { get; set; }
        public string Bar2 { get; set; }
    }
    public class Diagnosis
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Common model to be used by esrifta and recetta. All fields all nullable to ease parsing and to manage different requirements among the two systems
    /// </summary>
    public class Header
    {
        public string NRE { get; set; }
        public string NRBE { get; set; }
        public string SacProtocol { get; set; }
        public string Header1 { get; set; }
        public string Header2 { get; set; }
        public Barcode Barcode { get; set; }
        public PrescriptionType PrescriptionType { get; set; }
        public string ExemptionCode { get; set; }
        public Diagnosis Diagnosis { get; set; }
        /// <summary>
        /// Value-typed members, Created, the enums and the bools, cannot be null: unset, they hold
        /// DateTime.MinValue, the enum's zero value and false.
        /// </summary>
        public DateTime Created { get; set; }
        public EncounterType EncounterType { get; set; }
        public PrescriptionFlag PrescriptionFlag { get; set; }
        public Priority Priority { get; set; }
        public PrescriptionBack Back { get; set; }
        public bool Anonymous { get; set; }
        public string DiagnosticQuestion { get; set; }
        public string ExtraInfo { get; set; }
        public string ReceiptType { get; set; }
        public DematType DematType { get; set; }
        public bool UseRegionalTemplate { get; set; }
        /// <summary>
        /// No constructor creates this list, so it stays null until assigned.
        /// </summary>
        public List<string> HidingReasons { get; set; }

        public string AccessToken { get; set; }
    }
}
