/*
 * Names one permission by a single Nome string, with string constants for the upper-case names
 * used.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class Permesso
    {
        public const string messaggi = "MESSAGGI";
        public const string appuntamenti = "APPUNTAMENTI";
        public const string misure = "MISURE";
        public const string ricette = "RICETTE";
        public const string documenti = "DOCUMENTI";
        public const string avvio = "AVVIO";
        public const string singolopaziente = "SINGOLOPAZIENTE";
        public const string ciclo30 = "CICLO30";
        public const string ciclo60 = "CICLO60";
        public const string ciclo300 = "CICLO300";
        public const string ciclo600 = "CICLO600";
        public const string ciclo900 = "CICLO900";
        public const string ciclo1200 = "CICLO1200";

        /// <summary>
        /// Leaves Nome null until it is set.
        /// </summary>
        public Permesso()
        {
        }

        /// <summary>
        /// Nome is stored as given, with no check against the constants above, so any string, null
        /// included, is accepted.
        /// </summary>
        public Permesso(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; set; }
    }
}
