/*
 * Holds 28 properties, all strings except residenzaPaziente, which nests a ResidenzaPaziente
 * object; FollowUpNota97Request pairs it with a BaseRequest. VisualizzaFollowUpResponse repeats
 * every one of these properties and adds codSpecializzazione, pdf, protocolloTransazione and
 * timestamp. SchedaFollowUpNota97 carries a similar set as XML elements, but it holds
 * residenzaPaziente as one string and has no unitaOper or specializzazioneClinica.
 */
namespace PianiTerapeutici_Galvevia
{
    public class FollowUpNota97
    {
        public string altriEsami { get; set; }
        public string assFarm { get; set; }
        public string creatinPlasm { get; set; }
        /// <summary>
        /// Kept as text; nothing in this type parses or validates the date.
        /// </summary>
        public string dataFollowUp { get; set; }
        public string eventiAvversi { get; set; }
        public string manifestEmorr { get; set; }
        public string modifTerap { get; set; }
        public string motivRiduzDose { get; set; }
        public string motivazEventiAvversi { get; set; }
        public string motivazIrreg { get; set; }
        public string motivazManifestEmorr { get; set; }
        public string motivazModifTerap { get; set; }
        public string motivazRicovOsp { get; set; }
        public string posolPrescrA { get; set; }
        public string posolPrescrD { get; set; }
        public string posolPrescrE { get; set; }
        public string posolPrescrR { get; set; }
        public string propStrategTerap { get; set; }
        /// <summary>
        /// Null until assigned, so code reading its four fields must check it first.
        /// </summary>
        public ResidenzaPaziente residenzaPaziente { get; set; }
        public string ricovOsp { get; set; }
        public string specializzazioneClinica { get; set; }
        public string specifAvk { get; set; }
        public string specifNaoDoac { get; set; }
        public string targetInr { get; set; }
        public string telefMedico { get; set; }
        public string terapConferm { get; set; }
        public string unitaOper { get; set; }
        public string velFiltrGlom { get; set; }   
    }
}
