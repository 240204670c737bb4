using System.Runtime.InteropServices;

namespace X1V1Gateway
{
    /// <summary>
    /// Missing from the part: the COM interface of the FSE context components (167 Calsavio.FSE PDC implements it as
    /// its default interface). Written from the implementer's public methods.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IX1V1Gateway
    {
        void SwitchContext(string cfMedico, string cfPaziente, string username, string password);

        void SwitchContextTransport(string cfMedico, string cfPaziente, string username, string password, string ruolo, string convenzionato);

        string RicercaConsensi(string idPaziente, string cfPaziente, string cfMedico, string username, string password);

        string GetConsenso(string tipo);

        string TranscodeConsenso(string valore);
    }
}
