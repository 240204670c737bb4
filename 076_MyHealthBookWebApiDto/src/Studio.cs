/*
 * Holds Indirizzo, Orario, Telefono, Fax and Descrizione strings.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class Studio
    {
        public string Indirizzo { get; set; }
        public string Orario { get; set; }
        public string Telefono { get; set; }
        public string Fax { get; set; }
        public string Descrizione { get; set; }

        /// <summary>
        /// Returns Descrizione alone, so the result is null when that is unset.
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }
    }
}
