/*
 * COM-visible entry point that a calling program uses to send an XML file or folder, and to record
 * or read the time of the last extraction. The constructor must run first. It sets up logging from
 * a cfg file under the application base directory, and it builds the Registro that every other
 * method reads and writes. It also sets the process-wide HTTPS check, which accepts a server
 * certificate only when no SSL policy errors are reported. invio loads project and general
 * settings into that Registro, then hands it together with this instance to MailSender, which can
 * report failures back through setlasterror.
 */
using log4net;
using Elvetia.InvioFatture;
using Elvetia.Log;
using static GestoreInvioXDE.Settings;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using FileTransfer;

namespace GestoreInvioXDE
{
    [Guid("DBB2C46D-EF63-4a97-82A6-391D430A9824")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class cMain
    {
        #region proprietà
        static Settings.Risultato _esitoIniziale = Settings.Risultato.Ok;
        Registro _registro;
        Risultato _lastError;
        /// <summary>
        /// Static, so every instance shares one logger, and each constructor call reassigns it.
        /// </summary>
        private static ILog _logger;
        #endregion

        #region metodi publici
        public cMain() {
            // Path of the logging configuration, built as base directory, then a subfolder name
            // returned by Options.rsj6HDWzgb, then cfg.
            string s = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Options.rsj6HDWzgb("TFDivZKC")), "cfg");
            LoggerManager.AddToLogger(Options.rsj6HDWzgb("0Cgl6AhTQvi5RgHiV4GzbH2lqJPEyE"), new FileInfo(s));

            // Carichiamo la configurazione la mettiamo in un logger
            _logger = LogManager.GetLogger(Options.rsj6HDWzgb("/zysaQACCvffK1oxgvcO6Ls/hCea6o"), Options.rsj6HDWzgb("F4xx+y4rRvngAiMKODyyMaiAaCcAXs"));
            _logger.Info(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + " istanziate classi..");

            // Created after the logger because it receives it; every public method below depends
            // on this instance.
            _registro = new Registro(_logger);
            // Questo serve per gestire https ( certificati di fiducia)
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                    delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) { return errors == SslPolicyErrors.None; }
                );

            _logger.Info(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + "...In attesa di chiamate.");
        }//Fine costruttore

        /// <summary>
        /// Forwards unchanged to invio, with the same arguments and result.
        /// </summary>
        public bool invio_byval(int ordinale_nel_registro, string sFileXMLPath, Registro.TypeFileFolder nFileorFolder)
        {
            return invio(ordinale_nel_registro, sFileXMLPath, nFileorFolder);
        }

        public bool invio(int ordinale_nel_registro, string sFileXMLPath, Registro.TypeFileFolder nFileorFolder)
        {
            // Project settings are read keyed by the ordinal as text (4 becomes "4"), then general
            // settings, so both are in the Registro before the send uses it.
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            /// LETTURA DA DB E REGISTRO LETTURA E REGISTRO CON I DATI PRELEVATI
            _registro.leggiConfigurazioneProgetto("" + ordinale_nel_registro);
            _registro.leggiConfigurazioneGenerale();

            // Siccome l'istanza viene passata attraverso il concatenamento di chiamate devo restituire l'esito dell'invio
            MailSender sender = new MailSender();
            // Path and type are stored on the shared Registro and stay set until the next invio or
            // InvioBuffers call changes them.
            _registro.path = sFileXMLPath;
            _registro.tipofile = nFileorFolder;

            // Reset before Send so lasterror reflects only this send; Send receives this instance
            // and may overwrite the value through setlasterror.
            _lastError = Risultato.Ok;
            bool bRi = sender.Send(_registro, this);
            _logger.Debug(MyStackTrace.LastMethodName(System.Reflection.MethodInfo.GetCurrentMethod()) + ": Uscita" + Environment.NewLine);

            // Return the results to the calling program
            return bRi;
        }

        public bool InvioBuffers()
        {
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // The path left by the last invio is cleared before the pending buffers are checked.
            _registro.path = "";
            MailSender sender = new MailSender();
            sender.CheckPendingBuffers(_registro);
            _logger.Debug(MyStackTrace.LastMethodName(System.Reflection.MethodInfo.GetCurrentMethod()) + ": Uscita" + Environment.NewLine);
            // Returns true whatever CheckPendingBuffers did.
            return true;     
        }

        public void Notify_last_extraction(string ordinale_nel_registro, string sTimeLast)
        {
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            _registro.writeRegistryValue(ordinale_nel_registro, sTimeLast);
        }
		
        /// <summary>
        /// Riceve il Tipo_Documento dal programma che chiama e indica se serve una LICENSE_KEY
        /// </summary>
        public bool check_license_Key(int Tipo_documento)
        {
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // Only type 1 returns false; any other value, such as 0 or 2, returns true.
            if (Tipo_documento == 1) return false; // XDE NON NECESSITA DI LICENSE_KEY

            return true;
        }

        public void Notify_last_extractionN(string ordinale_nel_registro, string sTimeLast, string sNickName)
        {
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);

            // A null or empty nickname keeps the value set by an earlier call, since the Registro
            // is shared across calls.
            if (!string.IsNullOrEmpty(sNickName)) _registro.nickname_per_thales = sNickName;
            _registro.writeRegistryValue(ordinale_nel_registro, sTimeLast);
        }

        public string get_last_extraction(int Tipo_documento)
        {
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // The key is the type number as decimal text, so 3 reads key "3".
            return _registro.readUserRegistryValue(Tipo_documento.ToString());
        }

        public string get_last_extractionN(int Tipo_documento, string nicknameutente)
        {
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            if (!string.IsNullOrEmpty(nicknameutente)) _registro.nickname_per_thales = nicknameutente;
            return _registro.readUserRegistryValue(Tipo_documento.ToString());
        }

        public Risultato lasterror()
        {
            // Holds Ok after a send unless MailSender called setlasterror during it.
            return _lastError;
        }

        public void setlasterror(Risultato ris)
        {
            _lastError = ris;
        }

        public Settings.stato statoinvio()
        {
            _logger.Debug(" :" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // Always reports UploadTerminato, whatever happened in the last send.
            return Settings.stato.UploadTerminato;
        }
        #endregion
    }
}
