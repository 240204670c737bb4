/*
 * Holds a batch's product code, batch code and expiry date as unparsed strings.
 */
namespace WelvaVio
{
    // Modello per il lotto
    public class Lotto
    {
        public string codiceProdotto { get; set; }
        public string codiceLotto { get; set; }
        public string dataScadenza { get; set; }
    }
}
