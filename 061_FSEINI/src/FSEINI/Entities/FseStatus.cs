/*
 * Status outcome extended with a read-consent flag and two identifiers.
 */
namespace FSEINI.Entities
{
    public class FseStatus: Outcome
    {
        public bool ReadConsent { get; set; }
        public string DocumentIDPSS { get; set; }
        public string RepositoryIDPSS { get; set; }
    }
}
