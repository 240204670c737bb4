/*
 * Maps a diabetes record to and from XML rooted at "dati" for XmlSerializer. Each value sits in an
 * XmlIgnore'd PascalCase property that the rest of the program uses. A lowercase twin with an
 * XmlElement name does the conversion: enums travel as nullable ints, flags as "0"/"1" strings,
 * dates as ddMMyyyy strings, and the nested SchedaType header is passed through unchanged.
 * Missing, blank or out-of-range input falls back to a default, and unparseable dates become null,
 * so reading and then writing a record can drop values without raising an error.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Beans.Schede
{
    /// <summary>
    /// XmlSerializer uses the public parameterless constructor and reads and writes only the
    /// lowercase properties, so adding a field means adding both a PascalCase property and its
    /// lowercase XmlElement twin.
    /// </summary>
    [Serializable]
    [XmlRoot("dati")]
    public class SchedaDiabetologica
    {
        /// <summary>
        /// Only Scheda is created here. The enum properties keep their type's default numeric value
        /// 0, so their XML getters return null until set, and the strings and dates start as null.
        /// </summary>
        public SchedaDiabetologica()
        {
            // Without this instance, the scheda getter would return null on a fresh object and the
            // element would be left out when writing.
            Scheda = new SchedaType();
        }

        /// <summary>
        /// The typed properties below are skipped by the serializer; each is read and written
        /// through a lowercase property further down that converts it.
        /// </summary>
        [XmlIgnore]
        public SchedaType Scheda { get; set; }

        [XmlIgnore]
        public SchedaDiabetologica_Fumo Fumo { get; set; }

        [XmlIgnore]
        public SchedaDiabetologica_TipoDiabete TipoDiDiabete { get; set; }

        [XmlIgnore]
        public SchedaDiabetologica_Gestione Gestione { get; set; }

        [XmlIgnore]
        public SchedaDiabetologica_Terapia TerapiaFarmaco1 { get; set; }

        [XmlIgnore]
        public SchedaDiabetologica_Terapia TerapiaFarmaco2 { get; set; }

        /// <summary>
        /// Each flag is written to XML as "0" or "1" by its lowercase twin and is false when the
        /// element is blank or absent.
        /// </summary>
        [XmlIgnore]
        public bool Ipertensione { get; set; }

        [XmlIgnore]
        public bool Vasculopatia { get; set; }

        [XmlIgnore]
        public bool Nefropatia { get; set; }

        [XmlIgnore]
        public bool Dislipidemie { get; set; }

        [XmlIgnore]
        public bool Arteriopatia { get; set; }

        [XmlIgnore]
        public bool Neuropatia { get; set; }

        [XmlIgnore]
        public bool Cardiopatia { get; set; }

        [XmlIgnore]
        public bool Retinopatia { get; set; }

        [XmlIgnore]
        public bool PiedeDiabetico { get; set; }

        [XmlIgnore]
        public bool Distrofie { get; set; }

        [XmlIgnore]
        public bool Statine { get; set; }

        [XmlIgnore]
        public bool Antipertensivi { get; set; }

        [XmlIgnore]
        public bool Antiaggreganti { get; set; }

        [XmlIgnore]
        public string Altro { get; set; }

        /// <summary>
        /// Measurement values are kept as raw strings and never parsed, so any text, including a
        /// decimal comma, passes through unchanged; each has a paired nullable date.
        /// </summary>
        [XmlIgnore]
        public string HbGlicata { get; set; }

        [XmlIgnore]
        public DateTime? HBGlicataData { get; set; }

        [XmlIgnore]
        public string Bmi { get; set; }

        [XmlIgnore]
        public DateTime? DataBmi { get; set; }

        [XmlIgnore]
        public string Ldl { get; set; }

        [XmlIgnore]
        public DateTime? DataLdl { get; set; }

        [XmlIgnore]
        public string Circonferenza { get; set; }

        [XmlIgnore]
        public DateTime? DataCirconferenza { get; set; }

        /// <summary>
        /// The plan dates follow the same ddMMyyyy conversion as the measurement dates.
        /// </summary>
        [XmlIgnore]
        public DateTime? DataPianoRilascio { get; set; }

        [XmlIgnore]
        public DateTime? DataPianoRevisione { get; set; }

        /// <summary>
        /// Pass-through for the header; on deserialization the setter replaces the instance made in
        /// the constructor.
        /// </summary>
        [XmlElement("scheda")]
        public SchedaType scheda
        {
            get
            {
                return this.Scheda;
            }
            set
            {
                this.Scheda = value;
            }
        }

        /// <summary>
        /// Returns the enum's numeric value only when it is above 0; otherwise it returns null, and
        /// XmlSerializer leaves out a null nullable element.
        /// </summary>
        [XmlElement("fumo")]
        public int? fumo
        {
            get
            {
                if ((int)this.Fumo > 0)
                    return (int)this.Fumo;
                return null;
            }
            set
            {
                // Values below 3 are cast straight into the enum; null or 3 and above become
                // NON_REGISTRATO, so an input of 5 is stored as NON_REGISTRATO rather than as an
                // undefined enum value.
                if (value != null && value < 3)
                    this.Fumo = (SchedaDiabetologica_Fumo)value;
                else
                    this.Fumo = SchedaDiabetologica_Fumo.NON_REGISTRATO;
            }
        }

        /// <summary>
        /// Same int-to-enum pattern as fumo, with null returned when the value is 0 or less.
        /// </summary>
        [XmlElement("tipo_di_diabete")]
        public int? tipo_di_diabete
        {
            get
            {
                if ((int)this.TipoDiDiabete > 0)
                    return (int)this.TipoDiDiabete;
                return null;
            }
            set
            {
                // Upper bound here is 4: an input of 3 is kept, while 4 or null becomes
                // NON_REGISTRATO.
                if (value != null && value < 4)
                    this.TipoDiDiabete = (SchedaDiabetologica_TipoDiabete)value;
                else
                    this.TipoDiDiabete = SchedaDiabetologica_TipoDiabete.NON_REGISTRATO;
            }
        }

        /// <summary>
        /// Same int-to-enum pattern as fumo, applied to the management type.
        /// </summary>
        [XmlElement("gestione")]
        public int? gestione
        {
            get
            {
                if ((int)this.Gestione > 0)
                    return (int)this.Gestione;
                return null;
            }
            set
            {
                // Upper bound here is 7: 6 is kept, 7 or above or null becomes NON_REGISTRATO.
                if (value != null && value < 7)
                    this.Gestione = (SchedaDiabetologica_Gestione)value;
                else
                    this.Gestione = SchedaDiabetologica_Gestione.NON_REGISTRATO;
            }
        }

        /// <summary>
        /// Same int-to-enum pattern, but the fallback member is NESSUNO instead of NON_REGISTRATO.
        /// </summary>
        [XmlElement("terapia_farmaco_1")]
        public int? terapia_farmaco_1
        {
            get
            {
                if ((int)this.TerapiaFarmaco1 > 0)
                    return (int)this.TerapiaFarmaco1;
                return null;
            }
            set
            {
                // Upper bound is 10: 9 is kept, while 10 or above or null becomes NESSUNO.
                if (value != null && value < 10)
                    this.TerapiaFarmaco1 = (SchedaDiabetologica_Terapia)value;
                else
                    this.TerapiaFarmaco1 = SchedaDiabetologica_Terapia.NESSUNO;
            }
        }

        [XmlElement("terapia_farmaco_2")]
        public int? terapia_farmaco_2
        {
            get
            {
                if ((int)this.TerapiaFarmaco2 > 0)
                    return (int)this.TerapiaFarmaco2;
                return null;
            }
            set
            {
                // The second drug therapy accepts values below 10, the same as the first,
                // since both use the same enum.
                if (value != null && value < 10)
                    this.TerapiaFarmaco2 = (SchedaDiabetologica_Terapia)value;
                else
                    this.TerapiaFarmaco2 = SchedaDiabetologica_Terapia.NESSUNO;
            }
        }

        /// <summary>
        /// Never returns null, so with IsNullable false the element is always written. The setter
        /// treats null or whitespace as false. Any other text goes to XmlConvert.ToBoolean, which
        /// accepts "0", "1", "true" and "false" and throws FormatException for anything else,
        /// making deserialization of the whole document fail.
        /// </summary>
        [XmlElement("ipertensione", IsNullable = false)]
        public string ipertensione
        {
            get
            {
                if (!this.Ipertensione)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Ipertensione = false;
                else
                    this.Ipertensione = XmlConvert.ToBoolean(value);
            }
        }

        /// <summary>
        /// Same "0"/"1" conversion and blank-as-false rule as ipertensione.
        /// </summary>
        [XmlElement("vasculopatia", IsNullable = false)]
        public string vasculopatia
        {
            get
            {
                if (!this.Vasculopatia)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Vasculopatia = false;
                else
                    this.Vasculopatia = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("nefropatia", IsNullable = false)]
        public string nefropatia
        {
            get
            {
                if (!this.Nefropatia)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Nefropatia = false;
                else
                    this.Nefropatia = XmlConvert.ToBoolean(value);
            }
        }

        /// <summary>
        /// Same conversion as ipertensione; an element holding "true" is read as true and written
        /// back as "1".
        /// </summary>
        [XmlElement("dislipidemie", IsNullable = false)]
        public string dislipidemie
        {
            get
            {
                if (!this.Dislipidemie)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Dislipidemie = false;
                else
                    this.Dislipidemie = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("arteriopatia", IsNullable = false)]
        public string arteriopatia
        {
            get
            {
                if (!this.Arteriopatia)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Arteriopatia = false;
                else
                    this.Arteriopatia = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("neuropatia", IsNullable = false)]
        public string neuropatia
        {
            get
            {
                if (!this.Neuropatia)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Neuropatia = false;
                else
                    this.Neuropatia = XmlConvert.ToBoolean(value);
            }
        }

        /// <summary>
        /// Same "0"/"1" conversion as the other flags; an unrecognised value such as "si" throws
        /// during deserialization.
        /// </summary>
        [XmlElement("cardiopatia", IsNullable = false)]
        public string cardiopatia
        {
            get
            {
                if (!this.Cardiopatia)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Cardiopatia = false;
                else
                    this.Cardiopatia = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("retinopatia", IsNullable = false)]
        public string retinopatia
        {
            get
            {
                if (!this.Retinopatia)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Retinopatia = false;
                else
                    this.Retinopatia = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("piede_diabetico", IsNullable = false)]
        public string piede_diabetico
        {
            get
            {
                if (!this.PiedeDiabetico)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.PiedeDiabetico = false;
                else
                    this.PiedeDiabetico = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("distrofie", IsNullable = false)]
        public string distrofie
        {
            get
            {
                if (!this.Distrofie)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Distrofie = false;
                else
                    this.Distrofie = XmlConvert.ToBoolean(value);
            }
        }

        /// <summary>
        /// The therapy flags that follow use the same "0"/"1" conversion as the condition flags
        /// above.
        /// </summary>
        [XmlElement("statine", IsNullable = false)]
        public string statine
        {
            get
            {
                if (!this.Statine)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Statine = false;
                else
                    this.Statine = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("antipertensivi", IsNullable = false)]
        public string antipertensivi
        {
            get
            {
                if (!this.Antipertensivi)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Antipertensivi = false;
                else
                    this.Antipertensivi = XmlConvert.ToBoolean(value);
            }
        }

        [XmlElement("antiaggreganti", IsNullable = false)]
        public string antiaggreganti
        {
            get
            {
                if (!this.Antiaggreganti)
                    return "0";
                return "1";
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.Antiaggreganti = false;
                else
                    this.Antiaggreganti = XmlConvert.ToBoolean(value);
            }
        }

        /// <summary>
        /// Plain pass-through; because IsNullable is false, a null Altro leaves the element out
        /// rather than writing it as nil.
        /// </summary>
        [XmlElement("altro", IsNullable = false)]
        public string altro
        {
            get
            {
                return this.Altro;
            }
            set
            {
                this.Altro = value;
            }
        }

        /// <summary>
        /// Pass-through with no validation; an empty string is written as an empty element, while
        /// null leaves the element out.
        /// </summary>
        [XmlElement("hb_glicata_valore", IsNullable = false)]
        public string hb_glicata_valore
        {
            get
            {
                return this.HbGlicata;
            }
            set
            {
                this.HbGlicata = value;
            }
        }

        /// <summary>
        /// Written as eight digits with no separators, two for the day, two for the month and four
        /// for the year; the time of day is dropped, so any time set on HBGlicataData is lost after
        /// writing and reading back. A null date returns null and the element is omitted.
        /// </summary>
        [XmlElement("hb_glicata_data", IsNullable = false)]
        public string hb_glicata_data
        {
            get
            {
                if (this.HBGlicataData != null)
                    return this.HBGlicataData.Value.ToString("ddMMyyyy");
                return null;
            }
            set
            {
                // Whitespace-only input and text that does not match ddMMyyyy exactly both end as
                // null. A date with slashes or a one-digit day is therefore discarded without an
                // error, and a parsed value always has a time of midnight.
                if (string.IsNullOrWhiteSpace(value))
                    this.HBGlicataData = null;
                else if (DateTime.TryParseExact(value, "ddMMyyyy", CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime parsedDate))
                    this.HBGlicataData = parsedDate;
                else
                    this.HBGlicataData = null;
            }
        }

        /// <summary>
        /// Pass-through like hb_glicata_valore; the text is stored exactly as read.
        /// </summary>
        [XmlElement("bmi_valore", IsNullable = false)]
        public string bmi_valore
        {
            get
            {
                return this.Bmi;
            }
            set
            {
                this.Bmi = value;
            }
        }

        /// <summary>
        /// Same ddMMyyyy conversion as hb_glicata_data: a null date leaves the element out, and a
        /// non-matching string is read as null.
        /// </summary>
        [XmlElement("bmi_data", IsNullable = false)]
        public string bmi_data
        {
            get
            {
                if (this.DataBmi != null)
                    return this.DataBmi.Value.ToString("ddMMyyyy");
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.DataBmi = null;
                else if (DateTime.TryParseExact(value, "ddMMyyyy", CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime parsedDate))
                    this.DataBmi = parsedDate;
                else
                    this.DataBmi = null;
            }
        }

        /// <summary>
        /// Pass-through; LDL is kept as text, so any numeric checks must happen where Ldl is used.
        /// </summary>
        [XmlElement("ldl_valore", IsNullable = false)]
        public string ldl_valore
        {
            get
            {
                return this.Ldl;
            }
            set
            {
                this.Ldl = value;
            }
        }

        /// <summary>
        /// Same ddMMyyyy conversion as hb_glicata_data, including the loss of the time of day.
        /// </summary>
        [XmlElement("ldl_data", IsNullable = false)]
        public string ldl_data
        {
            get
            {
                if (this.DataLdl != null)
                    return this.DataLdl.Value.ToString("ddMMyyyy");
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.DataLdl = null;
                else if (DateTime.TryParseExact(value, "ddMMyyyy", CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime parsedDate))
                    this.DataLdl = parsedDate;
                else
                    this.DataLdl = null;
            }
        }

        /// <summary>
        /// Pass-through for the circumference value, stored as the raw string.
        /// </summary>
        [XmlElement("circonferenza_valore", IsNullable = false)]
        public string circonferenza_valore
        {
            get
            {
                return this.Circonferenza;
            }
            set
            {
                this.Circonferenza = value;
            }
        }

        /// <summary>
        /// Same ddMMyyyy conversion as hb_glicata_data, with invalid input read as null.
        /// </summary>
        [XmlElement("circonferenza_data", IsNullable = false)]
        public string circonferenza_data
        {
            get
            {
                if (this.DataCirconferenza != null)
                    return this.DataCirconferenza.Value.ToString("ddMMyyyy");
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.DataCirconferenza = null;
                else if (DateTime.TryParseExact(value, "ddMMyyyy", CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime parsedDate))
                    this.DataCirconferenza = parsedDate;
                else
                    this.DataCirconferenza = null;
            }
        }

        /// <summary>
        /// Same ddMMyyyy conversion as the measurement dates, applied to the plan issue date.
        /// </summary>
        [XmlElement("piano_rilascio_data", IsNullable = false)]
        public string piano_rilascio_data
        {
            get
            {
                if (this.DataPianoRilascio != null)
                    return this.DataPianoRilascio.Value.ToString("ddMMyyyy");
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.DataPianoRilascio = null;
                else if (DateTime.TryParseExact(value, "ddMMyyyy", CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime parsedDate))
                    this.DataPianoRilascio = parsedDate;
                else
                    this.DataPianoRilascio = null;
            }
        }

        /// <summary>
        /// Same ddMMyyyy conversion, applied to the plan review date; blank or malformed text
        /// leaves DataPianoRevisione null.
        /// </summary>
        [XmlElement("piano_revisione_data", IsNullable = false)]
        public string piano_revisione_data
        {
            get
            {
                if (this.DataPianoRevisione != null)
                    return this.DataPianoRevisione.Value.ToString("ddMMyyyy");
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    this.DataPianoRevisione = null;
                else if (DateTime.TryParseExact(value, "ddMMyyyy", CultureInfo.GetCultureInfo("it-IT"), DateTimeStyles.None, out DateTime parsedDate))
                    this.DataPianoRevisione = parsedDate;
                else
                    this.DataPianoRevisione = null;
            }
        }
    }
}
