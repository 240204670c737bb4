/*
 * A Measure subtype holding two float readings, Minima and Massima.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class PA : Measure
    {
        public float Minima { get; set; }
        public float Massima { get; set; }
    }
}
