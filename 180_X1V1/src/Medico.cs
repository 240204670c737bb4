/*
 * Holds a Medico's two codes and names as unvalidated strings.
 */
namespace X1V1
{
    public class Medico
    {
        public string CodiceFiscale { get; set; }
        public string CodiceRegionale { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
    }
}
