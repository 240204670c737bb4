/*
 * Declares a COM-exposed interface with two methods, each taking an idPaziente and a workingArea
 * string.
 */
using System;

namespace QUAVETIA
{
    /// <summary>
    /// Dual lets COM clients call through IDispatch late binding or through the vtable.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    interface IDdcm
    {
        void OpenHealthMeeting(String idPaziente, String workingArea);
        void OpenGoPrescription(String idPaziente, String workingArea, String nomePso, String token);
    }
}
