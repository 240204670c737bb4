/*
 * Describes one Problema with a string ID, ApertoIl date, ICD9 code, Descrizione and integer Stato
 * and Tipo.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class Problema
    {
        public Problema()
        {
        }

        /// <summary>
        /// Maps statoid and tipoid onto the Stato and Tipo properties in one statement.
        /// </summary>
        public Problema(string id, DateTime apertoil, string icd9, string descrizione, int statoid, int tipoid)
        {
            ID = id; ApertoIl = apertoil; ICD9 = icd9; Descrizione = descrizione; Stato = statoid; Tipo = tipoid;
        }

        public string ID { get; set; }

        public DateTime ApertoIl { get; set; }

        public string ICD9 { get; set; }

        public string Descrizione { get; set; }

        public int Stato { get; set; }

        public int Tipo { get; set; }

        /// <summary>
        /// Example: Descrizione "X" with ICD9 "123" formats as "X (123)"; a null value formats as
        /// empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Descrizione, ICD9);
        }
    }
}
