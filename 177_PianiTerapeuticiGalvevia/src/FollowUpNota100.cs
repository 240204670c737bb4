/*
 * Request model for a Nota 100 follow-up, with a BaseRequest beside the follow-up data. Unlike the
 * XML sheets, these plain properties carry no serialization attributes. Several fields here are
 * typed lists or ints where the XML sheet classes hold single strings.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class FollowUpNota100
    {
        public string telefMedico { get; set; }
        public string catTerap { get; set; }
        public ResidenzaPaziente residenzaPaziente { get; set; }
        public List<string> motivStratTerap { get; set; }
        public string altraMotivaz { get; set; }
        public List<string> motivStratTerap2 { get; set; }
        public string altraMotivaz2 { get; set; }
        /// <summary>
        /// peso, valHba1C, obiettHba1C and egfr are int, so they read 0 when unset and cannot hold
        /// fractional values, while altezza stays a string.
        /// </summary>
        public int peso { get; set; }
        public string altezza { get; set; }
        public int valHba1C { get; set; }
        public int obiettHba1C { get; set; }
        public int egfr { get; set; }
        public string albuminuria { get; set; }
        /// <summary>
        /// Typed as a list of Farmaci, not the XML-side FarmaciNota100 wrapper.
        /// </summary>
        public List<Farmaci> farmaci { get; set; }
        public string altraTerap { get; set; }
        public string dataFollowUp { get; set; }
        public string primaRinnPresc { get; set; }
        public string eventiAvv { get; set; }
        public string motivEventiAvv { get; set; }
        public string terapInCorso { get; set; }
        public string terapConfer { get; set; }
    }

    public class FollowUpNota100Request
    {
        public BaseRequest baseRequest { get; set; }
        public FollowUpNota100 followUpNota100 { get; set; }
    }
}
