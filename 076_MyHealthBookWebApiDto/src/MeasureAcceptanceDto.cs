/*
 * Carries a MisuraId string, an Accettata flag and a NotaMedico text together.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class MeasureAcceptanceDto
    {
        public string MisuraId { get; set; }

        public bool Accettata { get; set; }

        public string NotaMedico { get; set; }
    }
}
