/*
 * Holds a CfPaziente string, an integer Tipo and a Giorni that may be null.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class RequestDto
    {
        public string CfPaziente { get; set; }

        public int Tipo { get; set; }

        public int? Giorni { get; set; }
    }
}
