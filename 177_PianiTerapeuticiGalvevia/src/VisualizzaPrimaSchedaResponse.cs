/*
 * Repeats the 20 members of ValutazioneNota97, keeping fattRischioEmorr as a List<string> and
 * residenzaPaziente as a nested object, and adds codSpecializzazione, pdf, protocolloTransazione
 * and timestamp. No inheritance links the two classes, so a change to one is not reflected in the
 * other.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class VisualizzaPrimaSchedaResponse
    {
        public string altroFattRischioEmorr { get; set; }
        public string codSpecializzazione { get; set; }
        public string creatinPlasm { get; set; }
        public string dataFollowUp { get; set; }
        /// <summary>
        /// Null until assigned, so callers iterating it must check first.
        /// </summary>
        public List<string> fattRischioEmorr { get; set; }
        public string hb { get; set; }
        public string motivRiduzDose { get; set; }
        public string pdf { get; set; }
        public string posolPrescrA { get; set; }
        public string posolPrescrD { get; set; }
        public string posolPrescrE { get; set; }
        public string posolPrescrR { get; set; }
        public string propStrategTerap { get; set; }
        public string protocolloTransazione { get; set; }
        public string puntCha2ds2Vasc { get; set; }
        /// <summary>
        /// A nested object here, while SchedaValutazioneNota97 holds the same field as a single
        /// string.
        /// </summary>
        public ResidenzaPaziente residenzaPaziente { get; set; }
        public string specializzazioneClinica { get; set; }
        public string specifAvk { get; set; }
        public string specifNaoDoac { get; set; }
        public string targetInr { get; set; }
        public string telefMedico { get; set; }
        public string timestamp { get; set; }
        public string unitaOper { get; set; }
        public string velFiltrGlom { get; set; }
    }
}
