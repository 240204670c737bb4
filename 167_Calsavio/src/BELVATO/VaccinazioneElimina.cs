/*
 * Three string properties with no behaviour, each null until assigned.
 */
namespace Calsavio.BELVATO
{
    public class VaccinazioneElimina
    {
        public string CodiceFiscalePaziente { get; set; }
        public string CodiceUnitaErogatrice { get; set; }
        public string IdAssociazione { get; set; }
    }
}
