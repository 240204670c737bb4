/*
 * Takes queued entries for the VENETO project and sends each one to a regional service, picking
 * the route from the entry's record type: "F" rows go out as an ACN flow bundle, "I" rows as an
 * indicators bundle, and any other row with data as a dematerialized prescription. SendDocument is
 * the entry point. The three send methods either return normally or throw, and SendDocument turns
 * that outcome into the row's status code and messages through UpdateRow. Each send path wraps its
 * remote call in a loop that repeats only while MwinAuth2F.VerifyNotValidAuth2F returns true for
 * the failure message. The lock-service methods read and persist a user-scoped flag in the plugin
 * settings.
 */
using System;
using Elvetia.Selrivo.Parsers;
using System.Security.Cryptography.X509Certificates;
using Elvetia.Selrivo;
using Hl7.Fhir.Model;
using Hl7.Fhir.Validation;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using System.Xml;
using System.Collections.Generic;
using Beans.Commons;
using Elvetia.Queue.Consumer;

using DAO.Millewin;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.FhirManager;
using System.Linq;
using System.Text;
using Utility;
using log4net;
using IntestatarioTypes = DAO.Millewin.DaoTools.IntestatarioTypes;
using Elvetia.Millewin.Contract;
using GarroRex;
using MilleAuth;


namespace Elvetia.Queueconsumer.Plugins.Plugin_VENETO
{
    public class Plugin : PluginBASE
    {
        private const string PROJECT_ID = "VENETO";

        public Plugin()
        {
            // Fills the base-class fields. The region code is fixed here, while the send methods
            // use User.CodiceRegione or Globals.Millewin.User.CodiceRegione for URL lookups and
            // authentication calls.
            projectId = PROJECT_ID;
            regionCode = "050";
            isLoginRequested = false;
        }

        protected override string GetProjectId()
        {
            return PROJECT_ID;
        }
        protected override string GetNomeServerForLog()
        {
            return PROJECT_ID;
        }
        protected override bool PrepareSend(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            // There is no preparation step, so every row reaches SendDocument.
            return true;
        }

        #region "PRIVATI"
        static ILog Logger = LogManager.GetLogger(typeof(Plugin));

        /// <summary>
        /// Never lets an exception escape: each outcome ends in exactly one UpdateRow call, either
        /// status "S" after the send or a mapped error status in the catch.
        /// </summary>
        protected override async void SendDocument(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            try
            {
                var xmlExternalPrescription = row.Data;
                // Only the "F" route replaces this value; the "I" and prescription routes record
                // "OK" whenever they return without throwing.
                string response = "OK";
                // Record type is checked before Data, so "F" and "I" rows take their own route
                // even when Data is empty, because those methods then rebuild the bundle from the
                // database.
                if (row.RecordType == "F")
                {
                    Logger.Debug("Invio flusso ACN");
                    response = SendFlussiACN(row, parametri["dataRiferimento"].Value);
                }
                else if (row.RecordType == "I")
                {
                    Logger.Debug("Invio patti aziendali");
                    SendPattiAziendali(row, parametri["dataRiferimento"].Value);
                }
                else if (!string.IsNullOrEmpty(xmlExternalPrescription))
                {
                    string xmlInternalResponse;
                    string notifyMessage;
                    string internalMessage;
                    Logger.Debug("Prescrizione post DEMAT");
                    SendDematPrescription(xmlExternalPrescription, parametri, out xmlInternalResponse, out notifyMessage, out internalMessage);
                }
                else
                {
                    // Such a row is not treated as an error: execution continues and the row is
                    // still marked "S" with "OK".
                    Logger.Debug("Errore: row.Data is empty");
                }
                row.DateSend = DateTime.Now;
                UpdateRow(row, "S", response);

            }
            catch (Exception ex)
            {
                var statusCo = string.Empty;
                var notificationMessage = string.Empty;
                // The checks run in order against substrings of the message. The prefixes
                // "REJECTED ERROR:", "SERVER ERROR:" and "TIMEOUT ERROR:" are the ones thrown by
                // SendDematPrescription, and "Operazione annullata." is thrown when the OTP step
                // fails. A rejection becomes a warning ("W"), while server and timeout failures
                // become errors ("E").
                if (ex.Message.Contains("Operazione annullata."))
                {
                    statusCo = "E";
                    notificationMessage = "Operazione annullata.";
                }
                else if (ex.Message.Contains("REJECTED ERROR:"))
                {
                    statusCo = "W";
                    notificationMessage = ex.Message;
                }
                else if (ex.Message.Contains("SERVER ERROR:"))
                {
                    statusCo = "E";
                    notificationMessage = "SERVER ERROR:" + VenetoMessage.MSG_SERV_NON_RAGG;
                }
                else if (ex.Message.Contains("TIMEOUT ERROR:"))
                {
                    statusCo = "E";
                    notificationMessage = "TIMEOUT ERROR:" + VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                }
                else
                {
                    // Any unrecognized failure, including a rethrown 2FA or credential error,
                    // becomes a warning with a message chosen by record type.
                    statusCo = "W";
                    if (row.RecordType == "I")
                    {
                        notificationMessage = "Errore invio Indicatori (Verificare dalla maschera per maggiori informazioni)";

                    }
                    else if (row.RecordType == "F")
                    {

                        notificationMessage = "Errore invio Flusso ACN (Verificare dalla maschera per maggiori informazioni)";
                    }
                    else
                    {
                        notificationMessage = "GENERIC ERROR: " + ex.Message;

                    }
                }

                // The raw exception text is stored as the row response, and the mapped text is
                // passed as a hidden notification.
                UpdateRow(row, statusCo, ex.Message, NotifyType.HIDDEN, notificationMessage);
            }
        }

        private string SendFlussiACN(QueueEntry row, string datariferimento)
        {
            var response = "OK";
            // Keeps everything after the first three characters and forces the day to the first of
            // the month, e.g. "15/" followed by month and year becomes "01/" with the same month
            // and year. A string shorter than three characters throws ArgumentOutOfRangeException.
            datariferimento = "01/" + datariferimento.Substring(3);

            // The endpoint comes from a per-region property, and the hard-coded address below is
            // used only when that property is missing or empty.
            string urlInvioFlussi = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_url_invia_flussi_ACN", User.CodiceRegione);

            if (string.IsNullOrEmpty(urlInvioFlussi))
            {
                urlInvioFlussi = "https://api-acn.azero.veneto.it/acn";
            }
            Bundle bundle = null;
            var dataAccess = new MillewinFlussiDataAccess(User.IdMw);
            var otp = "";
            bool has2Fauth = false;
            // Runs once normally and runs again only when the catch decides the failure came from
            // two-factor authentication.
            do
            {
                // Reset first, so a successful pass ends the loop.
                has2Fauth = false;
                try
                {
                    // The SAML assertion is requested anew on every pass, and the OTP argument is
                    // the empty string each time.
                    var samlAssertion = MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("FlussiAcn", urlInvioFlussi, Globals.Millewin.User.CodiceFiscale, otp, Globals.Millewin, _delegateLog, _delegateLogFile);
                    // The assertion XML is sent as Base64 of its UTF-8 bytes, without line breaks.
                    var encodedAssertion = System.Convert.ToBase64String(
                    new UTF8Encoding().GetBytes(samlAssertion.Assertion),
                    Base64FormattingOptions.None);

                    var flussi = new Flussi(User.IdMw, urlInvioFlussi, new Settings(), dataAccess, encodedAssertion, Logger);
                    // A stored bundle in the row is reused as is; without one, the bundle is
                    // rebuilt for the patient whose id is taken from CertificateName, at the
                    // month-start date computed above.
                    if (!string.IsNullOrEmpty(row.Data))
                    {
                        var fhirParser = new FhirXmlParser();
                        bundle = fhirParser.Parse<Bundle>(row.Data);
                    }
                    else
                    {
                        // Convert.ToDateTime parses with the current culture, so the day-first
                        // format above depends on it. Only the first bundle of the returned list
                        // is sent.
                        flussi.LoadData(IdMwPatient.GetIdMw(row.CertificateName), Convert.ToDateTime(datariferimento));
                        bundle = flussi.GetBundleList(true, true)[0];
                    }
                    // Takes the bundle's first CarePlan entry and reads its first bool annotation
                    // on each activity, treating a missing annotation as false.
                    var skipInvio = bundle.Entry.Find((EntryComponent en) => en.Resource.GetType() == typeof(CarePlan)).Resource as CarePlan;
                    // Sending happens only when at least one activity carries a true annotation.
                    if (skipInvio.Activity.Find(act => (act.Annotations<bool>().DefaultIfEmpty(false).FirstOrDefault()) == true) != null)
                    {

                        flussi.fhirService.SendBundleAndStoreId(bundle, IdMwPatient.GetIdMw(row.CertificateName), row.UserIdMw, datariferimento, dataAccess);
                    }
                    else
                    {
                        response = "Nessun dato da inviare.";
                        // With nothing to send, the row is still marked "S", but its response says
                        // no data and its subtype becomes "D".
                        row.Subtype = "D";
                    }
                }
                catch (Exception ex)
                {
                    // A true result repeats the loop with a fresh assertion; otherwise the
                    // original exception goes up to SendDocument.
                    has2Fauth = new MwinAuth2F().VerifyNotValidAuth2F(ex.Message, PROJECT_ID, "FlussiAcn", Globals.Millewin.User.CodiceRegione, Globals.Millewin.User.CodiceFiscale);
                    if (!has2Fauth)
                    {
                        throw ex;
                    }
                }
            } while (has2Fauth);

            return response;
        }
        /// <summary>
        /// Mirrors SendFlussiACN for indicators, with three differences: the reference date is used
        /// unchanged, the first argument to GetBundleList is false, and the bundle is always sent
        /// with no CarePlan check and no stored id.
        /// </summary>
        private void SendPattiAziendali(QueueEntry row, string datariferimento)
        {
            string urlInvioIndicatoriPattiAziendali = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_url_invia_indicatori", User.CodiceRegione);
            if (string.IsNullOrEmpty(urlInvioIndicatoriPattiAziendali))
            {
                urlInvioIndicatoriPattiAziendali = "https://api-acn.azero.veneto.it/indicatori";
            }
            Bundle bundle = null;
            var dataAccess = new MillewinPattiAziendaliDataAccess(User.IdMw);
            var otp = "";
            bool has2Fauth = false;
            do
            {
                has2Fauth = false;
                try
                {
                    var samlAssertion = MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("PattiAziendali", urlInvioIndicatoriPattiAziendali, Globals.Millewin.User.CodiceFiscale, otp, Globals.Millewin, _delegateLog, _delegateLogFile);
                    var encodedAssertion = System.Convert.ToBase64String(
                    new UTF8Encoding().GetBytes(samlAssertion.Assertion),
                Base64FormattingOptions.None);

                    var flussi = new Flussi(User.IdMw, urlInvioIndicatoriPattiAziendali, new Settings(), dataAccess, encodedAssertion, Logger);
                    if (!string.IsNullOrEmpty(row.Data))
                    {
                        var fhirParser = new FhirXmlParser();
                        bundle = fhirParser.Parse<Bundle>(row.Data);
                    }
                    else
                    {
                        flussi.LoadData(IdMwPatient.GetIdMw(row.CertificateName), Convert.ToDateTime(datariferimento));

                        // Only the first bundle returned is sent.
                        bundle = flussi.GetBundleList(false, true)[0];
                    }

                    flussi.fhirService.SendBundle(bundle);
                }
                catch (Exception ex)
                {
                    has2Fauth = new MwinAuth2F().VerifyNotValidAuth2F(ex.Message, PROJECT_ID, "PattiAziendali", Globals.Millewin.User.CodiceRegione, Globals.Millewin.User.CodiceFiscale);
                    if (!has2Fauth)
                    {
                        throw ex;
                    }
                }
            } while (has2Fauth);
        }
        /// <summary>
        /// Resolves the holder and credentials, obtains an OTP, calls the prescription service, and
        /// then converts the server status into an exception whose prefix SendDocument recognizes.
        /// The out values come from the service call and are empty if it is never reached.
        /// </summary>
        private void SendDematPrescription(string xmlExternalPrescription, Dictionary<string, QueueParameter> parametri, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            User cfTitolare = null;
            try
            {
                // A failed lookup is only logged here. cfTitolare then stays null, and reading its
                // CodiceFiscale below throws inside the try, which logs and rethrows.
                string IdTitolareAssistitoMw = parametri.GetParameter("IdTitolareAssistitoMw");
                cfTitolare = Globals.Millewin.GetProfessionista(new IdMwUser(IdTitolareAssistitoMw));
                Logger.Debug("cfTitolare: " + cfTitolare.CodiceFiscale);
            }
            catch (Exception KO1)
            {
                Logger.Error("1-Nodo: " + KO1.Message);
            }



            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            bool innerError = false;
            ServerResponseStatusType serverStatus = ServerResponseStatusType.SRV_STATUS_NONE;
            string dema_cf;
            try
            {
                // Sets the inherited log fields before any remote call, so later log entries carry
                // this doctor and region.
                codiceFiscaleMedicoForLog = cfTitolare.CodiceFiscale;
                codiceRegioneMedicoForLog = "050";
                var tipoassistenza = DaoTools.IntestatarioTypes.DEMAT;
                dema_cf = PROJECT_ID;
                User intestatarioCorrente = null;
                Credenziali credenziali = null;

                try
                {
                    // The holder is resolved for the DEMAT assistance type, and credentials are
                    // requested only when a holder was found.
                    intestatarioCorrente = DaoTools.GetIntestatarioCorrente(tipoassistenza, (User)Globals.Millewin.User, cfTitolare, dema_cf, Globals.Millewin, false, "");
                    if (intestatarioCorrente != null)
                    {
                        credenziali = DaoTools.GetCredenzialsWithProxyByMillewin(dema_cf, intestatarioCorrente.CodiceFiscale, false, Globals.Millewin);
                    }
                }
                catch (Exception exGetCredenziali)
                {
                    Logger.Error($"GetCredenziali: {exGetCredenziali.Message}");

                    throw exGetCredenziali;
                }

                // When no holder or no credentials are found, the method logs and throws, so
                // SendDocument records the row as failed.
                if (intestatarioCorrente != null && credenziali != null)
                {

                    var has2Fauth = false;
                    do
                    {
                        has2Fauth = false;
                        // The OTP is requested again on every pass, including the retries caused
                        // by authentication failures.
                        bool otp_ok = MilleAuthHelper.GetOtp_VENETO("DPCM", CredenzialiExtensionMethods.GetCredenzialiDemat(credenziali, PROJECT_ID, Globals.Millewin.User.CodiceFiscale), Globals.Millewin.User.CodiceFiscale, Globals.Millewin.User.CodiceRegione, Globals.Millewin.User.CodiceAsl, out string _otp);
                        if (!otp_ok)
                        {
                            // This throw sits outside the inner try, so it is not retried. It
                            // reaches the outer catch and then SendDocument, which records status
                            // "E".
                            throw (new Exception("Operazione annullata."));
                        }

                        try
                        {
                            // Returns the server status and fills innerError and the three out
                            // messages; the switch below relies on notifyMessage and
                            // internalMessage.
                            serverStatus = GarroRex.GarroRex.CallPrescriptionService(xmlExternalPrescription, VenetoPrescriptionType.DEMATERIALIZZATA, null, credenziali, intestatarioCorrente.CodiceFiscale, Globals.Millewin.User.CodiceFiscale, cfTitolare.CodiceFiscale, Globals.Millewin.User.CodiceRegione, Globals.Millewin.GetOpzionePerAssociante(intestatarioCorrente.CodiceFiscale, "codice_asl_pre_accorpamento"), null, out innerError, out xmlInternalResponse, out notifyMessage, out internalMessage, _delegateLog, _delegateLogFile, null);
                        }
                        catch (Exception exCallSrv)
                        {
                            // Only a failure that this check recognizes as an authentication
                            // problem repeats the OTP and the call; any other failure is rethrown.
                            has2Fauth = new MwinAuth2F().VerifyNotValidAuth2F(exCallSrv.Message, PROJECT_ID, "DPCM", Globals.Millewin.User.CodiceRegione, Globals.Millewin.User.CodiceFiscale);
                            if (!has2Fauth)
                            {
                                throw exCallSrv;
                            }
                        }
                    } while (has2Fauth);

                }
                else
                {
                    string error_msg = "intestatario credenziali per recupero SamlAssertion() non definito";
                    Logger.Error(error_msg);
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(error_msg, LogLevel.ERR, "SendDematPrescription");
                    throw (new Exception(error_msg));
                }

            }
            catch (Exception ex)
            {
                Logger.Error("2-callPrescrServ" + ex.Message);
                Logger.Error("Xml External Prescription (prima dell'assegnazione ''dispreg = " + VenetoPrescriptionType.DEMATERIALIZZATA.ToString("D") + "''):\r\n" + xmlExternalPrescription);

                throw ex;
            }

            try
            {
                // OK and WARNING return normally. REJECT, SERVER_ERROR and TIMEOUT throw with the
                // prefixes SendDocument matches. Any other status, such as SRV_STATUS_NONE, also
                // leaves without an exception, so the row is marked sent.
                switch (serverStatus)
                {
                    case ServerResponseStatusType.SRV_STATUS_OK:
                    case ServerResponseStatusType.SRV_STATUS_WARNING:
                        break;
                    case ServerResponseStatusType.SRV_STATUS_REJECT:
                        // The rejection text carries the server's notify message, which
                        // SendDocument passes on unchanged as the notification.
                        throw (new Exception("REJECTED ERROR: " + notifyMessage));

                    case ServerResponseStatusType.SRV_STATUS_SERVER_ERROR:
                        throw (new Exception("SERVER ERROR: " + internalMessage));

                    case ServerResponseStatusType.SRV_STATUS_TIMEOUT:
                        throw (new Exception("TIMEOUT ERROR: " + VenetoMessage.MSG_SERV_NON_RAGG));
                }
            }
            catch (Exception ex)
            {
                Logger.Error("3-GestioneEccezione" + ex.Message);
                throw ex;
            }

        }

        /// <summary>
        /// Both out messages are always returned empty. LoadXml throws XmlException on malformed
        /// input before any change is made.
        /// </summary>
        protected override string ModifyExternalPrescription(string xmlExternalPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string tipologia_prescrizione = parametri.GetParameter("Servizio");
            string flagPersonalize = parametri.GetParameter("Progetto");

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlExternalPrescription);
            // The "Progetto" and "Servizio" parameters steer the regional rewrite, and the whole
            // rewritten document is returned as a string.
            xmlExternalPrescription = DaoTools.RegionalizzaCdaVeneto(xmlDoc, flagPersonalize, tipologia_prescrizione).InnerXml;

            return xmlExternalPrescription;
        }
        #endregion


        /// <summary>
        /// Changes only the in-memory setting; Save_LockService must be called for the value to
        /// persist.
        /// </summary>
        public override void Set_LockService(bool lockService)
        {
            Properties.Settings.Default.LockService = lockService;
        }
        public override bool Get_LockService()
        {
            return Properties.Settings.Default.LockService;
        }
        /// <summary>
        /// Persists every user-scoped setting of this plugin, not only LockService.
        /// </summary>
        public override void Save_LockService()
        {
            Properties.Settings.Default.Save();
        }

    }

}
