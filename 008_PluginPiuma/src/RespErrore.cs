/*
 * Holds four publicly settable string properties, with no validation or behaviour of its own.
 */
namespace Plugin_Piuma
{
    public class RespErrore
    {

        public string Tipo { get; set; }
        public string Codice { get; set; }
        public string  Messaggio { get; set; }
        public string Risorsa { get; set; }
    }
}
