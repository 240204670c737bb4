/*
 * Plain data pair of a Codice and a Nome, unvalidated.
 */
namespace X1V1
{
    public class AssigningAuthority
    {
        public string Codice { get; set; }
        public string Nome { get; set; }
    }
}
