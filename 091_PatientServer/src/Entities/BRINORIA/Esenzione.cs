/*
 * Deserialization target for one exemption: two reason strings plus issue and expiry dates, each
 * parsed from dd/MM/yyyy text by a proxy property whose getter returns null. Both dates are
 * nullable, so a missing or empty element leaves null rather than DateTime.MinValue.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace PatientServer.Entities.BRINORIA
{
    [XmlRoot(ElementName = "Esenzione")]
    public class Esenzione
    {
        /// <summary>
        /// Kept raw here; Exemption splits it on its first dot into national and condition codes.
        /// </summary>
        [XmlElement(ElementName = "MotivoIstat")]
        public string MotivoIstat { get; set; }
        [XmlElement(ElementName = "MotivoDescrizione")]
        public string MotivoDescrizione { get; set; }
        [XmlIgnore]
        public DateTime? RilascioData { get; set; }
        [XmlElement(ElementName = "RilascioData")]
        public string RilascioDataString
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    RilascioData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }

        [XmlIgnore]
        public DateTime? ScadenzaData { get; set; }
        [XmlElement(ElementName = "ScadenzaData")]
        public string ScadenzaDataString
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Needs two-digit day and month and a four-digit year; any other shape throws
                    // FormatException.
                    ScadenzaData = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
