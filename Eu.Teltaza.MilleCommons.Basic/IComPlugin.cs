using System.Runtime.InteropServices;

namespace Eu.Teltaza.MilleCommons.Basic
{
    /// <summary>
    /// COM interface through which the host program calls a plug-in component (QUAVETIA.Com's
    /// HealthMeeting names it as its default interface).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IComPlugin
    {
        void OpenHealthMeeting(string cfMedico, string cfPaziente);
    }
}
