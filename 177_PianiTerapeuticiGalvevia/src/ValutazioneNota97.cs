/*
 * Holds the ValutazioneNota97 assessment as 20 properties: strings, a nested ResidenzaPaziente,
 * and fattRischioEmorr as a List<string>. ValutazioneNota97Request carries it, and
 * VisualizzaPrimaSchedaResponse repeats all 20 with four more.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class ValutazioneNota97
    {
        public string altroFattRischioEmorr { get; set; }
        public string creatinPlasm { get; set; }
        public string dataFollowUp { get; set; }
        /// <summary>
        /// Null until assigned; the XML counterpart SchedaValutazioneNota97 keeps this as one
        /// string.
        /// </summary>
        public List<string> fattRischioEmorr { get; set; }
        public string hb { get; set; }
        public string motivRiduzDose { get; set; }
        public string posolPrescrA { get; set; }
        public string posolPrescrD { get; set; }
        public string posolPrescrE { get; set; }
        public string posolPrescrR { get; set; }
        public string propStrategTerap { get; set; }
        public string puntCha2ds2Vasc { get; set; }
        public ResidenzaPaziente residenzaPaziente { get; set; }
        public string specializzazioneClinica { get; set; }
        public string specifAvk { get; set; }
        public string specifNaoDoac { get; set; }
        public string targetInr { get; set; }
        public string telefMedico { get; set; }
        public string unitaOper { get; set; }
        public string velFiltrGlom { get; set; }
    }
}
