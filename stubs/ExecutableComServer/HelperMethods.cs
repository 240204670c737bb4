// Stand-in for interop.UnmanagedLib.HelperMethods (the ExecutableComServer registration helper
// that regasm calls through [ComRegisterFunction]): it writes/removes the LocalServer32 entry of
// the class (CLSID -> this exe, ProgId -> CLSID) under the current user's Software\Classes.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace interop.UnmanagedLib
{
    public static class HelperMethods
    {
        public static void RegasmRegisterLocalServer(Type t)
        {
            string clsid = t.GUID.ToString("B");
            string progId = Marshal.GenerateProgIdForType(t);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\CLSID\" + clsid))
            {
                key.SetValue(null, t.FullName);
                using (RegistryKey server = key.CreateSubKey("LocalServer32"))
                    server.SetValue(null, Assembly.GetEntryAssembly()?.Location ?? t.Assembly.Location);
                using (RegistryKey prog = key.CreateSubKey("ProgId"))
                    prog.SetValue(null, progId);
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + progId + @"\CLSID"))
                key.SetValue(null, clsid);
        }

        public static void RegasmUnregisterLocalServer(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\CLSID\" + t.GUID.ToString("B"), false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + Marshal.GenerateProgIdForType(t), false);
        }
    }
}
