/*
 * Describes the pai element read or written by XmlSerializer. Patient and doctor fields are kept
 * as plain strings, followed by a followup subtree and repeated terapia entries.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PCS.Data
{
    [XmlRoot(ElementName= "pai")]
    public class Pai
    {
        [XmlElement(ElementName = "stato")]
        public string Stato { get; set; }

        [XmlElement(ElementName = "Codice_Fiscale_MMG")]
        public string CodiceFiscaleMMG { get; set; }

        [XmlElement(ElementName = "Codice_Fiscale_Paziente")]
        public string CodiceFiscalePaziente { get; set; }

        [XmlElement(ElementName = "Nome_Paziente")]
        public string NomePaziente { get; set; }

        [XmlElement(ElementName = "Cognome_Paziente")]
        public string CognomePaziente { get; set; }

        /// <summary>
        /// With no XmlElement attribute, the serializer uses the property name, so this maps to an
        /// element named Data.
        /// </summary>
        public string Data { get; set; }

        [XmlElement(ElementName = "protocollo")]
        public string Protocollo { get; set; }

        [XmlElement(ElementName = "followup")]
        public Followup Followup { get; set; }

        /// <summary>
        /// Each terapia appears as a direct repeated child of pai, with no wrapping list element.
        /// </summary>
        [XmlElement(ElementName = "terapia")]
        public List<Terapia> Terapia { get; set; }
    }
}
