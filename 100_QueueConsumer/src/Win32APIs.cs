using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace QueueConsumer
{
    /// <summary>
    /// Window-message calls of the Monitor: a registered message broadcast to the host program's
    /// windows. On Windows they are user32's; elsewhere (Mono on Linux, no user32) this is a plain
    /// stand-in: the message id is registered in this process and the broadcast reaches no window.
    /// </summary>
    internal static class Win32APIs
    {
        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        private static readonly Dictionary<string, int> Registered = new Dictionary<string, int>();

        [DllImport("user32", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto)]
        private static extern int NativeRegisterWindowMessage(string lpString);

        [DllImport("user32", EntryPoint = "SendNotifyMessage")]
        private static extern bool NativeSendNotifyMessage(int hWnd, int msg, int wParam, int lParam);

        /// <summary>The id of the named message, the same for the same name (from 0xC000 as on Windows).</summary>
        public static int RegisterWindowMessage(string name)
        {
            if (IsWindows)
                return NativeRegisterWindowMessage(name);
            lock (Registered)
            {
                int id;
                if (!Registered.TryGetValue(name, out id))
                    Registered[name] = id = 0xC000 + Registered.Count;
                return id;
            }
        }

        public static bool SendNotifyMessage(int hWnd, int msg, int wParam, int lParam)
        {
            return IsWindows && NativeSendNotifyMessage(hWnd, msg, wParam, lParam);
        }
    }
}
