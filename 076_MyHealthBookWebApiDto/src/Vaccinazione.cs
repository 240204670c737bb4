/*
 * Records one Vaccinazione with a string ID, a required Data, Vaccino, CategoriaRischio and Note
 * strings and an optional Richiamo date.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class Vaccinazione
    {
        public Vaccinazione()
        {
        }

        /// <summary>
        /// The nota parameter fills the Note property and guid fills ID; Data is non-nullable while
        /// Richiamo may be null.
        /// </summary>
        public Vaccinazione(string guid, DateTime data, string vaccino, string categoriarischio, string nota, DateTime? richiamo)
        {
            ID = guid;
            Data = data;
            Vaccino = vaccino;
            CategoriaRischio = categoriarischio;
            Note = nota;
            Richiamo = richiamo;
        }

        public string ID { get; set; }

        public DateTime Data { get; set; }

        public string Vaccino { get; set; }

        public string CategoriaRischio { get; set; }

        public string Note { get; set; }

        public DateTime? Richiamo { get; set; }

        /// <summary>
        /// Returns Vaccino alone, or an empty string when it is null.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", Vaccino);
        }
    }
}
