/*
 * Sends one HTTP GET for each pending confirmation in Settings.Instance.listaconferme, on the
 * BackgroundWorker thread owned by ConfermaForm. Mode "D" or "E" in Settings picks the base URL
 * from the registry reader, and the file, outcome and user code go in the query string. Outcome
 * and progress are kept in the shared Settings singleton. risultato starts as Ok and drops to
 * ErroreGenerico on any failed send. stato moves from Inizializzazione to ConfermaImportTerminata
 * only when the loop ends without throwing.
 */
using System.ComponentModel;
using System.Net;
using Utility;
using log4net;
using System;
using System.Windows.Forms;
using RegistryAccess;
using System.Threading;
using System.IO;

namespace GestoreRicezioneXDE
{
    public class ConfermaManager
    {
        private string this_key;
        private ILog logger;

        public ConfermaManager(ILog _logger)
        {
            logger = _logger;
        }

        /// <summary>
        /// Settings.Instance.listaconferme, modalita and utente_codicefiscale must be filled before
        /// the call, as cmain.ConfermaImportazione does; a failed send is shown to the user and the
        /// loop goes on with the next file.
        /// </summary>
        public void conferma_files(BackgroundWorker bgw)
        {

            Settings.Instance.risultato = Settings.Risultato.Ok;
            Settings.Instance.stato = Settings.Stato.Inizializzazione;


            int confermeDaInviare = Settings.Instance.listaconferme.Count;

            // One-based so the last file reports 100: with 3 files the reports are 33, 66 and 100
            // by integer division. An empty list never enters the loop, so no division by zero
            // happens.
            int counter = 1;

            foreach(ConfermaSlot cs in Settings.Instance.listaconferme)
            {
                string url = "";
                
                if (Settings.Instance.modalita.Equals("D"))
                {
                    // The file name is URL encoded, so characters such as '&' in it stay inside
                    // the filename value.
                    url = RegistryReader.GetInstance().GetTertiaryPath() + "?filename=" + Uri.EscapeDataString(cs.file) + "&esito=" + cs.esito + "&userid=" + Settings.Instance.utente_codicefiscale;
                }
                else if (Settings.Instance.modalita.Equals("E"))
                {
                    url = RegistryReader.GetInstance().GetSecondaryPath() + "?filename=" + Uri.EscapeDataString(cs.file) + "&esito=" + cs.esito + "&userid=" + Settings.Instance.utente_codicefiscale;
                }
                else
                {
                    // Any other mode stops the whole batch; the exception reaches ConfermaForm as
                    // the worker's error, and stato stays at Inizializzazione.
                    throw new Exception("Modalità DEBUG non supportata.");
                }

                var requestStatus = WebRequest.Create(url);
                requestStatus.Method = "GET";
                int tempo;
                // The timeout in seconds is parsed from the GetInstallDir value; if it is not an
                // integer, TryParse leaves 0 and the request gets a timeout of 0 ms.
                int.TryParse(RegistryReader.GetInstance().GetInstallDir(), out tempo);
                requestStatus.Timeout = 1000 * tempo;

                // When IsDebugEnabled is true, the request carries a Basic authorization header
                // built from the GetLicense and GetSignature values.
                if (RegistryReader.GetInstance().IsDebugEnabled())
                {
                    requestStatus.PreAuthenticate = true;
                    Functions.SetBasicAuthHeader(requestStatus, RegistryReader.GetInstance().GetLicense(), RegistryReader.GetInstance().GetSignature());
                }

                try
                {
                    var response = requestStatus.GetResponse();
                    // The body is read only to complete the exchange; its content is discarded.
                    Functions.ReadFully(response.GetResponseStream(), -1);
                    response.Close();
                    // counter also advances after a failure, so later files keep their place in
                    // the percentage even though a failed file gets no report.
                    int valore = counter * 100 / confermeDaInviare;
                    bgw.ReportProgress(valore, cs.file);
                    // Pauses 275 ms after each successful send before the next request.
                    Thread.Sleep(275);
                }
                catch (WebException we)
                {
                    String errorString = "Errore " + Settings.Instance.modalita + " : Conferma non riuscita per file:" + cs.file + Environment.NewLine + we.Message;
                    Settings.Instance.risultato = Settings.Risultato.ErroreGenerico;
                    logger.Debug(errorString);
                    String error = we.Message;
                    // When the server returned a response with the error, its body replaces the
                    // exception message in the dialog.
                    if (we.Response != null)
                    {
                        using (var responseStream = we.Response.GetResponseStream())
                        {
                            using (var reader = new StreamReader(responseStream))
                            {
                                error = reader.ReadToEnd();
                            }
                        }
                    }
                    MessageBox.Show(error, "FSE - Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                counter++;
            }
            Settings.Instance.stato = Settings.Stato.ConfermaImportTerminata;
        }
    }
}
