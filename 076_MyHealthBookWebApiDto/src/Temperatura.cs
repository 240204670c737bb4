/*
 * A Measure subtype holding a single float Valore, like SPO2.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class Temperatura : Measure
    {
        public float Valore { get; set; }
    }
}
