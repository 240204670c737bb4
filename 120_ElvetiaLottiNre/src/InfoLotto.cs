/*
 * Holds a remaining count (Rimaste) paired with an XML string.
 */
namespace Elvetia.LottiNre
{
    public class InfoLotto
    {
        public int Rimaste { get; set; }
        public string Xml { get; set; }
    }
}
