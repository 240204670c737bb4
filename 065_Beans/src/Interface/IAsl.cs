/*
 * Contract for Asl records: four read-write string properties.
 */
namespace Beans.Interface
{
    public interface IAsl
    {
        string Codice { get; set; }
        string CodiceRegione { get; set; }
        string Provincia { get; set; }
        string Distretto { get; set; }
    }
}
