using System;
using System.Diagnostics;
using System.Windows.Forms;
using Utility.SingleInstance;

namespace SingleCoreLauncher
{
    static class Launcher
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // Mask 1 << 1 equals 2 and selects only core index 1, which a single-processor machine
            // lacks.
            if (Environment.ProcessorCount > 1)
            {
                // Pin the process to the second core
                Process.GetCurrentProcess().ProcessorAffinity = (IntPtr)(1 << 1);
            }

            // Both rendering calls must run before any form or control is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Startup.ApplicationSetup.Initialize();
            SingleApplication.Run(new ChatClientUi.MainForm());
        }
    }
}
