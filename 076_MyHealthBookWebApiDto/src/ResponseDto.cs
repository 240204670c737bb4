/*
 * Ties a TipoRisposta code, Risposta text and nullable Accettato to one MessaggioID.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class ResponseDto
    {
        public int MessaggioID { get; set; }

        public int TipoRisposta { get; set; }

        public string Risposta { get; set; }

        public bool? Accettato { get; set; }
    }
}
