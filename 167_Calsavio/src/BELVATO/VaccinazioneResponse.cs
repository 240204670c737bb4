/*
 * Flat result holder with a Success flag and five strings. Success defaults to false and each
 * string defaults to null.
 */
namespace Calsavio.BELVATO
{
    public class VaccinazioneResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string IdAssociazione { get; set; }
        public string CertificatoVaccinale64 { get; set; }
        public string DatiVaccinali { get; set; }
        public string Certificato { get; set; }
    }
}
