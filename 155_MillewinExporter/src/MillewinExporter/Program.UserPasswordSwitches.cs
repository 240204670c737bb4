/*
 * Starts the Windows Forms exporter window with a user name and password read from the command
 * line. Each "/U" or "/P" switch takes the argument after it as its value, and both values default
 * to empty.
 */
using System;
using System.Windows.Forms;

namespace MillewinExporter
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string user = string.Empty;
            string pwd = string.Empty;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            for(int i = 0; i<args.Length; i++)
            {
                // The bound check makes sure a value follows the switch, so a trailing "/U" or
                // "/P" with nothing after it is ignored.
                if (args[i] == "/U" && i < args.Length - 1)
                {
                    user = args[i + 1];
                    i++;
                }
                if (args[i] == "/P" && i < args.Length - 1)
                {
                    pwd = args[i + 1];
                    i++;
                }
            }
            Application.Run(new frmExporter(user, pwd));
        }
    }
}
