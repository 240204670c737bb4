/*
 * Hides the process's main console window through the Win32 ShowWindow call; Program calls it when
 * /U=1 is passed. Nothing happens when there is no main window handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace NewSync
{
    class ServiceUtils
    {
        private const int SW_HIDE = 0;

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);

        public static void HideConsole()
        {
            // Hide the console output window.
            IntPtr hwnd = Process.GetCurrentProcess().MainWindowHandle;
            if (hwnd != IntPtr.Zero)
            {
                ShowWindow(hwnd, SW_HIDE);
            }
        }

    }
}
