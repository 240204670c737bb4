/*
 * Entry point that reads slash-prefixed switches from the command line and requires a user id and
 * a file path. It also requires /A unless the file has a .paz extension, then runs the work form
 * through SingleApplication.Run.
 */
using System;
using System.Windows.Forms;
using SingleInstance;

namespace ExportPatientApp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var mangia = Environment.GetCommandLineArgs();
            String userid = null;
            String filename = null;
            String docfield = null;
            String resultfolder = null;
            // Privacy stays on unless /P gives another value.
            String privacy = "TRUE";
            foreach (var manduca in mangia)
            {
                // The first two characters, uppercased, select the switch, and everything after
                // the third character is its value, so "/u:DOC1" sets userid to "DOC1"; unmatched
                // prefixes, such as the executable path in the first element, are ignored.
                String parametro = manduca.Substring(0, 2).ToUpper();
                switch (parametro)
                {
                    case "/U":
                        userid = manduca.Substring(3);
                        break;
                    case "/F":
                        filename = manduca.Substring(3);
                        break;
                    case "/A":
                        docfield = manduca.Substring(3);
                        break;
                    case "/D":
                        resultfolder = manduca.Substring(3);
                        break;
                    case "/P":
                        privacy = manduca.Substring(3);
                        break;
                    default:
                        break;
                }
            }

            if (String.IsNullOrEmpty(userid))
            {
                throw new Exception("Userid medico mancante /U");

            }

            if (String.IsNullOrEmpty(filename))
            {
                throw new Exception("filename path argomenti mancante /F");
            }

            // A .paz file puts frmWork in import mode, which does not use the attachments switch.
            if (String.IsNullOrEmpty(docfield) && !System.IO.Path.GetExtension(filename).ToLower().Equals(".paz"))
            {
                throw new Exception("se allegati mancante /A");
            }

            SingleApplication.Run(new frmWork(userid, filename, docfield, resultfolder, privacy));
        }
    }
}
