namespace MyHealthBook.Web.Api.Dto
{
    /// <summary>
    /// Identifies both patient and doctor by codice fiscale, unlike DocumentDto, which names only
    /// the patient.
    /// </summary>
    public class DocumentInternal
    {
        #region Public Properties

        // Codice fiscale del paziente
        public string CfPaziente { get; set; }

        // Codice fiscale del medico
        public string CfMedico { get; set; }

        // Descrizione
        public string Descrizione { get; set; }

        // Nome del file
        public string Filename { get; set; }

        // File convertito in Base64
        public string Documento { get; set; }

        #endregion Public Properties
    }
}
