/*
 * Adapts a regional electronic-prescription gateway to the base demat workflow. It turns internal
 * prescription and cancellation XML into the outbound format, uses find_nonSsn to choose between
 * the SSN and non-SSN paths, and passes sending, cancelling and viewing to GarroRex service calls.
 * On the non-SSN path the patient tax code is RSA-encrypted before it leaves, using a certificate
 * from the certificate manager or an embedded one when none is found. Setting prescriptionType
 * just before each send also writes disposizioniRegionali. InitLog must run first, through Init or
 * DematVisualization, because the static loggers used by the file-log callback are assigned only
 * there.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Resources;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using Elvetia.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using GarroRex;
using Beans;
using Beans.Commons;
using Utility;

namespace Elvetia.NORVATEC.Gate {
    public partial class DEMAT_DOGE : DEMAT_BASE {
        /// <summary>
        /// XPath of the reminder document's root node, returned by ReminderRootElement;
        /// ReminderPrescriptionElement gives the child path "/ElencoDettagliPrescrizioni" under it.
        /// </summary>
        private static readonly string REMINDER_ROOT_ELEMENT = "//InvioPrescrittoRichiesta";

        /// <summary>
        /// Backing field for prescriptionType; write through the property so that
        /// disposizioniRegionali stays in step with the type.
        /// </summary>
        [Obsolete("E' necessario usare la proprietà ''prescriptionType'', non la variabile ''_prescription_type''", false)]
        private VenetoPrescriptionType _prescription_type = VenetoPrescriptionType.IPP;
        /// <summary>
        /// The next two fields stay null until a send, cancel or visualization call fills them, and
        /// _delegateLogFile skips structured logging while either one is empty.
        /// </summary>
        private string codiceFiscaleMedicoForLog = null;
        private string codiceRegioneMedicoForLog = null;

        /// <summary>
        /// These static loggers are shared by all instances and are assigned only in InitLog, so
        /// that method must run before any file-log callback reaches the routing below.
        /// </summary>
        static log4net.ILog loggerSend = null;
        static log4net.ILog loggerCancel = null;
        static log4net.ILog loggerSAML = null;

        #region LOG

        /// <summary>
        /// Callback handed to GarroRex; it forwards to the base log delegate under the given logger
        /// name.
        /// </summary>
        private void _delegateLog(string logString, LogLevel logLevel, string loggerName, Exception ex = null) {
            DelegateLogFunction(logString, logLevel, loggerName, null);
        }

        /// <summary>
        /// File-log callback handed to GarroRex. It always writes through the base delegate, and it
        /// builds a structured LoggerObject only when the text and both doctor log fields are set.
        /// </summary>
        private void _delegateLogFile(string logString, string relFileName, bool bOverwriteMode) {

            DelegateLogFileFunction(logString, relFileName, bOverwriteMode);

            if (!String.IsNullOrEmpty(logString) && !String.IsNullOrEmpty(codiceFiscaleMedicoForLog) && !String.IsNullOrEmpty(codiceRegioneMedicoForLog)) {
                LoggerObject loggerObj = new LoggerObject(logString, codiceFiscaleMedicoForLog, codiceRegioneMedicoForLog);
                // With GetNomeServer returning "DOGE", the middleware name is "DEMAT_DOGE" and the
                // service name is "DOGE." followed by the part LogCommon derives from the file
                // name.
                var midleWareName = "DEMAT_" + GetNomeServer();
                var service = GetNomeServer() + "." + LogCommon.GetServiceFromFilename(relFileName);

                ManagerProxy.getInstance().DebugLogManager.Log(loggerObj, LogLevel.Debug, midleWareName, service);

                // The substring checks run in this order, so the first match in the relative file
                // name picks the logger. Invia and visualizza files both go to the send logger,
                // and unmatched names get only the debug log above.
                if (relFileName.Contains("DEMAT_INVIA".ToString())) {
                    loggerSend.Info(loggerObj);
                }
                else if (relFileName.Contains("DEMAT_CANCELLA".ToString())) {
                    loggerCancel.Info(loggerObj);
                }
                else if (relFileName.Contains("DEMAT_VISALIZZA_PRESCRITTO".ToString())) {

                    loggerSend.Info(loggerObj);
                }
                else if (relFileName.Contains("SAML_ASSERTION".ToString())) {

                    loggerSAML.Info(loggerObj);
                }
                else {
                    Tools.Nop();
                }
            }
        }

        #endregion LOG

        /// <summary>
        /// Holds the regional prescription type. Every send sets it, and the forced path maps it
        /// from a regional parameter.
        /// </summary>
        public VenetoPrescriptionType prescriptionType {
            get {
                return _prescription_type;
            }
            set {
                _prescription_type = value;
                // Format "D" yields the enum's numeric value. When that value has more than one
                // digit, an underscore goes after the first, so an underlying value of 12 gives
                // "1_2" and 5 stays "5".
                string prescriptionCode = value.ToString("D");
                disposizioniRegionali = prescriptionCode.Length > 1 ? prescriptionCode.Insert(1, "_") : prescriptionCode;
            }
        }

        /// <summary>
        /// Sets up the loggers before base initialisation, so logging is ready for anything
        /// base.Init triggers.
        /// </summary>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters) {
            try {
                InitLog();
                base.Init(projectId, sessionParameters);

                // *** 18/05/2021 - forzatura congiunta coda MPS con coda a livello di programma
                asyncNorvatecQueueManagment = true;
            }
            catch (Exception ex) {
                // Logs the failure under this method's name, then rethrows so the caller still
                // sees the init error.
                _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Loads the log4net configuration from logCfg/DEMAT_service.log.xml under the application
        /// base directory and registers it under the "DEMAT_service" repository.
        /// </summary>
        private void InitLog()
        {
            const string loggerName = "DEMAT_service";
            var logXumlPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), $"{loggerName}.log.xml");

            LoggerManager.AddToLogger(loggerName, new FileInfo(logXumlPath));

            // Logger names take the server name as a prefix, giving "DOGE.SendLogger",
            // "DOGE.CancelLogger" and "DOGE.SAMLLogger".
            loggerSend = log4net.LogManager.GetLogger(loggerName, GetNomeServer() + ".SendLogger");
            loggerCancel = log4net.LogManager.GetLogger(loggerName, GetNomeServer() + ".CancelLogger");
            loggerSAML = log4net.LogManager.GetLogger(loggerName, GetNomeServer() + ".SAMLLogger");
        }


        /// <summary>
        /// Delegates to the base lookup and only adds a debug log of the returned number; any
        /// messages come from the base unchanged.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage) {
            string retValue = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            retValue = base.GetIupForDematPrescription(out notifyMessage, out internalMessage);

            _delegateLog("NRE found " + retValue, LogLevel.Debug, MethodBase.GetCurrentMethod().Name);

            return retValue;
        }

        /// <summary>
        /// Controlla se la prescrizione passata Ã¨ dematerializzabile, cioÃ¨ se puÃ² essere IP, e inoltre 
        /// controlla se Ã¨ concessa o meno, se Ã¨ fuori budget, se il tipo ricetta Ã¨ supportato.
        /// </summary>
        /// <param name="xmlMwPrescription">xml prescrizione</param>
        /// <returns>se la prescrizione va dematerializzata o meno</returns>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription) {
            bool retValue = true;

            return retValue;
        }

        //04.16 - DOGE non abilitazione utenti
        protected override bool IsLoginRequested() {
            //Non richiedere login per questo modulo!
            return false;
        }

        //04.16 - richieste nuova gestione driver multi-asl DOGE:
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend() {
            // Returning false means a rejected demat prescription is not treated as printable
            // without being sent.
            return false;
        }

        /// <summary>
        /// Public pass-through that lets the protected conversion be called directly from outside
        /// the class.
        /// </summary>
        public string TESTGetExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage) {
            return GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);
        }
        /// <summary>
        /// Restituisce l'XML trasformato dal dominio MilleWIN al dominio esterno
        /// </summary>
        /// <param name="xmlMwPrescription">XML della ricetta nel formato MilleWIN</param>
        /// <param name="notifyMessage">Messaggio per l'utente. Avvisa l'utente in caso di problemi non bloccanti</param>
        /// <param name="internalMessage">Messaggio per l'utente. Avvisa l'utente in caso di problemi bloccanti</param>
        /// <returns>LA ricetta nel formato del dominio esterno</returns>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage) {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // The non-SSN branch first resolves a certificate to encrypt the patient tax code,
            // logging which certificate was used. It falls back to the embedded fse certificate
            // when the certificate manager returns null.
            if (find_nonSsn()) {
                X509Certificate2 certificateVenetoCFDemat = ManagerProxy.getInstance().CertManager.getResourceForAsl(@"SOGEI\Veneto_CF_Demat_No_SSN.cer", null, null);//15/07/2021
                if (certificateVenetoCFDemat != null) {
                    LogInfo("Utilizzato certificato \"" + certificateVenetoCFDemat.GetNameInfo(X509NameType.SimpleName, true) + "\" per criptare il codice fiscale assistito", null, "");
                } else {
                    certificateVenetoCFDemat = new X509Certificate2(Eu.Teltaza.MilleCommons.Resources.Properties.Resources.fse);
                    LogInfo("Utilizzato certificato embedded \"" + certificateVenetoCFDemat.GetNameInfo(X509NameType.SimpleName, true) + "\" per criptare il codice fiscale assistito", null, "");
                }
                return GetXmlExternalPrescriptionNoSSN(xmlMwPrescription, certificateVenetoCFDemat);
            }

            // The SSN path uses the same fallback to the embedded certificate, with a different
            // certificate file name.
            X509Certificate2 certificateVenetoCFDematSsn = ManagerProxy.getInstance().CertManager.getResourceForAsl(@"SOGEI\Veneto_CF_Demat_SSN.cer", null, null);
            certificateVenetoCFDematSsn = certificateVenetoCFDematSsn != null ? certificateVenetoCFDematSsn : new X509Certificate2(Eu.Teltaza.MilleCommons.Resources.Properties.Resources.fse);  //15/07/2021
            return GetXmlExternalPrescriptionSSN(xmlMwPrescription, certificateVenetoCFDematSsn);
        }

        /// <summary>
        /// Uses the DOGE stylesheet and leaves the transformation and encryption to the shared
        /// regional helper, passing the base log delegates instead of this class's wrappers.
        /// </summary>
        private string GetXmlExternalPrescriptionSSN(string xmlMwPrescription, X509Certificate2 cert) {
            Type mwToSogeiXsl_FullyQualifiedResourceName = MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE");

            return VENETO_GetXmlExternalPrescription(xmlMwPrescription, mwToSogeiXsl_FullyQualifiedResourceName, cert, base.DelegateLogFunction, base.DelegateLogFileFunction);
        }

        /// <summary>
        /// Builds the non-SSN document. It strips invalid XML characters, applies the stylesheet,
        /// encrypts CodiceAss, logs the input and output files, and returns the resulting XML.
        /// </summary>
        protected string GetXmlExternalPrescriptionNoSSN(string xmlMwPrescription, X509Certificate2 cert) {
            Type mwToSogeiXsl_FullyQualifiedResourceName = MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX");

            // The certificate's public key must be an RSACryptoServiceProvider, otherwise this
            // cast throws before any transformation runs.
            RSACryptoServiceProvider rsaPublicKey = (RSACryptoServiceProvider)cert.PublicKey.Key;

            xmlMwPrescription = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);

            XmlDocument xDocMwPrescription = new XmlDocument();
            // *** 09/11/2020 - modifica per risolvere comportamento anomalo del metodo convertMillewinPrescriptionProperty
            // *** chiamato dal chiamante: il risultato del trasolgimento XSLT può contenere entità XML non gestibili if grezzo
            XmlEmbeddedResourcesResolver slr = new XmlEmbeddedResourcesResolver(Eu.Teltaza.MilleDemat.Properties.Resources.ResourceManager);
            xDocMwPrescription.LoadXml(MilleUtils.TransformXml(xmlMwPrescription, mwToSogeiXsl_FullyQualifiedResourceName, slr));

            XmlNode rootCfAss = xDocMwPrescription.SelectSingleNode("//RicettaDemat/CodiceAss");
            // A missing or empty CodiceAss node is left as it is; only a non-empty tax code gets
            // replaced by its Base64 RSA ciphertext.
            if ((rootCfAss != null) && (!String.IsNullOrEmpty(rootCfAss.InnerText))) {
                rootCfAss.InnerText = MilleUtils.EncryptBase64(rootPublicKey: rsaPublicKey, rootStringValue: rootCfAss.InnerText);
            }
            // The file written here is the input after invalid characters were removed, not the
            // raw argument.
            LogFile(xmlMwPrescription, "SOGEI/XML_MW_DEMAT.xml", true);
            LogFile(xDocMwPrescription, "SOGEI/XML_SOGEI_DEMAT.xml", true);

            return xDocMwPrescription.InnerXml;
        }

        /// <summary>
        /// Invia una prescrizione forzando l'invio.
        /// </summary>
        /// <param name="xmlExternalPrescription">stringa XML della prescrizione appartenente al dominio esterno (il dominio dynprescription del gp)</param>
        /// <param name="xmlInternalResponse">stringa XML della risposta del servizio esterno appartenente al dominio interno di MilleWIN</param>
        /// <param name="notifyMessage">messaggio di notifica per l'utente. Viene mosrato solo al termine della chiamata alla funzione se il metodo ritorna con una risposta COMPLETED</param>
        /// <param name="internalMessage">messaggio interno. viene mostrato all'utente in qualunque caso</param>
        /// <returns>stato finale sella chiamata. Se viene ritornato il valore Compoleted notifyMessage verrÃ  mostrato all'utente, altrimenti solo internalMessage</returns>
        protected override ServerResponseStatusType SendForcedDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage) {
            // Starts from UNKNOWN, which stays in force when responseMetadata is null.
            prescriptionType = VenetoPrescriptionType.UNKNOWN;
            if (responseMetadata != null) {
                // The user's force choice maps to a type: "0" gives IPR, "1" IPS, "2" IPV and "3"
                // UNKNOWN. Any other value, including a missing parameter, falls to default and
                // gives GENERICA.
                switch (GenericExtensionMethods.GetParameter(responseMetadata.RegionalParameters, "choiseToForcePrescription")) {
                    case "0":
                        prescriptionType = VenetoPrescriptionType.IPR;
                        break;
                    case "1":
                        prescriptionType = VenetoPrescriptionType.IPS;
                        break;
                    case "2":
                        prescriptionType = VenetoPrescriptionType.IPV;
                        break;
                    case "3":
                        prescriptionType = VenetoPrescriptionType.UNKNOWN;
                        break;
                    default:
                        prescriptionType = VenetoPrescriptionType.GENERICA;
                        break;
                }
            }

            return SendDematPrescriptionCore(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        protected override string GetReasonToForcePrescription(string xmlMwPrescription) {
            string reasonsToForcePrescription = string.Empty;
            // For a prescription of type "F" the result stays empty. Otherwise it is a
            // pipe-separated list of four reasons, for example "Per situazione clinica non
            // contemplata nell’IP|Per prescrizione specialistica|...".
            if (GetPrescriptionTypeFromXmlMwPrescription(xmlMwPrescription) != "F")
            {
                reasonsToForcePrescription = "Per situazione clinica non contemplata nell’IP";
                reasonsToForcePrescription += "|Per prescrizione specialistica";
                reasonsToForcePrescription += "|Per non condivisione";
                reasonsToForcePrescription += "|Per altri motivi";
            }

            return reasonsToForcePrescription;
        }

        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage) {
            // A normal send always uses IPP, so a type left over from an earlier forced send does
            // not carry into this one.
            prescriptionType = VenetoPrescriptionType.IPP;
            return SendDematPrescriptionCore(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Shared by the normal and forced sends, which differ only in the prescriptionType set
        /// before the call.
        /// </summary>
        private ServerResponseStatusType SendDematPrescriptionCore(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage) {
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            ServerResponseStatusType retValue;
            bool unexpectedTransferProblems = false;

            // These two values turn on structured logging in _delegateLogFile for every callback
            // raised during the call. The region code here is a fixed literal.
            codiceFiscaleMedicoForLog = this.titolareAssistito.CodiceFiscale;
            codiceRegioneMedicoForLog = "050";

            // *** GESTIONE SSN
            if (find_nonSsn()) {
                // The non-SSN service gets the same arguments as the SSN one.
                // unexpectedTransferProblems is filled by the call but not read afterwards.
                retValue = GarroRex.GarroRex.CallPrescriptionServiceNoSSN(
                    xmlExternalPrescription, prescriptionType, responseMetadata, credenzialiPerDemat,
                    credenzialiPerDemat.CodiceFiscaleIntestatario, utenteCorrente.CodiceFiscale, titolareAssistito.CodiceFiscale, utenteCorrente.CodiceRegione, readOnlyMetadata.OPZIONE_codice_asl_pre_accorpamento, Auth2F, out unexpectedTransferProblems,
                    out xmlInternalResponse, out notifyMessage, out internalMessage, _delegateLog, _delegateLogFile, null);
                return retValue;
            }

            retValue = GarroRex.GarroRex.CallPrescriptionService(
                xmlExternalPrescription, prescriptionType, responseMetadata, credenzialiPerDemat,
                credenzialiPerDemat.CodiceFiscaleIntestatario, utenteCorrente.CodiceFiscale, titolareAssistito.CodiceFiscale, utenteCorrente.CodiceRegione, readOnlyMetadata.OPZIONE_codice_asl_pre_accorpamento, Auth2F, out unexpectedTransferProblems,
                out xmlInternalResponse, out notifyMessage, out internalMessage, _delegateLog, _delegateLogFile, null);

            return retValue;
        }

        /// <summary>
        /// The server name feeds the logger names and the log service names built in
        /// _delegateLogFile and InitLog.
        /// </summary>
        protected override string GetNomeServer() {
            return "DOGE";
        }

        /// <summary>
        /// Questo metodo viene utilizzato dalla chiamata a winGetHandle() contenuta nei plugin di demat
        /// </summary>
        public static IntPtr WinGetHandle(string wName) {
            // Compares process names without regard to case, so "doge" matches "DOGE.exe". When
            // several processes match, the last one listed wins, and IntPtr.Zero comes back when
            // none match.
            IntPtr hWnd = IntPtr.Zero;
            foreach (Process pList in Process.GetProcesses()) {
                if (pList.ProcessName.ToLower().Contains(wName.ToLower())) {
                    hWnd = pList.MainWindowHandle;
                }
            }
            return hWnd;
        }

        protected override bool IsCancellationRequiredOnPrescriptionTimeout() {
            // True only when Concesso_ssn, trimmed and lower-cased, equals "true", so "True "
            // counts while "yes" or an empty string do not; the two IUP checks below use the same
            // test.
            return prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "true";
        }
        protected override bool IsIupRequiredForRed() {

            return (prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "true");
        }
        protected override bool IsIupRequiredForDemat() {
            return (prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "true");
        }

        /// <summary>
        /// Only the non-SSN path changes the document, by encrypting the patient tax code with the
        /// same certificate lookup and fallback used for prescriptions. The SSN path returns the
        /// input unchanged.
        /// </summary>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage) {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            if (find_nonSsn()) {

                X509Certificate2 certificateVenetoCFDemat = ManagerProxy.getInstance().CertManager.getResourceForAsl(@"SOGEI\Veneto_CF_Demat_No_SSN.cer", null, null);//15/07/2021
                certificateVenetoCFDemat =
                    certificateVenetoCFDemat != null ?
                        certificateVenetoCFDemat :
                        new X509Certificate2(Eu.Teltaza.MilleCommons.Resources.Properties.Resources.fse);                  //15/07/2021

                RSACryptoServiceProvider rsaPublicKey = (RSACryptoServiceProvider)certificateVenetoCFDemat.PublicKey.Key;
                XmlDocument xDocMwCancellation = new XmlDocument();
                xDocMwCancellation.LoadXml(xmlMwCancellation);

                // Without a non-empty codice_fiscale at this path the document is re-serialised
                // unchanged through InnerXml.
                XmlNode rootNode = xDocMwCancellation.SelectSingleNode("//Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale");
                if ((rootNode != null) && (!String.IsNullOrEmpty(rootNode.InnerText))) {
                    rootNode.InnerText = MilleUtils.EncryptBase64(rootPublicKey: rsaPublicKey, rootStringValue: rootNode.InnerText);
                }

                return xDocMwCancellation.InnerXml;
            }

            return xmlMwCancellation;
        }



        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage) {
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            ServerResponseStatusType retValue;
            bool unexpectedTransferProblems = false;

            // Unlike the send path, the region used for the log comes from the assisted holder
            // rather than a fixed value.
            codiceFiscaleMedicoForLog = this.titolareAssistito.CodiceFiscale;
            codiceRegioneMedicoForLog = titolareAssistito.CodiceRegione;     // *** 07/09/2021 - il regimore medico è "sottoscritto" dall'assistito

            // *** GESTIONE SSN
            if (find_nonSsn()) {
                // Only the non-SSN cancellation call is passed Auth2F; the SSN call below takes no
                // second-factor value.
                retValue = GarroRex.GarroRex.CallCancellationServiceNoSSN(
                    xmlExternalCancellation, credenzialiPerDemat,
                    credenzialiPerDemat.CodiceFiscaleIntestatario, utenteCorrente.CodiceFiscale, titolareAssistito.CodiceFiscale, utenteCorrente.CodiceRegione, readOnlyMetadata.OPZIONE_codice_asl_pre_accorpamento, Auth2F, out unexpectedTransferProblems,
                    out xmlInternalResponse, out notifyMessage, out internalMessage, _delegateLog, _delegateLogFile, null);

                return retValue;
            }

            retValue = GarroRex.GarroRex.CallCancellationService(
                xmlExternalCancellation, credenzialiPerDemat,
                credenzialiPerDemat.CodiceFiscaleIntestatario, utenteCorrente.CodiceFiscale, titolareAssistito.CodiceFiscale, utenteCorrente.CodiceRegione, readOnlyMetadata.OPZIONE_codice_asl_pre_accorpamento, out unexpectedTransferProblems,
                out xmlInternalResponse, out notifyMessage, out internalMessage, _delegateLog, _delegateLogFile, null);

            return retValue;

        }

        /// <summary>
        /// Returns the same stylesheet that GetXmlExternalPrescriptionSSN uses for the conversion.
        /// </summary>
        public override Type GetXslForExternalPrescription() {
            return MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE");
        }

        protected override string ReminderRootElement() {
            return REMINDER_ROOT_ELEMENT;
        }

        protected override string ReminderPrescriptionElement() {
            return "/ElencoDettagliPrescrizioni";
        }

        /// <summary>
        /// The prescriptionType argument is ignored; every memo uses the same stylesheet.
        /// </summary>
        public override Type GetXslForMemo(string prescriptionType) {
            return MilleUtils.GetXsl("DEMAT_VENETO_to_PROMEMORIA");
        }

        /// <summary>
        /// Runs InitLog itself because it can be called without Init, then decodes the encoded
        /// parameter string into credentials and identifiers and returns the HTML from the
        /// visualization service.
        /// </summary>
        public override string DematVisualization(string previewParameters, X509Certificate2 certificatoAutenticazionePerDemat, string urlVisualizzaDemat) {
            InitLog();

            Dictionary<string, QueueParameter> tableStanza = previewParameters.DecodeParameters();
            Beans.Credenziali credenziali = new Beans.Credenziali();
            credenziali.Username = tableStanza.GetParameter("USERNAME");
            credenziali.Password = tableStanza.GetParameter("PASSWORD");
            credenziali.Pincode = tableStanza.GetParameter("PIN");
            credenziali.ProxyServer = tableStanza.GetParameter("PROXYSERVER");
            credenziali.ProxyUsername = tableStanza.GetParameter("PROXYUSERNAME");
            credenziali.ProxyPassword = tableStanza.GetParameter("PROXYPASSWORD");

            // Missing keys are passed on as returned by GetParameter; the intestatario and
            // titolare codes fall back to the doctor's code further down when empty.
            string codiceFiscaleMedico = tableStanza.GetParameter("CFMEDICO");
            string codiceFiscaleTitolareAss = tableStanza.GetParameter("CF_TITOLARE");
            string codiceFiscaleIntestatario = tableStanza.GetParameter("CF_INTESTATARIO_CREDENZIALI");
            string nre = tableStanza.GetParameter("NRE");
            string nrbe = tableStanza.GetParameter("NRBE");
            string codAzienda = tableStanza.GetParameter("ASL");
            string codRegione = tableStanza.GetParameter("REGIONE");
            string codiceFiscalePaziente;

            this.codiceFiscaleMedicoForLog = codiceFiscaleMedico;
            this.codiceRegioneMedicoForLog = "050";


            // *** 15/07/2021
            Auth2F = tableStanza.GetParameter("AUTH_2F");


            string htmlText;
            // *** GESTIONE SSN
            if (tableStanza.GetParameter("CONCESSO_SSN")?.Equals("false") != true) {
                htmlText = GarroRex.GarroRex.CallVisualizationService(nre, credenziali, !string.IsNullOrEmpty(codiceFiscaleIntestatario) ? codiceFiscaleIntestatario : codiceFiscaleMedico, codiceFiscaleMedico, !String.IsNullOrEmpty(codiceFiscaleTitolareAss) ? codiceFiscaleTitolareAss : codiceFiscaleMedico, codRegione, codAzienda, Auth2F, certificatoAutenticazionePerDemat, urlVisualizzaDemat, _delegateLog, _delegateLogFile, null);
            }
            else {
                codiceFiscalePaziente = tableStanza.GetParameter("CFPAZIENTE");
                htmlText = GarroRex.GarroRex.CallVisualizationServiceNoSSN(nrbe, credenziali, !string.IsNullOrEmpty(codiceFiscaleIntestatario) ? codiceFiscaleIntestatario : codiceFiscaleMedico, codiceFiscaleMedico, !String.IsNullOrEmpty(codiceFiscaleTitolareAss) ? codiceFiscaleTitolareAss : codiceFiscaleMedico, codiceFiscalePaziente, codRegione, codAzienda, Auth2F, certificatoAutenticazionePerDemat, urlVisualizzaDemat, _delegateLog, _delegateLogFile, null);
            }

            return htmlText;
        }


    }
}
