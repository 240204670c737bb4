using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using Beans;
using Beans.Interface;

using Elvetia.NORVATEC.Contract;

using Elvetia.Millewin.Contract;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using System.Drawing.Imaging;
using System.Threading;
using System.Security.Cryptography.X509Certificates;

namespace Calsavio
{
    /// <summary>
    /// Implementazione dell'interfaccia INorvatecPrenotazioneCup
    /// Scarica Prescrizioni ricetta elettronica
    /// </summary>
    public class CupWeb : INorvatecPrenotazioneCup
    {
        #region Declass

        private IMillewin _millewin;

        #endregion Declass

        #region INorvatecPrenotazioneCup Members
        #region Init
        /// <summary>
        /// Inizializzazioen del plug-in
        /// </summary>
        /// <param name="millewin"></param>
        public void Init(IMillewin millewin)
        {
            _millewin = millewin;
        }
        #endregion Init

        /// <summary>
        /// Annullamento non supportato da questa Norvatec.
        /// </summary>
        /// <param name="prescription_row">ricetta su cui eseguire l'annullamento</param>
        /// <returns>true se annullamento corretto</returns>
        public bool Cancellation(QueueRow prescription_row)
        {
            // Callers must not rely on cancellation through this plug-in.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Effettua il download della prescrizione
        /// </summary>
        /// <param name="prescription_row">prescrizione da scaricare</param>
        /// <param name="print_promemoria">true se bisogna stampare promemoria</param>
        /// <param name="app_msg">messaggio di applicazione da far visualizzare all'utente in caso di avvert</param>
        public void Manager(QueueRow prescription_row, out bool print_promemoria, out string app_msg)
        {
            print_promemoria = false;
            app_msg = "";
            Paziente paziente = _millewin.GetPaziente(new IdMwPatient(prescription_row.PatientId));
            User userMedico = _millewin.GetProfessionista(paziente.IDTitolare);

            Beans.User userUtente = DAO.Millewin.DaoTools.GetIntestatarioCorrente(DAO.Millewin.DaoTools.IntestatarioTypes.Prevalente, (User)_millewin.User, userMedico, "Iniziali", _millewin, false, "");

            X509Certificate2 certificato;
            // The certificate output is not used further; only username and password are passed on
            // to obtain the token.
            Beans.Credenziali credenziali = DAO.Millewin.EncryptedCredentialsWrapper.GetCredenziali(
                Calsavio.Security.PROTOCOL_CODE,
                false, userUtente.CodiceFiscale,
                _millewin.User,
                out certificato,
                Calsavio.Security.ADDON_NAME,
                true);

            string correlationid = prescription_row.Nre;
            string patient             = paziente.CodiceFiscale;
            string username            = credenziali.Username;
            string password            = credenziali.Password;

            // The prescription number (Nre) is passed as the correlation id and the patient's tax
            // code as the patient; these fill the __VAL5__ and __VAL4__ placeholders of the page
            // template.
            openTransaction(correlationid,patient,username,password);
            
            return;
        }

        #region Manager Multiple
        /// <summary>
        /// Scarica Prescrizioni multiple (in realtà non è prevista l'elettroncicità mutipla nelle regioni SAC)
        /// </summary>
        /// <param name="prescription_row">riferimneto prescrizione da erogare/scaricare/aggiornare/ecc</param>
        /// <param name="prescrizioniSelezionate">lista delle prescrizioni multiple da elaborare</param>
        /// <param name="print_promemoria">ritorno true se deve essere stampato il promemoria</param>
        /// <param name="app_msg">ritorno messaggio Applicazione</param>
        public void Manager(QueueRow prescription_row, List<QueueRow> prescrizioniSelezionate, out bool print_promemoria, out string app_msg)
        {
            // The multiple-prescription variant does nothing: no portal is opened and no message
            // is returned.
            print_promemoria = false;
            app_msg = "";
        }
    
        /// <summary>
        /// Precompila la form sulla base delle informazioni che riceviamo da input
        /// </summary>
        /// <param name="correlationid"></param>
        /// <param name="patient"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        private void openTransaction(string correlationid, string patient, string username, string password)
        {
            string samlToken = String.Empty;

            try
            {
                string redirect_uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Plugin", "URL", "");

                // Fallback used when the region has no "Plugin"/"URL" resource configured.
                if (String.IsNullOrEmpty(redirect_uri)) redirect_uri = "https://sac.region.example/sac/index.html";


                if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(password))
                {
                    samlToken = FSE.Security.GetFedCohesionToken(username,password, "", Calsavio.Security.PROTOCOL_CODE, Calsavio.Security.ADDON_NAME, Calsavio.FSE.CohesionType.Profile);
                }

                // Reached both when no credentials were stored (samlToken stays empty) and when
                // the token call returns an error text; either way the user is warned and no page
                // or browser window is opened.
                if (samlToken.Contains("Invalid") || samlToken.Contains("Authentication failed") || String.IsNullOrEmpty(username) || String.IsNullOrEmpty(password))
                {
                    TopMostMessageBox.Show("Non è stato possibile precompilare la busta sanitaria (credenziali medico non valide o non disponibili).\r\n" + Environment.NewLine +
                    "Per apporre la firma digitale sui dati, caricare autonomamente la busta sanitaria sul portale.",
                    "Informazioni precompilazione busta sanitaria", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                String scriptPath = GetResourceText("precompile.js");

                // Placeholders are replaced as plain text, so the page receives the URL, token,
                // tax code and prescription number exactly as given, without escaping. __VAL3__ is
                // never filled, so any occurrence of it stays in the page as written.
                scriptPath = scriptPath.Replace("__VAL1__", redirect_uri);
                scriptPath = scriptPath.Replace("__VAL2__", samlToken);
                scriptPath = scriptPath.Replace("__VAL4__", patient);
                scriptPath = scriptPath.Replace("__VAL5__", correlationid);

                // The page is written to the user's temporary folder and removed once the window
                // closes; a failure here ends in the catch below, which warns the user.
                String html_path = Path.Combine(Path.GetTempPath(), "tmp");
                String html_path_file = html_path + @"\__redirect.html";

                if (!Directory.Exists(html_path))
                {
                    Directory.CreateDirectory(html_path);
                }

                // The fixed file name is reused on every call; the previous page is removed before
                // writing the new one.
                if (File.Exists(html_path_file))
                {
                    File.Delete(html_path_file);
                }

                File.WriteAllText(html_path_file, scriptPath);

                //alloco un browser
                using (Form form = new Form())
                {

                    form.Text = "Apertura sessione medico";

                    WebBrowser wb = new WebBrowser();
                    wb.ScriptErrorsSuppressed = true;
                    // The file path travels in Tag because navigation only starts in Form_Shown,
                    // once the window is visible.
                    wb.Tag = html_path_file;
                    wb.Dock = DockStyle.Fill;

                    form.WindowState = FormWindowState.Maximized;

                    form.Controls.Add(wb);
                    form.Shown += new EventHandler(Form_Shown);


                    // Modal: Manager does not return until the user closes the portal window.
                    form.ShowDialog();
                }
                File.Delete(html_path_file);
                // Pauses the calling thread for one second after the window closes.
                Thread.Sleep(1000);
                
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show("Non è stato possibile aprire il portale.\r\n" + ex.Message,
                "Informazioni precompilazione busta sanitaria", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // Assumes the browser is the first and only control on the form, as added in
            // openTransaction.
            WebBrowser wb = (WebBrowser)((Form)sender).Controls[0];
            wb.Navigate((String)wb.Tag);
        }

        /// <summary>
        /// Ritorna il contenuto di una risorsa incorporata nella DLL pronto per essere lavorato
        /// a posteriori di variabili
        /// </summary>
        /// <param name="name">Nome del file da restituire comprensivo di estensione</param>
        /// <returns></returns>
        internal static string GetResourceText(string name)
        {           
            Assembly _assembly = Assembly.GetExecutingAssembly();
            var resourceStreamName = _assembly.GetName().Name + ".Resources." + name;
            // If the resource is missing the stream is null and the StreamReader constructor
            // throws.
            using (Stream stream = _assembly.GetManifestResourceStream(resourceStreamName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        #endregion
        #endregion
    }
}
