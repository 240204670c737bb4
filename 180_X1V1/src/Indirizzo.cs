/*
 * Plain address record; every part, including Cap and NumeroCivico, is a string with no format
 * check.
 */
namespace X1V1
{
    public class Indirizzo
    {
        public string ComuneCodiceIstat { get; set; }
        public string Comune { get; set; }
        public string Cap { get; set; }
        public string NumeroCivico { get; set; }
        public string Via { get; set; }
    }
}
