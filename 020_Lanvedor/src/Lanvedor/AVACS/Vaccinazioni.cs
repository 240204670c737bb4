/*
 * Holds one vaccination entry inside a DatiVaccinali record: codes, a description and a dose
 * number.
 */
namespace Lanvedor.AVACS
{
    public class Vaccinazioni
    {
        public string CodiceVaccinazione { get; set; }
        public string DescrizioneVaccinazione { get; set; }
        public string CodiceAVNVaccinazione { get; set; }
        public int NumeroDoseVaccinazione { get; set; }
    }
}
