namespace Utility
{
    /// <summary>
    /// Oggetto che rappresenta un warning del servizio Ricetta Elettronica
    /// </summary>
    public class sissWarning
    {
        /// <summary>
        /// Codice del warning
        /// </summary>
        public string codiceWarning;

        /// <summary>
        /// Descrizione del warning
        /// </summary>
        public string descWarning;

        /// <summary>
        /// Nome del campo del warning
        /// </summary>
        public string nomeCampo;

        /// <summary>
        /// Valore del campo del warning
        /// </summary>
        public string valoreCampo;

        /// <summary>
        /// Descrizione specifica per il campo del warning
        /// </summary>
        public string descWarningCampo;

        /// <summary>
        /// Codice specifico per il campo del warning
        /// </summary>
        public string codiceWarningCampo;

        /// <summary>
        /// ROI
        /// </summary>
        public string ReferenceCode;

        /// <summary>
        /// Overrided per la stampa del warning.
        /// </summary>
        /// <returns>Ritorna una stringa descrittiva del warning</returns>
        public override string ToString()
        {
            // Only the description and the quoted field name are printed; codes, value and ROI are
            // left out. Example: "Dato errato\r\n\"CF\": ". The quote marks appear only when
            // nomeCampo is not empty.
            return string.Format("{0}\r\n{1}{2}{3}",
                                 this.descWarning,
                                 this.nomeCampo.Length > 0 ? "\"" : string.Empty,
                                 this.nomeCampo,
                                 this.nomeCampo.Length > 0 ? "\": " : string.Empty);
        }

        /// <summary>
        /// Costruttore di default. Inizializza le stringhe
        /// </summary>
        public sissWarning()
        {
            // Every field starts as an empty string so ToString can read nomeCampo.Length without
            // a null check.
            this.codiceWarning = string.Empty;
            this.descWarning = string.Empty;
            this.nomeCampo = string.Empty;
            this.valoreCampo = string.Empty;
            this.descWarningCampo = string.Empty;
            this.codiceWarningCampo = string.Empty;
            this.ReferenceCode = string.Empty;
        }
    }
}
