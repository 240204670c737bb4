/*
 * Maps the AssistitoResponse XML element onto an object for XmlSerializer, with one property per
 * child element. Three dates arrive as dd/MM/yyyy text. Each date goes into a string property that
 * parses it with the invariant culture and stores the result in a DateTime property the serializer
 * ignores. The Sesso setter turns the codes m and f, in either case, into male and female and
 * keeps any other text. The string date properties always return null, so the dates are filled
 * only while reading XML, and writing the object back emits no date elements.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace RemoteServicesCommons.Responses.Anag
{
    /// <summary> AssistitoResponseData shown below is the format version 1.4
    /// <AssistitoResponse>
    ///  <AssistitoCentraleId>
    ///   <Id></Id>
    ///   <Tipo>Nazionale</Tipo>
    ///   <Sistema>CSS</Sistema>
    ///  </AssistitoCentraleId>
    ///   <Cognome></Cognome>
    ///   <Nome></Nome>
    ///   <Sesso>M</Sesso>
    ///   <NascitaData>dd/MM/yyyy</NascitaData>
    ///   <NascitaIstat></NascitaIstat>
    ///   <NascitaDescrizione></NascitaDescrizione>
    ///   <NascitaProvinciaSigla></NascitaProvinciaSigla>
    ///   <CodiceFiscale></CodiceFiscale>
    ///   <DocumentoSanitario></DocumentoSanitario>
    ///   <NazionalitaIstat>100</NazionalitaIstat>
    ///   <NazionalitaDescrizione>Italia</NazionalitaDescrizione>
    ///   <ResidenzaIstat></ResidenzaIstat>
    ///   <ResidenzaDescrizione></ResidenzaDescrizione>
    ///   <ResidenzaProvinciaSigla></ResidenzaProvinciaSigla>
    ///   <ResidenzaTerritorio>1</ResidenzaTerritorio>
    ///   <ResidenzaDistretto>1</ResidenzaDistretto>
    ///   <ResidenzaIndirizzo></ResidenzaIndirizzo>
    ///   <ResidenzaCap></ResidenzaCap>
    ///   <ResidenzaData>dd/MM/yyyy</ResidenzaData>
    ///   <DomicilioIstat></DomicilioIstat>
    ///   <DomicilioDescrizione></DomicilioDescrizione>
    ///   <DomicilioProvinciaSigla></DomicilioProvinciaSigla>
    ///   <DomicilioTerritorio></DomicilioTerritorio>
    ///   <DomicilioDistretto></DomicilioDistretto>
    ///   <DomicilioIndirizzo></DomicilioIndirizzo>
    ///   <DomicilioCap></DomicilioCap>
    ///   <RecapitoTelefonico></RecapitoTelefonico>
    ///   <RecapitoTelefonicoSecondario></RecapitoTelefonicoSecondario>
    ///   <MedicoBaseCodiceFiscale></MedicoBaseCodiceFiscale>
    ///   <MedicoBaseCodiceRegionale></MedicoBaseCodiceRegionale>
    ///   <MedicoBaseCognomeNome></MedicoBaseCognomeNome>
    ///   <MedicoBaseData>dd/MM/yyyy</MedicoBaseData>
    ///   <Esenzioni>
    ///     <AslAssistitoRegione>01</AslAssistitoRegione>
    ///     <AslAssistitoCodice>056</AslAssistitoCodice>
    ///     <EsenzioneCodiceMinisteriale1>E25</EsenzioneCodiceMinisteriale1>
    ///     <EsenzioneCodiceRegionale1>E700</EsenzioneCodiceRegionale1>
    ///     <EsenzioneDataInizio1>dd/MM/yyyy</EsenzioneDataInizio1>
    ///     <EsenzioneDataFine1>dd/MM/yyyy</EsenzioneDataFine1>
    ///   </Esenzioni>
    /// </AssistitoResponse>
    /// </summary>
    [XmlRoot(ElementName = "AssistitoResponse")]
    public class AssistitoResponseData : BaseResponseData
    {
        [XmlElement(ElementName = "AssistitoCentraleId")]
        public string AssistitoCentraleId { get; set; }

        [XmlElement(ElementName = "Cognome")]
        public string Cognome { get; set; }

        [XmlElement(ElementName = "Nome")]
        public string Nome { get; set; }

        /// <summary>
        /// Backing field holding the normalized value that the Sesso getter returns unchanged.
        /// </summary>
        private string _sesso;

        [XmlElement(ElementName = "Sesso")]
        public string Sesso
        {
            get
            {
                return _sesso;
            }
            set
            {
                // Null and empty input both store null, so an empty Sesso element reads back as
                // null rather than an empty string.
                if (string.IsNullOrEmpty(value))
                    _sesso = null;
                else
                {
                    // Lower-casing lets "M" and "m" match the same case; for example "F" is stored
                    // as "female".
                    switch (value.ToLower())
                    {
                        case "m":
                            _sesso = "male";
                            break;
                        case "f":
                            _sesso = "female";
                            break;
                        // Any other value, such as "X" or an already spelled-out "male", is stored
                        // exactly as received, casing included.
                        default:
                            _sesso = value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Parsed value of the NascitaData element; XmlIgnore stops the serializer mapping this
        /// DateTime directly, and it stays DateTime.MinValue when the element is missing or empty.
        /// </summary>
        [XmlIgnore]
        public DateTime NascitaData { get; set; }

        /// <summary>
        /// Receives the raw NascitaData text during deserialization and converts it into
        /// NascitaData.
        /// </summary>
        [XmlElement(ElementName = "NascitaData")]
        public string NascitaDataString
        {
            // Returning null means the serializer writes no NascitaData element when the object is
            // serialized.
            get => null;
            set
            {
                // Empty text leaves NascitaData untouched. Other text must match dd/MM/yyyy
                // exactly: "05/03/1980" gives 5 March 1980, while "5/3/1980" or "1980-03-05" makes
                // ParseExact throw a FormatException that aborts deserialization.
                if (!string.IsNullOrEmpty(value))
                    NascitaData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Codes such as Istat, CAP and territory values are kept as strings, so leading zeros
        /// arrive exactly as sent.
        /// </summary>
        [XmlElement(ElementName = "NascitaIstat")]
        public string NascitaIstat { get; set; }

        [XmlElement(ElementName = "NascitaDescrizione")]
        public string NascitaDescrizione { get; set; }

        [XmlElement(ElementName = "NascitaProvinciaSigla")]
        public string NascitaProvinciaSigla { get; set; }

        [XmlElement(ElementName = "CodiceFiscale")]
        public string CodiceFiscale { get; set; }

        [XmlElement(ElementName = "DocumentoSanitario")]
        public string DocumentoSanitario { get; set; }

        [XmlElement(ElementName = "NazionalitaIstat")]
        public string NazionalitaIstat { get; set; }

        [XmlElement(ElementName = "NazionalitaDescrizione")]
        public string NazionalitaDescrizione { get; set; }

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
        /// Parsed ResidenzaData value, filled only through ResidenzaDataString; it stays
        /// DateTime.MinValue when the element is absent or empty.
        /// </summary>
        [XmlIgnore]
        public DateTime ResidenzaData { get; set; }

        [XmlElement(ElementName = "ResidenzaData")]
        public string ResidenzaDataString
        {
            // Returns null like the other date strings, so serialization never writes a
            // ResidenzaData element.
            get => null;
            set
            {
                // Same strict dd/MM/yyyy rule as NascitaData: "31/12/2020" parses, while a value
                // with a time part throws a FormatException.
                if (!string.IsNullOrEmpty(value))
                    ResidenzaData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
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

        [XmlElement(ElementName = "MedicoBaseCodiceFiscale")]
        public string MedicoBaseCodiceFiscale { get; set; }

        [XmlElement(ElementName = "MedicoBaseCodiceRegionale")]
        public string MedicoBaseCodiceRegionale { get; set; }

        [XmlElement(ElementName = "MedicoBaseCognomeNome")]
        public string MedicoBaseCognomeNome { get; set; }

        /// <summary>
        /// Parsed MedicoBaseData value, DateTime.MinValue unless a non-empty MedicoBaseData element
        /// was read.
        /// </summary>
        [XmlIgnore]
        public DateTime MedicoBaseData { get; set; }

        [XmlElement(ElementName = "MedicoBaseData")]
        public string MedicoBaseDataString
        {
            // Returns null, so this date is never written back out.
            get => null;
            set
            {
                // Uses the same exact dd/MM/yyyy parse; any other layout throws a FormatException.
                if (!string.IsNullOrEmpty(value))
                    MedicoBaseData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Esenzioni is read as a nested element into its own model rather than being flattened
        /// into this class.
        /// </summary>
        [XmlElement(ElementName = "Esenzioni")]
        public Models.Anag.Esenzioni Esenzioni { get; set; }
    }
}
