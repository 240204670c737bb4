/*
 * Holds a program's id, description and type description as plain strings.
 */
namespace WelvaVio
{
    // Modello per il programma
    public class Programma
    {
        public string id { get; set; }
        public string descrizione { get; set; }
        public string descrizioneTipologia { get; set; }
    }
}
