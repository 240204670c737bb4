using System;
using System.Collections.Generic;


namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Data class which encapsulates the patient data associated with a MPIPatientId
    /// </summary>
    [Serializable]
    public class X1V1MPIPatient : IX1V1PatientBase, IDisposable
    {
        /// <summary>
        /// MPIPatientId
        /// </summary>
        public long? MPIPatientId { get; set; }
        /// <summary>
        /// Patient family name
        /// </summary>
        public string FamilyName { get; set; }
        /// <summary>
        /// Patient given name
        /// </summary>
        public string GivenName { get; set; }
        /// <summary>
        /// Patient birth date
        /// </summary>
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Patient gender
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// Patient phone number #1
        /// </summary>
        public string PhoneNumber1 { get; set; }
        /// <summary>
        /// Patient phone number #2
        /// </summary>
        public string PhoneNumber2 { get; set; }
        /// <summary>
        /// Patient citizenship
        /// </summary>
        public string Citizenship { get; set; }
        /// <summary>
        /// Patient time of death
        /// </summary>
        public DateTime? DeathTime { get; set; }
        /// <summary>
        /// Patient ethnic group
        /// </summary>
        public string EthnicGroup { get; set; }
        /// <summary>
        /// Alternate patient identifiers (e.g. fiscal code)
        /// </summary>
        public List<PatientIdentifier> AdditionalIdentifiers;

        public PatientAddress BirthAddress;
        public PatientAddress LegalAddress;
        public PatientAddress HomeAddress;
        /// <summary>
        /// Identifies whether the pastient is dead or not
        /// </summary>
        public string DeathIndicator { get; set; }
        /// <summary>
        /// Tells whether the patient is dead ot not
        /// </summary>
        public bool IsDeceased
        {
            // The patient counts as deceased when the indicator is "Y" (in either case) or when a
            // death time later than DateTime.MinValue is set. Either one alone is enough.
            get
            {
                return ((string.Compare(this.DeathIndicator, "Y", true) == 0) ||
                        (this.DeathTime != null && ((DateTime)this.DeathTime) > DateTime.MinValue));
            }
        }

        /// <summary>
        /// Get patient id for the specified Assigning Authority 
        /// Used to scan the available ids (the PatientIdentifier list) and return the specific id
        /// </summary>
        /// <param name="aa">Assigning Authority (PatientIdentifier) coordinates</param>
        /// <returns>Id (PatientIdentifier) associated with the supplied Assigning Authority</returns>
        public PatientIdentifier GetIdentifier(AssigningAuthority aa)
        {
            // The list is searched in order and the first identifier whose namespace and universal
            // id both match, ignoring case, is returned. Null is returned when none matches.
            foreach (PatientIdentifier pid in this.AdditionalIdentifiers)
            {
                if (String.Compare(pid.IDAssigningAuthority.NamespaceID, aa.NamespaceID, true) == 0 &&
                                         String.Compare(pid.IDAssigningAuthority.UniversalID, aa.UniversalID, true) == 0)
                    return pid;
            }

            return null;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public X1V1MPIPatient()
        {
            // Every collection and address starts non-null, so callers can add identifiers or set
            // address fields without null checks.
            this.AdditionalIdentifiers = new List<PatientIdentifier>();
            this.BirthAddress = new PatientAddress();
            this.LegalAddress = new PatientAddress();
            this.HomeAddress = new PatientAddress();
            // Each address type is preset to the value the reply parser uses to tell addresses
            // apart. Changing one here needs the matching case in the search parsing changed too.
            this.BirthAddress.AddressType = "BirthPlace";
            this.LegalAddress.AddressType = "Legal";
            this.HomeAddress.AddressType = "H";
        }

        /// <summary>
        /// This holds no resources, so Dispose does nothing. It exists only so the object can be
        /// used in a using block.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
