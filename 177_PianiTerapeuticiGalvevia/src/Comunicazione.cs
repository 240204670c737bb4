/*
 * Pairs a codice string with a messaggio string; InserimentoPTResponse nests one instance.
 */
namespace PianiTerapeutici_Galvevia
{
    public class Comunicazione
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }
}
