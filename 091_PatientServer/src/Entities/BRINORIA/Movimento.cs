/*
 * Deserialization target for one patient movement entry, which Patient's Movimento constructor
 * turns into a patient. Identifiers, names, type and reason are plain strings. The five dates
 * arrive as dd/MM/yyyy text through proxy properties whose getters return null and which parse
 * into DateTime values excluded from XML. Data and NascitaData are non-nullable and stay
 * DateTime.MinValue when absent, while the choice, expiry and revocation dates are nullable and
 * stay null.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace PatientServer.Entities.BRINORIA
{
    [XmlRoot(ElementName = "Movimento")]
    public class Movimento
    {
        /// <summary>
        /// Entry date; Patient's Movimento constructor does not read it.
        /// </summary>
        [XmlIgnore]
        public DateTime Data { get; set; }
        [XmlElement(ElementName = "Data")]
        public string DataString
        {
            // The getter returns null so no date text is serialized back; only reading sets Data.
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Requires two-digit day and month and a four-digit year, slash-separated; any
                    // other shape throws FormatException.
                    Data = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
        [XmlElement(ElementName = "AssistitoId")]
        public string AssistitoId { get; set; }
        [XmlElement(ElementName = "AssistitoCentraleId")]
        public string AssistitoCentraleId { get; set; }
        [XmlElement(ElementName = "Cognome")]
        public string Cognome { get; set; }
        [XmlElement(ElementName = "Nome")]
        public string Nome { get; set; }
        [XmlIgnore]
        public DateTime NascitaData { get; set; }
        [XmlElement(ElementName = "NascitaData")]
        public string NascitaDataString
        {
            get { return null; }
            set
            {
                if(!string.IsNullOrEmpty(value))
                {
                    NascitaData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
        [XmlElement(ElementName = "CodiceFiscale")]
        public string CodiceFiscale { get; set; }
        [XmlElement(ElementName = "Tipo")]
        public string Tipo { get; set; }
        /// <summary>
        /// Patient compares this case-insensitively with "decesso" to decide whether DataRevoca
        /// becomes the decease date.
        /// </summary>
        [XmlElement(ElementName = "Motivo")]
        public string Motivo { get; set; }
        [XmlIgnore]
        public DateTime? DataScelta { get; set; }
        [XmlElement(ElementName = "DataScelta")]
        public string DataSceltaString
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    DataScelta = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }

        [XmlIgnore]
        public DateTime? DataScadenza { get; set; }
        [XmlElement(ElementName = "DataScadenza")]
        public string DataScadenzaString
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    DataScadenza = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
        /// <summary>
        /// Nullable revocation date; Patient reads its Value when Motivo is "decesso", so such
        /// entries must have this element filled.
        /// </summary>
        [XmlIgnore]
        public DateTime? DataRevoca { get; set; }
        [XmlElement(ElementName = "DataRevoca")]
        public string DataRevocaString
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    DataRevoca = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
