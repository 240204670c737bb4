/*
 * Holds a record's header: number, year, month, revision and last change time. It exposes these to
 * XmlSerializer through lowercase twins of XmlIgnore'd properties, the same pattern
 * SchedaDiabetologica uses for the scheda element that contains it.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Beans.Schede
{
    [Serializable]
    public class SchedaType
    {
        [XmlIgnore]
        public int? Numero { get; set; }
        [XmlIgnore]
        public int? Anno { get; set; }
        [XmlIgnore]
        public int? Mese { get; set; }
        [XmlIgnore]
        public int? Rev { get; set; }
        [XmlIgnore]
        public DateTime? UltimaModifica { get; set; }

        /// <summary>
        /// The int? pass-throughs are left out of the XML when null.
        /// </summary>
        [XmlElement("numero")]
        public int? numero
        {
            get
            {
                return this.Numero;
            }
            set
            {
                this.Numero = value;
            }
        }

        [XmlElement("anno")]
        public int? anno
        {
            get
            {
                return this.Anno;
            }
            set
            {
                this.Anno = value;
            }
        }

        [XmlElement("mese")]
        public int? mese
        {
            get
            {
                return this.Mese;
            }
            set
            {
                this.Mese = value;
            }
        }

        [XmlElement("rev")]
        public int? rev
        {
            get
            {
                return this.Rev;
            }
            set
            {
                this.Rev = value;
            }
        }

        /// <summary>
        /// Written as day, month and four-digit year, then a space and the 24-hour time. The setter
        /// also accepts the date-only form, which yields midnight. Only null or empty counts as
        /// missing here, so whitespace fails to parse and also ends as null.
        /// </summary>
        [XmlElement("ultima_modifica")]
        public string ultima_modifica
        {
            get
            {
                if (this.UltimaModifica != null)
                    return this.UltimaModifica.Value.ToString("ddMMyyyy HH:mm:ss");
                return null;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    this.UltimaModifica = null;
                else if (DateTime.TryParseExact(value, new[] { "ddMMyyyy HH:mm:ss", "ddMMyyyy" }, CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime parsedDate))
                    this.UltimaModifica = parsedDate;
                else
                    this.UltimaModifica = null;
            }
        }
    }
}
