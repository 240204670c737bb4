/*
 * Wraps a list of ListaProtocolli entries with the protocolloTransazione and timestamp pair; the
 * list is null until assigned.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class ElencoResponse
    {
        public List<ListaProtocolli> listaProtocolli { get; set; }
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
    }
}
