/*
 * Repeats all 28 properties of FollowUpNota97 with the same names and types, and adds
 * codSpecializzazione, pdf, protocolloTransazione and timestamp. It does not derive from
 * FollowUpNota97, so mapping between them goes member by member, and a member added to one does
 * not appear on the other.
 */
namespace PianiTerapeutici_Galvevia
{
    public class VisualizzaFollowUpResponse
    {
        public string altriEsami { get; set; }
        public string assFarm { get; set; }
        public string codSpecializzazione { get; set; }
        public string creatinPlasm { get; set; }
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
        /// <summary>
        /// Held as a string; this type does no decoding.
        /// </summary>
        public string pdf { get; set; }
        public string posolPrescrA { get; set; }
        public string posolPrescrD { get; set; }
        public string posolPrescrE { get; set; }
        public string posolPrescrR { get; set; }
        public string propStrategTerap { get; set; }
        public string protocolloTransazione { get; set; }
        /// <summary>
        /// Null unless set, so its four fields must be read behind a null check.
        /// </summary>
        public ResidenzaPaziente residenzaPaziente { get; set; }
        public string ricovOsp { get; set; }
        public string specializzazioneClinica { get; set; }
        public string specifAvk { get; set; }
        public string specifNaoDoac { get; set; }
        public string targetInr { get; set; }
        public string telefMedico { get; set; }
        public string terapConferm { get; set; }
        public string timestamp { get; set; }
        public string unitaOper { get; set; }
        public string velFiltrGlom { get; set; }
    }
}
