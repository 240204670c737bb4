/*
 * Declares a dual COM interface, callable both through IDispatch and early binding, with a
 * four-string SwitchContext call and two lookups, RicercaConsensi and GetConsenso, that return
 * their results as strings.
 */
using System.Runtime.InteropServices;

namespace ConsentService
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IConsentService
    {
        void SwitchContext(string contextParameter1, string contextParameter2, string contextParameter3, string contextParameter4);
        string RicercaConsensi(string searchParameter1, string searchParameter2, string searchParameter3, string searchParameter4, string searchParameter5);
        string GetConsenso(string consentId);
    }
}
