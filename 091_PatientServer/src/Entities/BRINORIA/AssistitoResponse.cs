/*
 * Deserialization target for a single patient record read with XmlSerializer. Most elements map
 * one-to-one to string properties, the sex code is normalized in its setter, and each dd/MM/yyyy
 * date arrives through a string proxy property that parses into a DateTime excluded from XML. The
 * proxies return null, so dates flow only in the reading direction. Patient's AssistitoResponse
 * constructor consumes this object, including the nested exemptions.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace PatientServer.Entities.BRINORIA
{
    [XmlRoot(ElementName = "AssistitoResponse")]
    public class AssistitoResponse
    {
        [XmlElement(ElementName = "AssistitoCentraleId")]
        public string AssistitoCentraleId { get; set; }
        [XmlElement(ElementName = "Cognome")]
        public string Cognome { get; set; }
        [XmlElement(ElementName = "Nome")]
        public string Nome { get; set; }
        /// <summary>
        /// Backing field for Sesso; holds the normalized value, or null when the element was empty.
        /// </summary>
        string _sesso;

        [XmlElement(ElementName = "Sesso")]
        public string Sesso
        {
            get
            {
                return _sesso;
            }
            set
            {
                // An empty or missing code becomes null instead of an empty string.
                if(string.IsNullOrEmpty(value))
                {
                    _sesso = null;
                    return;
                }
                // Case-insensitive match: "M" or "m" becomes "male", "F" or "f" becomes "female",
                // and any other code, such as "X", is kept exactly as received.
                switch (value.ToLower())
                {
                    case "m":
                        _sesso = "male";
                        break;
                    case "f":
                        _sesso = "female";
                        break;
                    default:
                        _sesso = value;
                        break;
                }
            }

        }
        /// <summary>
        /// Parsed birth date; when the element is missing or empty it stays default(DateTime), that
        /// is DateTime.MinValue, because the type is not nullable.
        /// </summary>
        [XmlIgnore]
        public DateTime NascitaData { get; set; }
        [XmlElement(ElementName = "NascitaData")]
        public string NascitaDataString
        {
            // Always null so the parsed date is never written back; XmlSerializer omits a null
            // string element when serializing.
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Exact invariant parse: two-digit day, two-digit month and four-digit year
                    // separated by slashes; an unpadded day or a dash-separated value throws,
                    // which stops deserialization of the whole response.
                    NascitaData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
        [XmlElement(ElementName = "NascitaIstat")]
        public string NascitaIstat { get; set; }
        [XmlElement(ElementName = "NascitaDescrizione")]
        public string NascitaDescrizione { get; set; }
        [XmlElement(ElementName = "NascitaProvinciaSigla")]
        public string NascitaProvinciaSigla { get; set; }
        [XmlElement(ElementName = "CodiceFiscale")]
        public string CodiceFiscale { get; set; }
        /// <summary>
        /// Copied into Patient.HealthCode.
        /// </summary>
        [XmlElement(ElementName = "DocumentoSanitario")]
        public string DocumentoSanitario { get; set; }
        [XmlElement(ElementName = "NazionalitaIstat")]
        public string NazionalitaIstat { get; set; }
        [XmlElement(ElementName = "NazionalitaDescrizione")]
        public string NazionalitaDescrizione { get; set; }
        /// <summary>
        /// Residenza fields feed the Home address in Patient, and Domicilio fields the Working one.
        /// </summary>
        [XmlElement(ElementName = "ResidenzaIstat")]
        public string ResidenzaIstat { get; set; }
        [XmlElement(ElementName = "ResidenzaDescrizione")]
        public string ResidenzaDescrizione { get; set; }
        [XmlElement(ElementName = "ResidenzaProvinciaSigla")]
        public string ResidenzaProvinciaSigla { get; set; }
        [XmlElement(ElementName = "ResidenzaTerritorio")]
        public string ResidenzaTerritorio { get; set; }
        [XmlElement(ElementName = "ResidenzaDistretto")]
        public string ResidenzaDistretto { get; set; }
        [XmlElement(ElementName = "ResidenzaIndirizzo")]
        public string ResidenzaIndirizzo { get; set; }
        [XmlElement(ElementName = "ResidenzaCap")]
        public string ResidenzaCap { get; set; }

        /// <summary>
        /// Same proxy pattern as the birth date: stays DateTime.MinValue unless ResidenzaData holds
        /// a dd/MM/yyyy string.
        /// </summary>
        [XmlIgnore]
        public DateTime ResidenzaData { get; set; }
        [XmlElement(ElementName = "ResidenzaData")]
        public string ResidenzaDataString
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ResidenzaData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
        [XmlElement(ElementName = "DomicilioIstat")]
        public string DomicilioIstat { get; set; }
        [XmlElement(ElementName = "DomicilioDescrizione")]
        public string DomicilioDescrizione { get; set; }
        [XmlElement(ElementName = "DomicilioProvinciaSigla")]
        public string DomicilioProvinciaSigla { get; set; }
        [XmlElement(ElementName = "DomicilioTerritorio")]
        public string DomicilioTerritorio { get; set; }
        [XmlElement(ElementName = "DomicilioDistretto")]
        public string DomicilioDistretto { get; set; }
        [XmlElement(ElementName = "DomicilioIndirizzo")]
        public string DomicilioIndirizzo { get; set; }
        [XmlElement(ElementName = "DomicilioCap")]
        public string DomicilioCap { get; set; }
        [XmlElement(ElementName = "RecapitoTelefonico")]
        public string RecapitoTelefonico { get; set; }
        [XmlElement(ElementName = "RecapitoTelefonicoSecondario")]
        public string RecapitoTelefonicoSecondario { get; set; }
        /// <summary>
        /// Of the three MedicoBase values, Patient copies only MedicoBaseCodiceRegionale, into
        /// PractitionerCode.
        /// </summary>
        [XmlElement(ElementName = "MedicoBaseCodiceFiscale")]
        public string MedicoBaseCodiceFiscale { get; set; }
        [XmlElement(ElementName = "MedicoBaseCodiceRegionale")]
        public string MedicoBaseCodiceRegionale { get; set; }
        [XmlElement(ElementName = "MedicoBaseCognomeNome")]
        public string MedicoBaseCognomeNome { get; set; }
        /// <summary>
        /// Same proxy pattern: stays DateTime.MinValue unless MedicoBaseData holds a dd/MM/yyyy
        /// string.
        /// </summary>
        [XmlIgnore]
        public DateTime MedicoBaseData { get; set; }
        [XmlElement(ElementName = "MedicoBaseData")]
        public string MedicoBaseDataString
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    MedicoBaseData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
        /// <summary>
        /// Nested exemptions wrapper; null when the element is absent, which Patient checks before
        /// iterating.
        /// </summary>
        [XmlElement(ElementName = "Esenzioni")]
        public Esenzioni Esenzioni { get; set; }
    }
}
