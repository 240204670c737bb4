/*
 * Holds a Paziente string with integer counts for Messaggi, Prescrizioni, Appuntamenti and Misure.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class PendingRequestSummaryDto
    {
        public string Paziente { get; set; }
        public int Messaggi { get; set; }
        public int Prescrizioni { get; set; }
        public int Appuntamenti { get; set; }
        public int Misure { get; set; }
    }
}
