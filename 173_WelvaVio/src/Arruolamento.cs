/*
 * Holds the fields of an enrollment request as settable string properties, with codes, dates and
 * consent all kept as plain text; nothing here parses, validates or sets defaults.
 */
namespace WelvaVio
{
    // Modello per la richiesta di arruolamento
    public class Arruolamento
    {
        public string idAssistito { get; set; }
        public string idProgramma { get; set; }
        public string cfArruolatore { get; set; }
        public string ruoloArruolatore { get; set; }
        public string codicePrestazione { get; set; }
        /// <summary>
        /// Stored as text, so its date format is whatever the caller supplies, and it starts null.
        /// </summary>
        public string dataEsecuzioneEsame { get; set; }
        public string lotto { get; set; }
        public string codiceProdotto { get; set; }
        public string dataScadenzaLotto { get; set; }
        public string codiceEsito { get; set; }
        public string codiceLaboratorioSuggerito { get; set; }
        public string idMotivazioneContatto { get; set; }
        public string consensoInformato { get; set; }
    }
}
