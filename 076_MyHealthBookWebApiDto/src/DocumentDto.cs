/*
 * Flat data object with Paziente, Descrizione, Filename and Documento strings. Richiesta is
 * nullable, so it can be left unset.
 */
namespace MyHealthBook.Web.Api.Dto
{
    /// <summary>
    /// Documento o Prescrizione.
    /// </summary>
    public class DocumentDto
    {
        #region Public Properties

        public string Paziente { get; set; }

        public string Descrizione { get; set; }

        public string Filename { get; set; }

        public string Documento { get; set; }

        public int? Richiesta { get; set; }

        #endregion Public Properties
    }
}
