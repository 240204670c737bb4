/*
 * Hides the current process's console window through the Win32 ShowWindow call; Main uses it for
 * unattended runs.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SqlProcessor
{
    class ServiceUtils
    {
        

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);

        /// <summary>
        /// Does nothing when the process has no main window handle; 0 is the hide command.
        /// </summary>
        public static void HideConsole()
        {
            Process proc = System.Diagnostics.Process.GetCurrentProcess();
            if (proc.MainWindowHandle != IntPtr.Zero)
            {
                ShowWindow(proc.MainWindowHandle, 0);//( SW_HIDE );
            }

        }
    }
}
