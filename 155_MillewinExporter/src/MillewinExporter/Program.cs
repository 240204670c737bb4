/*
 * Entry point: applies Windows Forms visual settings, calls generateMilleConfig, reads optional
 * "-authcode" and "-user" values from the command line, then runs frmExporter with them.
 */
using System;
using System.Windows.Forms;

namespace MillewinExporter
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string authCode = string.Empty;
            string userName = string.Empty;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            #region MILLECONFIG
            MillewinExporter.MilleConfigUtility.MilleConfigMethods.generateMilleConfig();
            #endregion

            // Each flag takes the next argument and skips past it. A flag in last position is
            // ignored, and a repeated flag keeps its last value.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-authcode" && i < args.Length - 1)
                {
                    authCode = args[i + 1];
                    i++;
                }

                // This check runs on the index that the authcode branch just advanced to, so
                // "-authcode -user bob" sets authCode to "-user" and userName to "bob".
                if (args[i] == "-user" && i < args.Length - 1)
                {
                    userName = args[i + 1];
                    i++;
                }
            }

            Application.Run(new MillewinExporter.frmExporter(authCode, userName));
        }
    }
}
