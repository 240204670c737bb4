/*
 * Starts the application by running one MilleBrowserForm on the STA thread after enabling visual
 * styles.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Windows.Forms;

namespace MilleBrowser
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
            // Application.Run blocks until that form closes.
            Application.Run(new MilleBrowserForm());
        }
    }
}
