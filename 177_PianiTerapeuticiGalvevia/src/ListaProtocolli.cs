/*
 * Describes one element of ElencoResponse.listaProtocolli as five strings, including validity
 * dates that are not parsed here.
 */
namespace PianiTerapeutici_Galvevia
{
    public class ListaProtocolli
    {
        public string argomento { get; set; }
        public string dataFineValidita { get; set; }
        public string dataInizioValidita { get; set; }
        public string numProtocollo { get; set; }
        public string stato { get; set; }
    }
}
