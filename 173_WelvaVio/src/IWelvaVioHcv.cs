using System.Runtime.InteropServices;

namespace WelvaVio
{
    /// <summary>
    /// Late-bound like IWelvaVio, so keep member names stable; results cross COM as
    /// automation-friendly bools and strings.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    interface IWelvaVioHcv
    {      
        /// <summary>
        /// The submission outcome comes back to the caller only as true or false.
        /// </summary>
        bool Invia(string rowIdPrestazione, string codicePazienteMw, string cfPaziente, string cfArruolatore);
        string ListaProgrammi();
        string ListaLaboratori();
        string DettaglioProgramma(string idProgramma);
        string RicercaLotti(string codicePrestazione);
        string ListaModalitaContatto();
        string Informativa();
        string RicercaAssistiti(string cfPaziente, string cfMedico, string idProgramma);
    }
}
