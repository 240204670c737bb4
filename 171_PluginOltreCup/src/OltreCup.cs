/*
 * Books the appointments in a queued prescription through a regional booking (CUP) SOAP service.
 * Manager reads the stored schedule for the prescription holder's fiscal code and branches on its
 * availability code: it shows either the offered slots or a callback question. It then builds an
 * SRM_S01 request, gets a SAML assertion, and sends the request with a client certificate. On an
 * "AA" answer it writes the returned PDF and the message into the queue row. Init must run before
 * any other instance method, because all of them read the stored IMillewin host. Static helpers
 * show a popup notification, and a private routine prints the stored reservation through a PDF
 * print engine.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using HL7Parser;
using SRM = HL7Parser.SrmMessageBuilder;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using MilleAuth;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Utility.SoapClient;
using MilleBridge.Queue;
using Elvetia.NORVATEC.Gate;
using PelvaFen;
using NotificationWindow;
using System.Windows.Forms;
using Elvetia.NORVATEC.Contract;
using Utility;
using System.Text;
using System.IO;
using ElveTia.Fo;

namespace Plugin_OltreCup
{
    public class OltreCup : INorvatecPrenotazioneCup
    {
        /// <summary>
        /// Set only by Init and dereferenced by Manager, _sendSRM_S01_Request, _printerReservation
        /// and GetSamlAssertionByCF, so calling any of these before Init fails.
        /// </summary>
        private Elvetia.Millewin.Contract.IMillewin _millewin;

        /// <summary>
        /// Percorso di default del servizio Caronte per successiva sovrascrittura do endpoint
        /// </summary>
        private string oltreCup_endpoint = "https://sar.regione.veneto.it/asserzioni/newAppointmentBooking";

        protected const string CRLF = "\r\n";
     
        /// <summary>
        /// Passed as the logging callback to SoapBaseClient and MilleAuthHelper; each entry goes
        /// both to the debug log under the "OltreCup" category and to the debug message manager.
        /// </summary>
        private static void _delegateLog(string logString, LogLevel logLevel, string loggerName, Exception ex)
        {
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.Log(logString, logLevel, "OltreCup", loggerName);
            DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(loggerName, logString, logLevel);
        }

        /// <summary>
        /// File-logging callback for the same helpers; relFileName is resolved inside the "VENETO"
        /// project folder, and bOverwriteMode is passed through unchanged.
        /// </summary>
        private static void _delegateLogFile(String logString, String relFileName, Boolean bOverwriteMode)
        {
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename("VENETO", relFileName), bOverwriteMode);
        }

        /// <summary>
        /// Must be called before Manager; it stores the host interface that supplies the patient,
        /// user, options and identifiers.
        /// </summary>
        public void Init(Elvetia.Millewin.Contract.IMillewin millewin)
        {
            _millewin = millewin;
        }


        /// <summary>
        /// Both out values are set at the top, so every early return leaves them defined;
        /// print_promemoria stays true on every path shown, and app_msg is filled only by
        /// ProcessSRM_S01_Response.
        /// </summary>
        public void Manager(Beans.QueueRow prescription_row, out bool print_promemoria, out string app_msg)
        {
            app_msg = string.Empty;
            print_promemoria = true;

            // restituisco il record di convocazione dalla tabella QueueTable
            string sch = SQR_S25_SCHEDULE.GetHL7_SEGMENT(prescription_row.TitolareCF, "SQR_S25.SCHEDULE", true);

            // No stored schedule for this fiscal code means nothing to book, so the method returns
            // silently.
            if (string.IsNullOrEmpty(sch))
                return;


            // Restituisco l'oggetto di tipo SQR_S25_SCHEDULE dalla stringa della tabella 
            SQR_S25_SCHEDULE schedule = SQR_S25_SCHEDULE.Deserialize(sch);

            // Only the codes "DS" and "CT" continue. "DS" shows the slot list and "CT" asks about
            // a callback; any other code shows the refusal text from the header and stops.
            bool noAppointmentsAvailable = schedule.Header.DisponibilitaCodice.Equals("DS");
            bool manualSchedule = schedule.Header.DisponibilitaCodice.Equals("CT");
            
            if (!noAppointmentsAvailable && !manualSchedule)
            {
                TopMostMessageBox.Show($"Il CUP ha negato la prenotazione delle prestazioni contenute nell'impegnativa per le seguenti ragioni:{Environment.NewLine}{schedule.Header.DisponibilitaDescrizione}", "CUP Veneto",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            // A PatientId of exactly 22 characters is converted with StringToHex before it is used
            // as the patient identifier; any other length is used as is.
            string oidUtente = prescription_row.PatientId.Length == 22 ? prescription_row.PatientId.StringToHex() : prescription_row.PatientId;
            string dataIntSelezionata = prescription_row.DataInt;

            using (var slotViewer = new CupSlotViewer())
            {
                // With "CT" there are no slots to choose, so the viewer shows only the header and
                // the callback question. Otherwise it gets the whole schedule, and the chosen
                // resources are later read back from slotViewer.Resources.
                if (manualSchedule)
                {
                    string message = "Il CUP non è in grado di fornire un elenco di disponibilità per le prestazioni selezionate.\r\n";
                    message += $"L'assistito desidera essere contattato dal CUP per eventuali future disponibilità?";
                    slotViewer.SetPhoneInfo(schedule.Header, message, dataIntSelezionata);
                }
                else
                {
                    slotViewer.setData(schedule);
                }

                if (slotViewer.ShowDialog() == DialogResult.OK)
                {
                    // In the callback case, OK with a negative answer means the patient declined,
                    // so nothing is sent.
                    if (manualSchedule && !slotViewer.callResponse)
                        return;

                    // restituisco l'endpoint del servizio di invio della prenotazione
                    using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate\DOGE"))
                    {
                        // A non-empty oltreCup_url value under the local-machine key replaces the
                        // endpoint. The field keeps that value for later calls on the same
                        // instance.
                        if (rk != null)
                        {
                            string url = (string)rk.GetValue("oltreCup_url");
                            if (!string.IsNullOrEmpty(url))
                                oltreCup_endpoint = url.ToString();
                        }
                    }

                    // The whole sequence runs again only when the outer catch decides the
                    // exception was an invalid second-factor authentication. Any other exception
                    // is rethrown to the caller.
                    bool reviewMFA;
                    do
                    {
                        reviewMFA = false;

                        try 
                        {
                            // The holder's fiscal code for the token request comes from the
                            // patient record, not from prescription_row.TitolareCF, which was used
                            // to find the schedule.
                            Beans.Paziente paziente = _millewin.GetPaziente(oidUtente);
                            string CFTitolare = paziente.CFTitolare;

                            string idPrivatoMedtrack = _millewin.GetIdPrivatoMedTrackPaziente("VENETO", oidUtente);

                            string srmRequest = String.Empty;
                            Byte[] binaryAttach = null;
                            
                            // The callback case sends every schedule resource through SerializeCR;
                            // the slot case sends only what the user picked through SerializeNP.
                            if (manualSchedule)
                                srmRequest = SRM.SerializeCR(schedule.Header, schedule.RESOURCES, dataIntSelezionata, (Beans.User)_millewin.User, paziente, idPrivatoMedtrack, "2.16.840.1.113883.2.9.2.50.4.5.0010");
                            else
                                srmRequest = SRM.SerializeNP(schedule.Header, slotViewer.Resources, dataIntSelezionata, (Beans.User)_millewin.User, paziente, idPrivatoMedtrack, "2.16.840.1.113883.2.9.2.50.4.5.0010");


                            SoapSecurityToken samlAssertion;
                            try
                            {
                                samlAssertion = GetSamlAssertionByCF(CFTitolare, oltreCup_endpoint, prescription_row);
                            }
                            catch (Exception ex) 
                            {

                                // A message containing "Operazione annullata." is not retried and
                                // goes straight to the outer catch. Any other failure is logged
                                // and retried once, and a second failure also reaches the outer
                                // catch.
                                if (ex.Message?.Contains("Operazione annullata.") == true)
                                    throw ex;
                                
                                _delegateLog("recupero SamlAssertion ERROR effettuo secondo tentativo in automatico: " + ex.Message, LogLevel.Exception, MethodBase.GetCurrentMethod().Name, ex);
                                samlAssertion = GetSamlAssertionByCF(CFTitolare, oltreCup_endpoint, prescription_row);
                            }
                            
                            var reservationResponse = _sendSRM_S01_Request(oltreCup_endpoint, samlAssertion, srmRequest, out binaryAttach);

                            // Errors in decoding the response are handled here with a message box,
                            // so they never reach the second-factor check below.
                            try
                            {
                                // Only status "AA" updates the queue row; for other statuses
                                // app_msg still carries whatever text the processor produced.
                                if (SRM.ProcessSRM_S01_Response(reservationResponse, manualSchedule, out app_msg) == "AA") //Accepted
                                {
                                    using (AdoQueueDao queue = new AdoQueueDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                                    {
                                        // The PDF returned as an attachment is base64-encoded
                                        // inside a printStream element typed "pdf", then saved as
                                        // the row's PrintBuffer together with the response message
                                        // as Note.
                                        string printBuffer = "<printStream><type>pdf</type><value>"
                                            + GenericUtils.base64Encode(binaryAttach)
                                            + "</value></printStream>";

                                        prescription_row.PrintBuffer = printBuffer;
                                        prescription_row.Note = app_msg;
                                        queue.Update(prescription_row);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                _delegateLog(ex.Message, LogLevel.Exception, MethodBase.GetCurrentMethod().Name, ex);
                                TopMostMessageBox.Show("Errore nella decodifica della risposta del servizio prenotazione.", "CUP Veneto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception ex) 
                        {
                            _delegateLog(ex.Message, LogLevel.Exception, MethodBase.GetCurrentMethod().Name, ex);

                            // VerifyNotValidAuth2F checks the exception text against the current
                            // user's region and fiscal code; a true result turns this failure into
                            // a retry after the user is told to reopen the slot window.
                            reviewMFA = new MwinAuth2F().VerifyNotValidAuth2F(ex.Message, "VENETO", "OltreCup", _millewin.User.CodiceRegione, _millewin.User.CodiceFiscale);
                            if (!reviewMFA)
                                throw;

                            TopMostMessageBox.Show($"Errore di autenticazione al servizio prenotazione.{Environment.NewLine}Riaccedere alla maschera degli slot per un nuovo tentativo.", 
                                "CUP Veneto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }


                    } while (reviewMFA);

                }
            }
        }

        /// <summary>
        /// Invio del messaggio SRM_S01 al servizio istruito da Caronte 
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <param name="binaryAttach"></param>
        /// <returns></returns>
        private string _sendSRM_S01_Request(string endpoint, SoapSecurityToken token, string request, out Byte[] binaryAttach)
        {
            // Builds the SOAP client, inserts the SAML assertion into the request and sends it
            // over SOAP 1.2 with the "DOGE" client certificate. The response text is returned and
            // the binary attachment goes into binaryAttach.
            string reservationResponse = string.Empty;

            SoapBaseClient soapClient = new SoapBaseClient(_delegateLog, _delegateLogFile);
            // Proxy settings are applied only when the "proxydisabled" option is exactly "no"; any
            // other value, including empty, leaves the client without a proxy.
            if (_millewin.GetOpzione(Beans.TipoOpzione.OpzioniCliniche, "OPZIONI\\proxydisabled") == "no")
            {
                soapClient.ProxyServer = _millewin.GetOpzione(Beans.TipoOpzione.OpzioniCliniche, @"OPZIONI\proxyserver");
                soapClient.ProxyUsername = _millewin.GetOpzione(Beans.TipoOpzione.OpzioniCliniche, @"OPZIONI\proxyusername");
                soapClient.ProxyPassword = _millewin.GetOpzione(Beans.TipoOpzione.OpzioniCliniche, @"OPZIONI\proxypassword");
            }

            request = soapClient.InsertAuthentication(request, token.Assertion);

            X509Certificate2 clientCertificate = DAO_BASE.SoapConfigurationManager.GetX509Certificate("DOGE", "", _delegateLog, false);

            // A non-empty forced exchange file from the debug manager replaces the network call.
            // The response is taken from that content and the attachment from a fixed
            // prenotazione.pdf under the application's temp log folder, which must exist or
            // ReadAllBytes throws.
            var forceReturnFile = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("OLTRECUP", "OLTRECUP", true, 2);
            if (String.IsNullOrEmpty(forceReturnFile))
            {
                reservationResponse = soapClient.SendSoapMessage(request, "", endpoint, SoapVersion.SOAP_1_2,
                    15000, token, null, clientCertificate, "OLTRECUP", out binaryAttach);

                // The response is handed to ThrowSoapFaultException before it is returned, so
                // Manager receives it only after that check.
                SoapBaseClient.ThrowSoapFaultException(reservationResponse, _delegateLog);
            }
            else
            {
                reservationResponse = forceReturnFile;
                string fileName = $"{AppDomain.CurrentDomain.BaseDirectory }temp\\Log\\VENETO_response\\oltrecup\\prenotazione.pdf";
                binaryAttach = System.IO.File.ReadAllBytes(fileName);
            }

            return reservationResponse;
        }


        /// <summary>
        /// Stampa di ripiego su WinSpool in caso di fallimento su stampa standard
        /// </summary>
        /// <param name="row"></param>
        /// <param name="binayPdfAttach"></param>
        private void _printerReservation(Beans.QueueRow row, Byte[] binayPdfAttach)
        {
            // Prints row.PrintBuffer on the user's reminder printer with that printer's
            // orientation, paper size, paper source and page scaling.
            try
            {
                // Printer settings belong to the current user unless
                // GlobalsNorvatec.UserIdPrinterSettings is non-empty, in which case that user's
                // settings are used.
                var userIdPrinterSettings = _millewin.User.IdMw;
                if (!string.IsNullOrEmpty(GlobalsNorvatec.UserIdPrinterSettings))
                    userIdPrinterSettings = new Beans.IdMwUser(GlobalsNorvatec.UserIdPrinterSettings);

                var redPrinterName = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(userIdPrinterSettings).Red.Default.Name;
                var whitePrintername = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(userIdPrinterSettings).White.Default.Name;
                var promPrinterPageScaling = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(userIdPrinterSettings).PageScaling;

                var logic = new PrintersLogic(row, GlobalsNorvatec.PrinterSettings, redPrinterName, whitePrintername,
                    false, _millewin, userIdPrinterSettings, "");

                Printer prom = logic.GetPromPrinter(row);

                using (PdfPrintEngine win_print = new PdfPrintEngine())
                {
                    // "Orizzontale" maps to landscape and "Verticale" to portrait; any other value
                    // keeps the engine default.
                    var orientation = PageOrientation.Default;
                    if (prom.Default.Orientamento == "Orizzontale")
                        orientation = PageOrientation.Landscape;
                    if (prom.Default.Orientamento == "Verticale")
                        orientation = PageOrientation.Portrait;

                    // Only "A5" and "A4" are recognised; any other paper name is printed as
                    // Custom.
                    var papersize = PelvaFen.PaperSize.Custom;
                    if (prom.Default.PaperSize == "A5")
                        papersize = PelvaFen.PaperSize.A5;
                    if (prom.Default.PaperSize == "A4")
                        papersize = PelvaFen.PaperSize.A4;

                    // -1 means no paper source was configured; otherwise the tray RawKind is
                    // looked up from the printer and source names.
                    var rawKind = -1;
                    if (!string.IsNullOrEmpty(prom.Default.SourceName))
                        rawKind = MwPrint.GetPaperSourceFromName(prom.Default.Name, prom.Default.SourceName).RawKind;

                    var xmlCopy = GenericUtils.GetPrintStream(row.PrintBuffer);

                    string base64FileContent = xmlCopy.Value;

                    // A "fop" stream holds base64 XML rather than a PDF. It is decoded as UTF-8
                    // and rendered through xslt\XML_COPY.xsl, a path relative to the working
                    // directory, and the result is the base64 PDF that gets printed.
                    if (xmlCopy.Key.ToLower() == "fop")
                    {
                        FOEngine foEngine = new FOEngine();
                        byte[] pdfBuffer = GenericUtils.base64Decode(xmlCopy.Value);
                        string fileContent = File.ReadAllText("xslt\\XML_COPY.xsl", Encoding.UTF8);
                        base64FileContent = foEngine.RenderBase64(fileContent, Encoding.UTF8.GetString(pdfBuffer));
                    }

                    var base64binary = Convert.FromBase64String(base64FileContent);

                    // For example, Id 12 and Nre "ABC" give the job name "12_ABC.pdf".
                    var jobDescription = row.Id + "_" + row.Nre + ".pdf";

                    win_print.Print(prom.Default.Name, jobDescription, base64binary, String.Empty,
                        papersize, orientation,
                        rawKind, 1, 1, promPrinterPageScaling, false);
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Gestione della recupero del token di autenticazione
        /// </summary>
        /// <param name="cfTitolare"></param>
        /// <param name="urlToSpendToken"></param>
        /// <param name="prescriptionRow"></param>
        /// <returns></returns>
        private SoapSecurityToken GetSamlAssertionByCF(string cfTitolare, string urlToSpendToken, Beans.QueueRow prescriptionRow)
        {
            // The zone identifier is always passed as an empty string. The helper receives the
            // target URL the token will be spent on, plus both logging callbacks.
            try
            {
                string identificativoZona = string.Empty;

                var entryTokenStripped = MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("OltreCup", urlToSpendToken, cfTitolare, identificativoZona, _millewin, _delegateLog, _delegateLogFile, null);

                return entryTokenStripped;
            }
            catch (Exception ex)
            {
                // The failure is logged and the same exception is thrown again, so its message
                // still carries the text that Manager tests for the cancel and second-factor
                // cases.
                _delegateLog($"Failed to request a valid token {ex.Message}", LogLevel.Exception, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
        }


        /// <summary>
        /// Starts from the popupNotifierGet defaults and then overrides the title with a 12-point
        /// bold font, a fixed blue and fixed text. It shows the message with a close button, a grip
        /// and scrolling, using a 2000 delay and a 500 animation duration.
        /// </summary>
        public static void NotifyPrescriptionMessase(string Message)
        {
            PopupNotifier popup = popupNotifierGet();
            popup.TitleFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            popup.TitleColor = System.Drawing.ColorTranslator.FromHtml("#309AFF");
            popup.TitleText = "Gestione Studio";

            popup.ContentText = Message;

            popup.ShowCloseButton = true;
            popup.ShowOptionsButton = false;
            popup.ShowGrip = true;
            popup.Delay = 2000;
            popup.AnimationInterval = 10;
            popup.AnimationDuration = 500;
            popup.TitlePadding = new System.Windows.Forms.Padding(0);
            popup.ContentPadding = new System.Windows.Forms.Padding(0);
            popup.ImagePadding = new System.Windows.Forms.Padding(7);
            popup.Scroll = true;
            popup.Popup();
        }

        /// <summary>
        /// Creazione dell'oggetto della notificazione
        /// </summary>
        /// <returns></returns>
        private static PopupNotifier popupNotifierGet()
        {
            // Base popup of 400 by 150 with Segoe UI fonts and no content, image or options menu;
            // callers fill in the text.
            return new PopupNotifier()
            {
                ContentFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                ContentText = null,
                Image = null,
                OptionsMenu = null,
                Size = new System.Drawing.Size(400, 150),
                TitleFont = new System.Drawing.Font("Segoe UI", 9F),
                TitleText = null,
            };
        }

        #region "Proto 46" - Non Usati

        /// <summary>
        /// Always reports success without contacting the service.
        /// </summary>
        public bool Cancellation(Beans.QueueRow prescription_row)
        {
            return true;
        }

        /// <summary>
        /// This overload, which takes several selected prescriptions, always throws
        /// NotSupportedException; only the single-row Manager performs a booking.
        /// </summary>
        public void Manager(Beans.QueueRow prescription_row, List<Beans.QueueRow> prescrizioniSelezionate, out bool print_promemoria, out string app_msg)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
