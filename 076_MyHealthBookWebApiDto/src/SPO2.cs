/*
 * A Measure subtype holding a single float Valore reading.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class SPO2 : Measure
    {
        public float Valore { get; set; }
    }
}
