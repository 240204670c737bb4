using System;
using System.Windows.Forms;
using System.Net.Security;
using log4net;
using System.Net;
using System.IO;
using Elvetia.Log;

namespace GestoreRicezioneXDE
{
    /// <summary>
    /// Programma Principale
    /// </summary>
    static class Program
    {
        [STAThread]
        public static void Main()
        {           
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            String logCfgFileName = "GestoreRicezioneXDE.log.xml";

            /// cartella dove è presente il file di configurazione del logger (archivia lo storico)
            string logCfgDirName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg");

            /// percorso completo del file di configurazione
            string logCfgFilePath = System.IO.Path.Combine(logCfgDirName, logCfgFileName);

            /// si aggiungono (o meglio si modificano se già esistenti) le info per la configurazione del logger
            LoggerManager.AddToLogger("GestoreRicezioneXDE.Logger", new System.IO.FileInfo(logCfgFilePath));

            /// recupero l'istanza del logger con il nome indicato nel file cnf (in realtà ci sarebbero due loggers, uno per standard out e uno per rolling file
            /// nell'istanza che recuperiamo comunque ci sono entrambi (il file di configurazione prevede già che entrambi i logger siano raggruppati sotto un istanza figlio della prima radice "GestoreRicezioneXDE.Logger")
            ILog logger = LogManager.GetLogger("GestoreRicezioneXDE.Logger", "GestoreInvioXDE.Logger");

            //verifica il certificato del web server
            ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            // Any mode other than RICEVI or CONFERMA opens no window and the program exits at
            // once.
            if (Settings.Instance.modalita.Equals("RICEVI"))
            {
                Application.Run(new GestoreRicezione(logger));
            }
            else if (Settings.Instance.modalita.Equals("CONFERMA"))
            {
                Application.Run(new ConfermaForm(logger));
            }
        }        
    }
}
