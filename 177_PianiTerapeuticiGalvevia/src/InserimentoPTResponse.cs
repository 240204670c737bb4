/*
 * Combines a nested Comunicazione and Esito with strings for numProtocollo, dataInserimento, pdf
 * and the protocolloTransazione and timestamp pair; the nested objects are null unless set.
 */
namespace PianiTerapeutici_Galvevia
{
    public class InserimentoPTResponse
    {
        public Comunicazione comunicazione { get; set; }
        public string dataInserimento { get; set; }
        public Esito esito { get; set; }
        public string numProtocollo { get; set; }
        public string pdf { get; set; }
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
    }
}
