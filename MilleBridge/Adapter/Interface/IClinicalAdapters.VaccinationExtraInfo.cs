// 128 PridaLixCom: the extra data of a vaccination sent to the regional registry, kept beside the host's row.
namespace MilleBridge.Adapter.Interface
{
    public partial interface IVaccinoAdapter<T>
    {
        void SetInformazioniAggiuntiveVaccino(string idPaziente, string idVaccino, string sitoInoculo, string viaDiSomministrazione,
            string campagnaVaccinale, string percorsoVaccinale, string idVaccinazioneRegionale, string motivoVaccinazione,
            string codicePip, string codiceIstatLuogo, string codiceDistrettoLuogo, bool oscurato);
    }
}
