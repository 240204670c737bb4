/*
 * Declares the contract the Garrovo component exposes to COM clients: one setup method taking
 * citizen, role, URL and credentials, plus query methods that each return their result as a
 * string.
 */
using Garrovo.FSE.Modello;
using Garrovo.FSE.Modello.Anagrafica;
using Garrovo.FSE.Modello.Esenzione;
using Garrovo.FSE.Modello.ScelteERevoche;
using Garrovo.FSE.SDK;
using System.Runtime.InteropServices;
using static Garrovo.FSE.Utility.BusinessUtilities;

namespace Garrovo.FSE
{
    /// <summary>
    /// InterfaceIsDual lets COM clients call these members either by late binding through
    /// IDispatch, as scripting hosts do, or directly through the vtable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface IGarrovo
    {
        void Inizializza(string cfCittadino, string idMPI, string cdRuolo, string url, string username, string password);
        string OpenFSE();
        string OpenSIAVR();
        string GetAnagrafica(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin, string cfAssistito);
        string GetListaAnagrafiche(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin);
        string GetListaScelteERevocheEAssenti(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin);
        /// <summary>
        /// Unlike the other queries, this one identifies the patient by an MPI id and also takes
        /// three forcedEndpoint parameters.
        /// </summary>
        string GetEsenzione(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin, string mpiAssistito, string forcedEndpoint_SAAAC, string forcedEndpoint_SAAEC, string forcedEndpoint_SAASR);
        string GetListaEsenzioni(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin);
    }
}
