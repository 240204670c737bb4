/*
 * Starts a Windows Forms message loop around an frmExtractor window, passing "ADMIN" and the
 * Lanvedor.AVACS.dll file name.
 */
using System;
using System.Windows.Forms;
using MilleExtractor;

namespace Launcher
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmExtractor("ADMIN", "", "", "Lanvedor.AVACS.dll", "", ""));
        }
    }
}
