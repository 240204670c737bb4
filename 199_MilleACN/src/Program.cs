/*
 * Refuses to start without command-line arguments, restricts the process to one processor, and
 * runs the main form through SingleInstance.SingleApplication.
 */
using System;
using System.Windows.Forms;

namespace MilleACN
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main ()
        {
           
            // The first element is the executable path, so a length of 1 means no arguments were
            // passed.
            if ( Environment.GetCommandLineArgs ().Length <= 1) {
                MessageBox.Show ("Attenzione: Modulo utilizzabile solo attraverso l'applicativo Millewin!","MilleAcn",MessageBoxButtons.OK , MessageBoxIcon.Warning);
                return;
            }
            if (Environment.ProcessorCount > 1) {
                // Mask 2 selects only the second logical processor, and it is applied only when
                // that processor exists.
                System.Diagnostics.Process.GetCurrentProcess().ProcessorAffinity = (IntPtr)2;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault ( false );
            SingleInstance.SingleApplication.Run ( new frmMain () );
        }
    }
}
