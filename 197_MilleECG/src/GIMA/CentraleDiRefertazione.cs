/*
 * Plain data holder pairing a code with a description, with no behaviour.
 */
namespace MilleECG.GIMA
{
    public class CentraleDiRefertazione
    {
        public string Codice { get; set; }
        public string Descrizione { get; set; }

        public CentraleDiRefertazione() { }
    }
}
