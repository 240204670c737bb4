/*
 * Sets the NewRRS shared path from Tools.getMillewinPath, prepares WinForms rendering, calls
 * SyncRRS_New.Start, then runs ExecutableComServer.Instance on this thread.
 */
using System;
using System.Windows.Forms;
using NewRRS;
using interop.UnmanagedLib;

namespace SyncRRS_New
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            NewRRS.Settings.global.NEWRRS_SHAREDPATH = global::Tools.getMillewinPath();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SyncRRS_New.Start();
            ExecutableComServer.Instance.Run();
        }
    }
}
