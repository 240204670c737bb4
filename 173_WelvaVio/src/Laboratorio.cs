/*
 * Holds a laboratory's code, description and country as unchecked strings.
 */
namespace WelvaVio
{
    // Modello per un laboratorio
    public class Laboratorio
    {
        public string codice { get; set; }
        public string descrizione { get; set; }
        public string nazione { get; set; }
    }
}
