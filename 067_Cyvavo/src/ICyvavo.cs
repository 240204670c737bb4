/*
 * Declares a COM-visible, IDispatch-only interface exposing one string-to-string lookup.
 */
using System.Runtime.InteropServices;

namespace Cyvavo
{
    /// <summary>
    /// IDispatch lets late-bound clients call the member by name.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    interface ICyvavo
    {
        string EsisteConto(string codiciFiscali);
    }
}
