namespace Utility
{
    /// <summary>
    /// Oggetto che rappresenta un errore di un servizio del servizio Ricetta Elettronica
    /// </summary>
    public class sissError
    {
        /// <summary>
        /// Codice dell'errore
        /// </summary>
        public string codiceEccezione;

        /// <summary>
        /// Descrizione dell'errore
        /// </summary>
        public string descEccezione;

        /// <summary>
        /// Nome del campo dell'errore
        /// </summary>
        public string nomeCampo;

        /// <summary>
        /// Valore del campo dell'errore
        /// </summary>
        public string valoreCampo;

        /// <summary>
        /// Descrizione specifica per il campo dell'errore
        /// </summary>
        public string descEccezioneCampo;

        /// <summary>
        /// Codice specifico per il campo dell'errore
        /// </summary>
        public string codiceEccezioneCampo;

        /// <summary>
        /// ROI
        /// </summary>
        public string ErrorReferenceCode;

        /// <summary>
        /// Overrided per la stampa dell'errore.
        /// </summary>
        /// <returns>Ritorna una stringa descrittiva dell'errore</returns>
        public override string ToString()
        {
            // With no field-specific description, the short form is used. Example: "[E01] Ricetta
            // non trovata".
            if (string.IsNullOrEmpty(this.descEccezioneCampo))
            {
                return string.Format("[{0}] {1}", this.codiceEccezione, this.descEccezione);
            }
            // Field form: the field description, then the quoted field name when one exists; the
            // value and codes are not printed.
            return string.Format("{0}\r\n{1}{2}{3}",
                                 this.descEccezioneCampo,
                                 this.nomeCampo.Length > 0 ? "\"" : string.Empty,
                                 this.nomeCampo,
                                 this.nomeCampo.Length > 0 ? "\": " : string.Empty);
        }

        /// <summary>
        /// Costruttore di default. Inizializza le stringhe
        /// </summary>
        public sissError()
        {
            // The fields start empty so ToString never sees null unless a caller sets one.
            this.codiceEccezione = string.Empty;
            this.descEccezione = string.Empty;
            this.nomeCampo = string.Empty;
            this.valoreCampo = string.Empty;
            this.descEccezioneCampo = string.Empty;
            this.codiceEccezioneCampo = string.Empty;
            this.ErrorReferenceCode = string.Empty;
        }
    }
}
