/*
 * Holds the ValutazioneNota100 form, mostly as strings. Beyond those it has a nested
 * ResidenzaPaziente, a farmaci list of Farmaci, two List<string> motivation lists each paired with
 * an altraMotivaz string, and one int egfr. ValutazioneNota100Request pairs it with a BaseRequest.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class ValutazioneNota100
    {
        public string telefMedico { get; set; }
        public string catTerap { get; set; }
        public ResidenzaPaziente residenzaPaziente { get; set; }
        /// <summary>
        /// Lists and nested objects start null, so code that iterates them must check first.
        /// </summary>
        public List<string> motivStratTerap { get; set; }
        public string altraMotivaz { get; set; }
        public List<string> motivStratTerap2 { get; set; }
        public string altraMotivaz2 { get; set; }
        public string peso { get; set; }
        public string altezza { get; set; }
        public string valHba1C { get; set; }
        public string obiettHba1C { get; set; }
        /// <summary>
        /// An int, so an unset value reads 0 and cannot be told apart from a real 0, unlike the
        /// string fields, which stay null.
        /// </summary>
        public int egfr { get; set; }
        public string albuminuria { get; set; }
        public List<Farmaci> farmaci { get; set; }
        public string altraTerap { get; set; }
        public string dataFollowUp { get; set; }
        public string metformina { get; set; }
        public string obbGlicem { get; set; }
    }
}
