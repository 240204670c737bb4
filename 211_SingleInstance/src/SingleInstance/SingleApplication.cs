using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace SingleInstance
{
    public class SingleApplication
    {
        private const int SW_RESTORE = 9; //{Activate and display the window. If the window is minimized or maximized, 
        //the system restores it to its original size and position. 
        //An application should specify this flag when restoring a minimized window}
        private static Mutex mutex;
        public SingleApplication() {}

        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Runs the form as the application's main window, unless another copy is running: then
        /// that copy's window is restored and the form is not shown.
        /// </summary>
        public static bool Run(Form frmMain)
        {
            if (IsAlreadyRunning())
            {
                SwitchToCurrentInstance();
                return false;
            }
            Application.Run(frmMain);
            return true;
        }

        public static bool Run()
        {
            if (IsAlreadyRunning())
            {
                return false;
            }
            return true;
        }

        private static void SwitchToCurrentInstance()
        {
            var current = Process.GetCurrentProcess();
            foreach (var process in Process.GetProcessesByName(current.ProcessName))
            {
                // A copy without a window yields a zero handle and is passed over.
                if (process.Id != current.Id && process.MainWindowHandle != IntPtr.Zero)
                {
                    ShowWindow(process.MainWindowHandle, SW_RESTORE);
                    return;
                }
            }
        }

        private static bool IsAlreadyRunning()
        {
            var str = Assembly.GetEntryAssembly().Location;
            FileSystemInfo fileInfo = new FileInfo(str);

            var onlyname = fileInfo.Name;

            bool createdNew;
            // The name is built from the executable's file name under the Global prefix, so copies
            // started from any folder or session count as the same application.
            mutex = new Mutex(true, @"Global\" + onlyname, out createdNew);
            // The mutex is released at once; afterwards only the existence of the named object
            // marks a running copy, and the static field keeps it referenced.
            if (createdNew)
                mutex.ReleaseMutex();

            return !createdNew;
        }
    }
}
