/*
 * Entry point: turns on visual styles and GDI+ default text rendering, then passes a new
 * frmPrinelin main form to SingleInstance.SingleApplication.Run.
 */
using System;
using System.Windows.Forms;

namespace IntegrazioneFENRATRA
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SingleInstance.SingleApplication.Run(new frmPrinelin());
        }
    }
}
