/*
 * Starts the Windows Forms app, pinning it to one processor first, then runs the Monitor form
 * through SingleInstance.SingleApplication.
 */
#region Using Directives

using System;
using System.Windows.Forms;

#endregion

namespace QueueConsumer
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// 
        [STAThread]
        private static void Main(string[] args)
        {

            if (Environment.ProcessorCount > 1)
            {
                // Mask 2 (binary 10) allows only processor index 1, which exists only when the
                // count exceeds one.
                System.Diagnostics.Process.GetCurrentProcess().ProcessorAffinity = (IntPtr)2;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SingleInstance.SingleApplication.Run(new Monitor());
        }


       
    }
}
