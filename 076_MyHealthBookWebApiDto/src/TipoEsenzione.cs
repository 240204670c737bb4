/*
 * Holds Esenzione and Descrizione strings, a string ID and an optional Scadenza date.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class TipoEsenzione
    {
        public TipoEsenzione()
        {
        }

        /// <summary>
        /// The guid parameter becomes ID; argument order puts descrizione first, unlike the
        /// property order.
        /// </summary>
        public TipoEsenzione(string descrizione, string esenzione, string guid, DateTime? scadenza)
        {
            Descrizione = descrizione; Esenzione = esenzione; ID = guid; Scadenza = scadenza;
        }

        public string ID { get; set; }

        public DateTime? Scadenza { get; set; }

        public string Esenzione { get; set; }

        public string Descrizione { get; set; }

        /// <summary>
        /// Shows only Esenzione; a null Esenzione yields an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", Esenzione);
        }
    }
}
