/*
 * Plain data holder pairing a code string with a description string; neither property is validated
 * and both stay null until set.
 */
namespace Elvetia.NORVATEC.Gate
{
    public class ErroreInvio
    {
        public string Codice { get; set; }
        public string Descrizione { get; set; }
    }
}
