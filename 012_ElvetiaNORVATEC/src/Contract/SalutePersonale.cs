/*
 * Data holder pairing an enabling flag with doctor and patient fiscal codes and a
 * PrescriptionSummary; nothing here checks them.
 */
using Beans;
namespace Elvetia.NORVATEC.Contract
{
    public class SalutePersonale
    {
        public bool IntegrazioneAbilitata { get; set; }
        public string CodiceFiscaleMedico { get; set; }
        public string CodiceFiscalePaziente { get; set; }
        public PrescriptionSummary PromemoriaImpegnativa { get; set; }
    }
}
