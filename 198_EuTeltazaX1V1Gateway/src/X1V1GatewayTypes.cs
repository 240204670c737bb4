/*
 * Serializable value holders for classification metadata, event codes, external identifiers and
 * patient source data. Three of the four classes expose a ShallowCopy built on MemberwiseClone.
 * EventCodeValue fixes its classification scheme in the constructor. ExternalIdentifier rewrites
 * its scheme to carry a urn:uuid: prefix on every assignment.
 */
using System;
using It.Eim.Logging;
using System.Xml.XPath;
using Eu.Teltaza.X1V1Gateway.DAL;

namespace Eu.Teltaza.X1V1Gateway
{
    [Serializable]
    public class AffinityDomainMetadataValue
    {
        internal string classificationScheme;

        public AffinityDomainMetadataValue ShallowCopy()
        {
            // For this class every field is a string, and strings are immutable, so the copy can
            // be changed without affecting the original.
            return (AffinityDomainMetadataValue)this.MemberwiseClone();
        }

        public string ClassificationScheme
        {
            get { return classificationScheme; }
            set { this.classificationScheme = value; }
        }

        public string Value;
        public string DisplayName;
        public string codingScheme;

        public AffinityDomainMetadataValue(string classSch)
        {
            classificationScheme = classSch;
            // The chained assignment leaves all three public fields non-null.
            Value = DisplayName = codingScheme = string.Empty;
        }

        public AffinityDomainMetadataValue(string classSch, string displayName, string codingSch, string value)
        {
            classificationScheme = classSch;
            Value = value;
            DisplayName = displayName;
            codingScheme = codingSch;
        }
    }

    [Serializable]
    public class EventCodeValue
    {
        internal string classificationScheme;
        public EventCodeValue ShallowCopy()
        {
            return (EventCodeValue)this.MemberwiseClone();
        }

        public string Value;
        public string DisplayName;
        public string codingScheme;

        public EventCodeValue(string displayName, string codingSch, string value)
        {
            // Every instance gets this same fixed scheme, whatever the constructor arguments are,
            // and no public setter exists to change it.
            classificationScheme = "urn:uuid:2c6b8cb7-8b2a-4051-b291-b1ae6a575ef4";
            Value = value;
            DisplayName = displayName;
            codingScheme = codingSch;
        }
    }

    [Serializable]
    public class ExternalIdentifier
    {
        private string identificationScheme;
        public string IdentificationScheme
        {
            get { return identificationScheme; }
            set 
            {
                // Only a non-null value that lacks the prefix is changed. For example, "abc"
                // becomes "urn:uuid:abc", "urn:uuid:abc" stays as it is, and null is stored as
                // null.
                if (value != null && !value.StartsWith("urn:uuid:")) value = "urn:uuid:" + value;
                identificationScheme = value;            
            }
        }

        public string Value { get; set; }

        public ExternalIdentifier()
        {
            IdentificationScheme = Value = string.Empty;
        }

        public ExternalIdentifier(string inputIdentificScheme, string value)
        {
            // Goes through the property setter, so the prefix rule applies here too.
            IdentificationScheme = inputIdentificScheme;
            Value = value;
        }
    }

    /// <summary>
    /// Contiene le informazioni anagrafiche relative al paziente che scaturisce dalla richiesta di un iter alll'A.S.L.
    /// </summary>
    [Serializable]
    public class XDSbSourcePatientInfo : X1V1MPIPatient
    {
        #region OBSOLETE PROPERTY
        /// <summary>
        /// Passing true as the error flag makes any use of these fields a compile error rather than
        /// a warning.
        /// </summary>
        [Obsolete("Utilizzare le proprietà BirthAddress/LegalAddress/HomeAddress", true)]
        public string StreetAddress;

        [Obsolete("Utilizzare le proprietà BirthAddress/LegalAddress/HomeAddress", true)]
        public string City;

        [Obsolete("Utilizzare le proprietà BirthAddress/LegalAddress/HomeAddress", true)]
        public string PostalCode;

        [Obsolete("Utilizzare le proprietà BirthAddress/LegalAddress/HomeAddress", true)]
        public string State;

        #endregion
        public XDSbSourcePatientInfo()
            : base() { }

        public XDSbSourcePatientInfo ShallowCopy()
        {
            // The copy is shallow, so any reference-typed fields inherited from X1V1MPIPatient
            // stay shared with the original.
            return (XDSbSourcePatientInfo)this.MemberwiseClone();
        }
    }
}
