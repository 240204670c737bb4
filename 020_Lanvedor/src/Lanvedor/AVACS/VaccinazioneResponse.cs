namespace Lanvedor.AVACS
{
    /// <summary>
    /// Reply shared by the insert, change and delete calls. Only the fields relevant to the call
    /// are expected to be filled, so callers should check Success before reading the rest.
    /// </summary>
    public class VaccinazioneResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Identificativo della associazione
        /// </summary>
        public string IdAssociazione { get; set; }
        /// <summary>
        /// Codice Certificato
        /// </summary>
        public string Certificato { get; set; }
        /// <summary>
        /// Dati vaccinali appartenenti ad un Paziente
        /// </summary>
        public string DatiVaccinali { get; set; }
    }
    /// <summary>
    /// One vaccine batch returned by the service. DataScadenza is a DateTime, so it must be
    /// formatted as a string before it is copied into the string expiry fields of the request
    /// classes.
    /// </summary>
    public class LottiResponse
    {
        /// <summary>
        /// Codice del lotto del vaccino al formato testo - ammette caratteri alfanumerici
        /// </summary>
        public string CodiceLotto { get; set; }
        /// <summary>
        /// Data di scadenza del lotto del vaccino
        /// </summary>
        public System.DateTime DataScadenza { get; set; }
        /// <summary>
        /// Codice AIC – è obbligatorio indicare almeno uno dei due codici: CodiceAIC o CodiceNomeCommerciale
        /// </summary>
        public string CodiceAIC { get; set; }
        /// <summary>
        /// Codice nome Commerciale – è obbligatorio indicare almeno uno dei due codici: CodiceNomeCommerciale o CodiceAIC
        /// </summary>
        public string CodiceNomeCommerciale { get; set; }
        /// <summary>
        /// Codice Associazione
        /// </summary>
        public string CodiceAssociazione { get; set; }
    }
}
