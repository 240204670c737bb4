/*
 * Declares the dual COM interface through which callers list the menu entries and run one chosen
 * function.
 */
using System.Runtime.InteropServices;

namespace SistemaTS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISistemaTS
    {
        string GetMenuItems();
        int ExecFunc(string userIdEsa, string userRole, string patientIdEsa, string regionCode, string aslCode, string funcName, string funcArgs);
    }
}
