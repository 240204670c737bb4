/*
 * Holds one patient row of a search result: personal data, address and contacts, program state,
 * and the assigned doctor with area codes.
 */
namespace WelvaVio
{
    // Modello per un elemento della lista assistiti
    public class RicercaAssistiti
    {
        public string cognome { get; set; }
        public string nome { get; set; }
        public string sesso { get; set; }
        public string dataNascita { get; set; }
        /// <summary>
        /// This is the only non-string member, so it is 0 when unset, and a missing age reads as 0.
        /// Nothing here derives it from dataNascita or keeps the two consistent.
        /// </summary>
        public int eta { get; set; }
        public string codiceFiscale { get; set; }
        public string comune { get; set; }
        public string indirizzo { get; set; }
        public string cap { get; set; }
        public string tipoIndirizzo { get; set; }
        public string telefono { get; set; }
        public string mail { get; set; }
        public string statoProgramma { get; set; }
        public string descrizioneStatoProgramma { get; set; }
        public string cfMedico { get; set; }
        public string cognomeMedico { get; set; }
        public string nomeMedico { get; set; }
        public string codiceASL { get; set; }
        public string codiceDistretto { get; set; }
    }
}
