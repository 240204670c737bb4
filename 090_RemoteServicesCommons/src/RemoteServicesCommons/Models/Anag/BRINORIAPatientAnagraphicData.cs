/*
 * Classes read from XML by XmlSerializer: a Movimento record with identity and date fields, an
 * Esenzioni list of BRINORIAExemption entries, and an AssistitoCentraleId element carrying
 * attributes and text. Each date arrives as text in the "dd/MM/yyyy" pattern and is bound to a
 * string property whose setter parses it into an [XmlIgnore] DateTime. Those string getters return
 * null, so on serialization the string elements are left out and the parsed dates are not written
 * back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RemoteServicesCommons.Models.Anag
{
    /// <summary>
    /// Rank and AssistitoId are read from attributes and Text from the element's inner text; the
    /// XmlRoot name applies only when this type is the document root.
    /// </summary>
    [XmlRoot(ElementName = "AssistitoCentraleId")]
    public class AssistitoCentraleId
    {
        [XmlAttribute(AttributeName = "Rank")]
        public int Rank { get; set; }
        [XmlAttribute(AttributeName = "AssistitoId")]
        public string AssistitoId { get; set; }
        [XmlText]
        public string Text { get; set; }
    }
    
    [XmlRoot(ElementName = "Esenzioni")]
    public class Esenzioni
    {
        /// <summary>
        /// Each repeated Esenzione child element becomes one BRINORIAExemption in this list.
        /// </summary>
        [XmlElement(ElementName = "Esenzione")]
        public List<BRINORIAExemption> Esenzione { get; set; }
    }

    [XmlRoot(ElementName = "Movimento")]
    public class Movimento
    {
        /// <summary>
        /// Non-nullable, so a missing or empty Data element leaves DateTime.MinValue; NascitaData
        /// behaves the same way.
        /// </summary>
        [XmlIgnore]
        public DateTime Data { get; set; }
        [XmlElement(ElementName = "Data")]
        public string DataString
        {
            get => null;
            // Parsing is strict: "05/03/2021" gives 5 March 2021, while "5/3/2021" or a trailing
            // time makes ParseExact throw FormatException, which XmlSerializer reports as an
            // InvalidOperationException that stops reading the whole document.
            set
            {
                if (!string.IsNullOrEmpty(value))
                    Data = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        [XmlElement(ElementName = "AssistitoId")]
        public string AssistitoId { get; set; }
        /// <summary>
        /// Read as plain text here, not as the AssistitoCentraleId class with attributes declared
        /// above.
        /// </summary>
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
            get => null;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    NascitaData = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        [XmlElement(ElementName = "CodiceFiscale")]
        public string CodiceFiscale { get; set; }
        [XmlElement(ElementName = "Tipo")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "Motivo")]
        public string Motivo { get; set; }  
        /// <summary>
        /// Nullable, unlike Data and NascitaData, so an absent or empty element leaves null;
        /// DataScadenza and DataRevoca work the same way.
        /// </summary>
        [XmlIgnore]
        public DateTime? DataScelta { get; set; }
        [XmlElement(ElementName = "DataScelta")]
        public string DataSceltaString
        {
            get => null;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    DataScelta = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }        
        [XmlIgnore]
        public DateTime? DataScadenza { get; set; }
        [XmlElement(ElementName = "DataScadenza")]
        public string DataScadenzaString
        {
            get => null;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    DataScadenza = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        [XmlIgnore]
        public DateTime? DataRevoca { get; set; }
        [XmlElement(ElementName = "DataRevoca")]
        public string DataRevocaString
        {
            get => null;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    DataRevoca = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// When nested in Esenzioni, the element name comes from the XmlElement on that list; both
    /// dates use the same strict pattern and stay null when absent.
    /// </summary>
    [XmlRoot(ElementName = "Esenzione")]
    public class BRINORIAExemption
    {
        [XmlElement(ElementName = "MotivoIstat")]
        public string MotivoIstat { get; set; }
        [XmlElement(ElementName = "MotivoDescrizione")]
        public string MotivoDescrizione { get; set; }
        [XmlIgnore]
        public DateTime? RilascioData { get; set; }
        [XmlElement(ElementName = "RilascioData")]
        public string RilascioDataString
        {
            get => null;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    RilascioData = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        [XmlIgnore]
        public DateTime? ScadenzaData { get; set; }
        [XmlElement(ElementName = "ScadenzaData")]
        public string ScadenzaDataString
        {
            get => null;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    ScadenzaData = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
