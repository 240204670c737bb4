namespace WelvaVio
{
    // Modello per la richiesta di ricevuta adesione
    public class RicevutaRequest
    {
        /// <summary>
        /// The user's tax code is carried alongside idAssistito; this class does not link the two.
        /// </summary>
        public string cfUtente { get; set; }
        public string idAssistito { get; set; }
        public string idProgramma { get; set; }
        public string idSchedaScreening { get; set; }
        public string ruolo { get; set; }
    }
}
