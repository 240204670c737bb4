/*
 * Declares the four operations that COM clients can call on this component; only SchedaPrad
 * returns a value, a string.
 */
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Security.Policy;

namespace TorriTro
{
    /// <summary>
    /// With an IDispatch-only interface, callers bind to members by name at run time instead of
    /// through a vtable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITorriTro
    {
        void AttivaPercorso(string idUtenteMw, string idAssistitoMw, string idUniversale, string schedaPrad);
        void Cruscotto(string idUtenteMw, string idUniversale);
        void CruscottoAssistiti(string idUtenteMw);
        string SchedaPrad(string idAssistitoMw, string idUtenteMw);
    }


}
