/*
 * Describes one TerapiaCronica entry with ATC, MINSAN, Farmaco, Posologia and Nota strings, a
 * string ID and an integer Quantita.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class TerapiaCronica
    {
        public TerapiaCronica()
        {
        }

        /// <summary>
        /// Parameter names differ from the properties: confezioni goes into Quantita and guid into
        /// ID, so callers pass a GUID string as the ID.
        /// </summary>
        public TerapiaCronica(string atc, int confezioni, string minsan, string farmaco, string posologia, string guid, string nota)
        {
            ATC = atc;
            Quantita = confezioni;
            MINSAN = minsan;
            Farmaco = farmaco;
            Posologia = posologia;
            ID = guid;
            Nota = nota;
        }

        public string ID { get; set; }

        public int Quantita { get; set; }

        public string MINSAN { get; set; }

        public string Farmaco { get; set; }

        public string ATC { get; set; }

        public string Nota { get; set; }

        public string Posologia { get; set; }

        /// <summary>
        /// Example: Farmaco "A" with ATC "B" formats as "A (B)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Farmaco, ATC);
        }
    }
}
