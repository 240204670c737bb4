/*
 * Sends, cancels and looks up dematerialised prescriptions through three generated web service
 * clients, supplying the hooks that DEMAT_BASE overrides. To send, GetXmlExternalPrescription
 * turns the internal XML into a RicettaDemat document with an XSL sheet and encrypts the patient
 * code; SendDematPrescription then refuses locked credentials and hands the document to
 * CallPrescriptionService. Cancellation passes the internal XML through unchanged to
 * SendDematCancellation and CallCancellationService. Every service call resets the process-wide
 * certificate validation callback and default proxy, authenticates with username and password or,
 * for the "cns_mode" password, with a smartcard certificate from ManageCNS, and maps the outcome
 * code or exception text to a ServerResponseStatusTypes value. Credential errors make the send and
 * cancel wrappers lock the credentials and write a blocked marker into the queue row.
 */
using System;
using System.Collections.Generic;
using Beans.Commons;
using Elvetia.Queue.Consumer;

namespace Elvetia.NORVATEC.Gate {
    using Elvetia.Log;
    using Elvetia.Security;
    using Elvetia.Security.SmartcardLibrary;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using Utility;
    using ServerResponseStatusTypes = Utility.Tools.ServerResponseStatusTypes;

    public class DEMAT_MELSARIX : DEMAT_BASE {
        // inizzializza il logger di livello statico
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(DEMAT_MELSARIX));
        /// <summary>
        /// Static and shared by every instance of this gate; InitLog sets this and loggerResponse
        /// again on each Init, inside the repository that InitLog registers.
        /// </summary>
        private static log4net.ILog loggerRequest;
        private static log4net.ILog loggerResponse;
        /// <summary>
        /// Created lazily by ManageCNS. SmartCardAssente and LettoreSmartCardAssente dereference
        /// it, so calling them before the first ManageCNS call throws NullReferenceException.
        /// </summary>
        private SmartcardManager scm = null;
        /// <summary>
        /// Client certificate for "cns_mode" calls. ManageCNS fills it from glb_params or
        /// ImpostaCertificato, and it is added to each service's ClientCertificates.
        /// </summary>
        private X509Certificate2 authCert = null;
        /// <summary>
        /// Smartcard PIN that ImpostaCertificato fills by ref the first time it is empty, so the
        /// PIN form is shown at most once per instance while a value is held.
        /// </summary>
        private string _pinSmartCard;

        /// <summary>
        /// Exposes the same field ManageCNS uses. A value set here is reused by ManageCNS unless
        /// glb_params already holds an "authCert" entry, which takes precedence.
        /// </summary>
        public X509Certificate2 AuthCert {
            get { return authCert; }
            set { authCert = value; }
        }

        /// <summary>
        /// Sets up logging and then the base state. Any exception from base.Init is reported
        /// through the debug message manager and thrown again, so a failed Init never leaves the
        /// gate silently half-built.
        /// </summary>
        public override void Init(
              string projectId
            , string fileName
            , string assemblyName
            , Utility.GateParameters glb_params) {

            // Runs outside the try, so a failure to build the log repository reaches the caller
            // without going through the error report below.
            InitLog();

            try {
                                                                  
                base.Init(
                      projectId
                    , fileName
                    , assemblyName
                    , glb_params);
                
                if (this.millewin == null) {
                    logger.Error("Init: Millewin è null");
                }

                // Switches this gate to the asynchronous queue handling that the base class
                // offers, after base.Init, so the flag is set on the initialised state.
                this.asyncNorvatecQueueManagment = true;
            } catch (Exception e) {
                /*
                 * se l'inizializzazione non va a buon fine
                 * log di errore
                 */
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(
                      "eccezione: " + e.Message
                    , Utility.LogLevel.ERROR
                    , "Init"
                    );
                // Re-raises after the report so the caller still sees Init fail.
                throw e;
            }
        }

        /// <summary>
        /// Init Log
        /// </summary>
        private void InitLog() {
            // The repository name and the log config file are chosen per gate through
            // GetNomeServer, e.g. "DEMAT_MELSARIX" and logCfg\DEMAT_MELSARIX.log.xml.
            string loggerRepository = "DEMAT_" + this.GetNomeServer();
            /*
             * log di basso livello
             * senza REMPATH
             */
            FileInfo logFile = new FileInfo(Path.Combine(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "logCfg"), loggerRepository + ".log.xml"));
            // The repository has to be registered before the two GetLogger calls below, which name
            // it as their repository.
            LoggerManager.AddToLogger(loggerRepository, logFile);

            // Logger names are prefixed with the server name, e.g. "MELSARIX.RequestLogger" and
            // "MELSARIX.ResponseLogger", within the "DEMAT_MELSARIX" repository.
            DEMAT_MELSARIX.loggerRequest = log4net.LogManager.GetLogger(loggerRepository, this.GetNomeServer() + ".RequestLogger");
            DEMAT_MELSARIX.loggerResponse = log4net.LogManager.GetLogger(loggerRepository, this.GetNomeServer() + ".ResponseLogger");
        }

        /// <summary>
        /// Indica se la chiamata alla funzione di ritrovamento Bar1/Bar2
        /// è in questo caso necessaria
        /// </summary>
        protected override bool IsBar1Bar2Required() {
            // Constant true: this gate asks the base for the Bar1/Bar2 lookup on every
            // prescription.
            return true;

        }

        /// <summary>
        /// Restituisce il valore dell'iup per le prescrizioni non dematerializzate
        /// </summary>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        protected override string GetIupForRedPrescription(out string notifyMessage, out string internalMessage) {
            // No IUP is produced for paper prescriptions here: both messages and the result are
            // empty strings, in line with IsIupRequiredForRed returning false.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return string.Empty;
        }

        /// <summary>
        /// Same as the paper case: an empty IUP and empty messages for dematerialised
        /// prescriptions, matching IsIupRequiredForDemat returning false.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage) {

            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return string.Empty;
        }


        /// <summary>
        /// Restituisce true se la gestione della refertazione asincrona è gestita in una tabella a parte
        /// </summary>
        protected override bool IsDematXmlRequiredForAsyncRedPrescpription() {
            return false;

        }

        /// <summary>
        /// Metodo che indica se una prescrizione dematerializzata non
        /// verificata vada solo stampata al posto chè inviata
        /// </summary>
        /// <returns></returns>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend() {
            return false;
        }

        /// <summary>
        /// Restituisce true se la ricetta demat è verificabile per poterla inviare, 
        /// false se non è verificabile quindi da stampare.
        /// </summary>
        /// <param name="xmlMwPrescription"></param>
        /// <returns></returns>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription) {
            // Accepts every dematerialised prescription without reading the XML, so none is turned
            // aside to printing by this check.
            return true;
        }

        /// <summary>
        /// Indica se la prescrizione non dematerializzata deve solo
        /// essere stampata al posto di essere inviata tramite la GateParam
        /// </summary>
        public override bool IsThisRedPrescriptionToBePrintButNotToBeSend(
                DEMAT_BASE.GenesisTypes redPrescriptionGenesisType
            , out string notifyMessage
            , out string internalMessage) {

            // Both messages start empty; the base check below can overwrite them through its own
            // out parameters.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            bool IsRedPrescriptionToBePrintButNotToBeSent = false;

            //questo controllo era isPrescriptionSubstituteDoctorNotAgreed

            if (base.IsThisRedPrescriptionToBePrintButNotToBeSend(redPrescriptionGenesisType, out notifyMessage, out internalMessage)) {
                IsRedPrescriptionToBePrintButNotToBeSent = true;
            } else if (this.millewin.User.Tipo == Beans.TipoUtente.AssociatoProvvisorio
                       && !((Boolean)this.glb_params.Parameter["Convenzionato"])) {
                // For a provisional associate user the cast of glb_params "Convenzionato" to
                // Boolean needs a boxed bool under that key. An option value of exactly "1" for
                // "con_ricettario" lets the prescription be sent; any other value, empty included,
                // makes it print-only.
                if (this.millewin.GetOpzionePerAssociante(((Beans.INorvatecUser)(this.millewin.User)).CodiceFiscale, "con_ricettario") == "1")
                    IsRedPrescriptionToBePrintButNotToBeSent = false;
                else {
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Prescrizione DPCM non inviata per medici sostituti non convenzionati [ACNDUE-289]. Senza ricettario proprio [ACNDUE-461]",
                        Utility.LogLevel.ERROR, "IsThisRedPrescriptionToBePrintButNotToBeSend");
                    IsRedPrescriptionToBePrintButNotToBeSent = true;
                }
            } else {
                // The prescription XML is stored in the xmlMwPrescriptionPre field as well as
                // tested here, so later steps of the base flow can see the same document.
                this.xmlMwPrescriptionPre = this.GetXmlMwPrescriptionPre();
                
                // If the XML cannot be fetched, the prescription is sent rather than held back,
                // and the choice is logged as an error.
                if (this.xmlMwPrescriptionPre == string.Empty) {
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Non riesco a verificare se la prescrizione è di ricovero o no (xmlMwPrescriptionPre non recuperabile): provo a inviare la ricetta rossa a MEDIR comunque.",
                        Utility.LogLevel.ERROR, "IsThisRedPrescriptionToBePrintButNotToBeSend");
                    IsRedPrescriptionToBePrintButNotToBeSent = false;
                } else {
                    var xdoc = new XmlDocument();
                    xdoc.LoadXml(this.xmlMwPrescriptionPre);

                    // The name of the root element prefixes the later paths passed to
                    // Tools.GetValue, e.g.
                    // "Publ_Impegnativa/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa" when the
                    // root is Publ_Impegnativa.
                    var root = xdoc.DocumentElement.Name;
                    
                    // With none of the three prescription lists present, the document holds no
                    // detail rows and is printed but not sent.
                    if (xdoc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_farmaci").Count == 0 &&
                        xdoc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti").Count == 0 &&
                        xdoc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_varie").Count == 0) {
                        // Impegnative cumulo
                        IsRedPrescriptionToBePrintButNotToBeSent = true;

                    } else if (Tools.GetValue(xdoc, root+"/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("A")) {

                        string value = string.Empty;
                        // Only type "A" documents get this scan; a tipo_impegnativa other than "A"
                        // or "V" leaves the result false, so the prescription is sent.
                        var occurrences = Tools.GetOccurrences(xdoc, root + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
                        // Indexes start at 1 because XPath positions are 1-based. Example: with 3
                        // accertamenti whose second row has codice_nomenclatore_tariffario "MW12",
                        // i=1 passes, i=2 sets true and the loop stops.
                        for (var i = 1; i <= occurrences; i++) {
                            value = Tools.GetValue(xdoc, root + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i + "]/codice_mw_tipo_prescrizione");
                            var codMw = Tools.GetValue(xdoc, root + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i + "]/codice_nomenclatore_tariffario");
                            var nomePrescrizione = Tools.GetValue(xdoc, root + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i + "]/nome_prescrizione");
                            // A "RIC" type code wins over the catalogue test for the same row,
                            // because the else-if is checked only when this one fails.
                            if (!string.IsNullOrEmpty(value) && value.Equals("RIC")) {
                                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Trovata una prescrizione di tipo ricovero: l'impegnativa DPCM in questione deve essere stampata ma non inviata al MELSARIX",
                                    Utility.LogLevel.INFO, "IsThisRedPrescriptionToBePrintButNotToBeSend");
                                IsRedPrescriptionToBePrintButNotToBeSent = true;
                                break;
                            } else if (string.IsNullOrEmpty(codMw) || codMw.StartsWith("MW")) {
                                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Trovata una prescrizione fuori catalogo (" + nomePrescrizione + "): " +
                                                               "l'impegnativa DPCM in questione deve essere stampata ma non inviata al MELSARIX.",
                                    Utility.LogLevel.INFO, "IsThisRedPrescriptionToBePrintButNotToBeSend");
                                IsRedPrescriptionToBePrintButNotToBeSent = true;
                                break;
                            }
                        }
                    } else if (Tools.GetValue(xdoc, root + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("V")) {

                        string codMw = string.Empty;
                        string nomePrescrizione = string.Empty;
                        // Type "V" rows are checked only against the catalogue rule; there is no
                        // "RIC" type test here.
                        var occurrences = Tools.GetOccurrences(xdoc, root + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA");
                        for (var i = 1; i <= occurrences; i++) {
                            codMw = Tools.GetValue(xdoc, root + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i + "]/codice_nomenclatore_tariffario");
                            nomePrescrizione = Tools.GetValue(xdoc, root + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i + "]/nome_prescrizione");
                            if (string.IsNullOrEmpty(codMw) || codMw.StartsWith("MW")) {
                                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(
                                    "Trovata una prescrizione fuori catalogo (" + nomePrescrizione + "): " +
                                    "l'impegnativa DPCM in questione deve essere stampata ma non inviata al MELSARIX.",
                                    Utility.LogLevel.INFO, "IsThisRedPrescriptionToBePrintButNotToBeSend");
                                IsRedPrescriptionToBePrintButNotToBeSent = true;
                                break;
                            }
                        }
                    }
                }
                
            }

            // False unless one of the rules above set it; the caller prints the prescription
            // instead of sending it when this is true.
            return IsRedPrescriptionToBePrintButNotToBeSent;

        }

        /// <summary>
        /// Indica se è necessaria e quindi va richiesta la login per l'invio
        /// delle prescrizioni per questo gate
        /// </summary>
        protected override bool IsLoginRequested() {
            // Constant false: this gate asks for no login before sending.
            return false;
        }

        /// <summary>
        /// Public wrapper that exposes the protected transform, so the external XML can be produced
        /// and checked without going through the send flow.
        /// </summary>
        public string TESTGetExternalPrescription(
              string xmlMwPrescription
            , out string notifyMessage
            , out string internalMessage) {
            return this.GetXmlExternalPrescription(
                   xmlMwPrescription
                 , out notifyMessage
                 , out internalMessage);
        }

        /// <summary>
        /// Restituisce l'input document (in gergo gate esterno) dell'invio partendo 
        /// da quello interno di Millewin (in gergo gate interno)
        /// </summary>
        /// <param name="xmlMwPrescription"></param>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription
                                                           , out string notifyMessage
                                                           , out string internalMessage) {
            
            // Both resources are fetched before any processing. The cast of the certificate key to
            // RSACryptoServiceProvider requires an RSA public key in that certificate.
            var xslResourcePath = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
            var cerPublicKey = (RSACryptoServiceProvider)DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\SanitelCF.cer")
                                                                               .PublicKey.Key;

            logger.Debug("recupero certificato criptaggio");


            logger.Debug("RemoveXMLInvalidChar");
            // Invalid XML characters are removed before the transform, because the XSL step parses
            // the input as XML.
            xmlMwPrescription = GenericUtils.RemoveXMLInvalidChar(xmlMwPrescription);

            logger.Debug("applico foglio di stile");

            var exportDocument = new XmlDocument();
            // The transform output is loaded into a DOM so single nodes can be changed in place
            // before the result is serialised again.
            exportDocument.LoadXml(GenericUtils.TransformXml(xmlMwPrescription, xslResourcePath, DAO.Millewin.ManagerProxy.getInstance().XmlResolver));

            logger.Debug("nodePaziente");
            var node_paziente = exportDocument.SelectSingleNode("//RicettaDemat/CodiceAss");
            // CodiceAss is replaced by its RSA-encrypted Base64 form only when the element exists
            // and has text; an empty or missing element is left as it is.
            if ((node_paziente != null) && (!string.IsNullOrEmpty(node_paziente.InnerText))) {
                node_paziente.InnerText = GenericUtils.EncryptBase64(cerPublicKey, node_paziente.InnerText);    
            }

            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // Both the internal input and the transformed output are written to the debug log
            // files under fixed names.
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMwPrescription, "SOGEI/XML_MW_DEMAT.xml", true);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(exportDocument, "SOGEI/XML_SOGEI_DEMAT.xml", true);

            // Returns the serialised document with CodiceAss already encrypted;
            // CallPrescriptionService later reads this same XML.
            return exportDocument.InnerXml;
        }

        /// <summary>
        /// Restituisce un valore di tipo ServerResponseStatus a seconda dell'esito del servizio di
        /// invio/cancellazione alla specifica
        /// </summary>
        /// <param name="xmlExternalPrescription"></param>
        /// <param name="xmlInternalResponse"></param>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        protected override Utility.Tools.ServerResponseStatusTypes SendDematPrescription(
              string xmlExternalPrescription
            , out string xmlInternalResponse
            , out string notifyMessage
            , out string internalMessage) {

            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // Filled by CallPrescriptionService; stays false unless the exception text named a
            // password or user problem.
            bool lockCredenziali = false;

            // Locked credentials stop the send before any network call, with the same text in both
            // messages, and the result is FAILED.
            if (cm.CredenzialiTSLocked(millewin)) {
                internalMessage = "La prescrizione non sarà inviata perchè le credenziali dell'utente non sono valide.\n" +
                                     "Controllare o rinnovare le stesse se scadute collegandosi al portale Progetto Tessera Sanitaria."
                    ;
                notifyMessage = internalMessage;
                return ServerResponseStatusTypes.FAILED;
            }

            ServerResponseStatusTypes result = this.CallPrescriptionService(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);

            // The lock is stored twice: in the options through cm.LockCredenzialiTS and in the
            // row's DataExt, with "lockCredenziali" pointing to "sogei_pwd" and "sogei_pwd" set to
            // "_BLOCKED".
            if (lockCredenziali) {
                //memorizza in opzione ale_cre_bloccata della tabella opzione
                this.cm.LockCredenzialiTS(millewin);
                //memorizza in NDO 
                var parameters = QueueUtils.DecodeParameters(this.prescriptionRow.DataExt);
                QueueUtils.AddParameter(parameters, "lockCredenziali", "sogei_pwd");
                QueueUtils.AddParameter(parameters, "sogei_pwd", "_BLOCKED");
                // DataExt is rebuilt from the decoded list, so other parameters already in the row
                // are kept next to the two added ones.
                this.prescriptionRow.DataExt = QueueUtils.EncodeParameters(parameters);
            }

            return result;
        }

        /// <summary>
        /// Reads credentials, fiscal code and NRE from an encoded parameter string and returns a
        /// text message for display; the _millewin argument is not read here.
        /// </summary>
        public override string DematVisualization(string parameters, Elvetia.Millewin.Contract.IMillewin _millewin) {
            //decodifica la stringa parametri
            var _parameters = QueueUtils.DecodeParameters(parameters);

            // recupera le credenziali dalla stringa parametri
            //Username	string
            //Password	string
            //Pincode	string
            //ProxyServer	string
            //ProxyUsername	string
            //ProxyPassword	string                    
            Beans.Credenziali credenziali = new Beans.Credenziali();
            credenziali.Username = QueueUtils.GetParametro(_parameters, "USERNAME");
            credenziali.Password = QueueUtils.GetParametro(_parameters, "PASSWORD");
            credenziali.Pincode = QueueUtils.GetParametro(_parameters, "PIN");
            credenziali.ProxyServer = QueueUtils.GetParametro(_parameters, "PROXYSERVER");
            credenziali.ProxyUsername = QueueUtils.GetParametro(_parameters, "PROXYUSERNAME");
            credenziali.ProxyPassword = QueueUtils.GetParametro(_parameters, "PROXYPASSWORD");


            // A PASSWORD equal to "_BLOCKED", the same marker the send path writes into DataExt,
            // returns the locked-credentials text without calling the service.
            if (credenziali.Password == "_BLOCKED") {
                string mess = "La prescrizione non sarà inviata perchè le credenziali dell'utente non sono valide.\n" +
                                     "Controllare o rinnovare le stesse se scadute collegandosi al portale Progetto Tessera Sanitaria.";
                return mess;
            }

            string cfmedico = QueueUtils.GetParametro(_parameters, "CFMEDICO");
            string nre = QueueUtils.GetParametro(_parameters, "NRE");

            // The fiscal code passed here is also the one ManageCNS uses to find the cached
            // certificate file when the password is "cns_mode".
            return CallVisualizationService(nre, credenziali, cfmedico);
        }

        /// <summary>
        /// Restituisce il nome del gate (sottoclasse)
        /// </summary>
        /// <returns></returns>
        protected override string GetNomeServer() {
            // The gate name feeds InitLog, which builds the "DEMAT_MELSARIX" repository and the
            // logger names from it.
            return "MELSARIX";
        }


        /// <summary>
        /// Replica logica di TryCallPrescriptionService ma senza retry
        /// Se le credenziali sono invalide non ritrattirlo e trasmette un messaggio
        /// adeguato.
        /// </summary>
        /// <param name="xmlExternalPrescription"></param>
        /// <param name="xmlInternalResponse"></param>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        public ServerResponseStatusTypes CallPrescriptionService(string xmlExternalPrescription
                            , out bool lockCredenziali
                            , out string xmlInternalResponse
                            , out string notifyMessage
                            , out string internalMessage) {
            // Both out values get defaults first, so an early return through any path below leaves
            // them defined. The two message parameters are set on each return path below.
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            XmlDocument doc = new XmlDocument();
            // These lookups sit outside the try, so malformed XML or a missing RicettaDemat
            // element throws to the caller instead of being turned into a status below.
            doc.LoadXml(xmlExternalPrescription);

            Beans.Credenziali cred = cm.GetCredenzialiLight(millewin);

            Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRichiesta req = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRichiesta();
            var pinUtility = (RSACryptoServiceProvider)DAO.Millewin.ManagerProxy.getInstance().CertManager
                                                                       .getResourceForNation("SOGEI\\SanitelCF.cer")
                                                                       .PublicKey.Key;
            // The PIN is sent encrypted with the same certificate key that
            // GetXmlExternalPrescription uses for CodiceAss.
            req.pinCode = GenericUtils.EncryptBase64(pinUtility, cred.Pincode);

            // These four, and TipoPrescrizione, DataCompilazione and TipoVisita below, are copied
            // without a check; the other fields are set only when their element has text, so empty
            // elements leave the request property unset.
            req.cfMedico1 = doc.SelectSingleNode(@"//RicettaDemat/CfMedico1").InnerText;
            req.codRegione = doc.SelectSingleNode(@"//RicettaDemat/CodRegione").InnerText;
            req.codASLAo = doc.SelectSingleNode(@"//RicettaDemat/CodASLAo").InnerText;
            req.codSpecializzazione = doc.SelectSingleNode(@"//RicettaDemat/CodSpecializzazione").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/CfMedico2").InnerText))
                req.cfMedico2 = doc.SelectSingleNode(@"//RicettaDemat/CfMedico2").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/CodStruttura").InnerText))
                req.codStruttura = doc.SelectSingleNode(@"//RicettaDemat/CodStruttura").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/Testata1").InnerText))
                req.testata1 = doc.SelectSingleNode(@"//RicettaDemat/Testata1").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/Testata2").InnerText))
                req.testata2 = doc.SelectSingleNode(@"//RicettaDemat/Testata2").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/Nre").InnerText))
                req.nre = doc.SelectSingleNode(@"//RicettaDemat/Nre").InnerText;

            req.tipoPrescrizione = doc.SelectSingleNode(@"//RicettaDemat/TipoPrescrizione").InnerText;
            req.dataCompilazione = doc.SelectSingleNode(@"//RicettaDemat/DataCompilazione").InnerText;
            req.tipoVisita = doc.SelectSingleNode(@"//RicettaDemat/TipoVisita").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/TipoRic").InnerText))
                req.tipoRic = doc.SelectSingleNode(@"//RicettaDemat/TipoRic").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/CodiceAss").InnerText))
                req.codiceAss = doc.SelectSingleNode(@"//RicettaDemat/CodiceAss").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/CognNome").InnerText))
                req.cognNome = doc.SelectSingleNode(@"//RicettaDemat/CognNome").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/Indirizzo").InnerText))
                req.indirizzo = doc.SelectSingleNode(@"//RicettaDemat/Indirizzo").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/OscuramDati").InnerText))
                req.oscuramDati = doc.SelectSingleNode(@"//RicettaDemat/OscuramDati").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/NumTessSasn").InnerText))
                req.numTessSasn = doc.SelectSingleNode(@"//RicettaDemat/NumTessSasn").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/SocNavigaz").InnerText))
                req.socNavigaz = doc.SelectSingleNode(@"//RicettaDemat/SocNavigaz").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/RicettaInterna").InnerText))
                req.ricettaInterna = doc.SelectSingleNode(@"//RicettaDemat/RicettaInterna").InnerText;
            // The exemption code is the only header value that is trimmed before it is sent.
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/CodEsenzione").InnerText))
                req.codEsenzione = doc.SelectSingleNode(@"//RicettaDemat/CodEsenzione").InnerText.Trim();
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/NonEsente").InnerText))
                req.nonEsente = doc.SelectSingleNode(@"//RicettaDemat/NonEsente").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/Reddito").InnerText))
                req.reddito = doc.SelectSingleNode(@"//RicettaDemat/Reddito").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/CodDiagnosi").InnerText))
                req.codDiagnosi = doc.SelectSingleNode(@"//RicettaDemat/CodDiagnosi").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/DescrizioneDiagnosi").InnerText))
                req.descrizioneDiagnosi = doc.SelectSingleNode(@"//RicettaDemat/DescrizioneDiagnosi").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/DispReg").InnerText))
                req.dispReg = doc.SelectSingleNode(@"//RicettaDemat/DispReg").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/ProvAssistito").InnerText))
                req.provAssistito = doc.SelectSingleNode(@"//RicettaDemat/ProvAssistito").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/AslAssistito").InnerText))
                req.aslAssistito = doc.SelectSingleNode(@"//RicettaDemat/AslAssistito").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/IndicazionePrescr").InnerText))
                req.indicazionePrescr = doc.SelectSingleNode(@"//RicettaDemat/IndicazionePrescr").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/Altro").InnerText))
                req.altro = doc.SelectSingleNode(@"//RicettaDemat/Altro").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/ClassePriorita").InnerText))
                req.classePriorita = doc.SelectSingleNode(@"//RicettaDemat/ClassePriorita").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/StatoEstero").InnerText))
                req.statoEstero = doc.SelectSingleNode(@"//RicettaDemat/StatoEstero").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/IstituzCompetente").InnerText))
                req.istituzCompetente = doc.SelectSingleNode(@"//RicettaDemat/IstituzCompetente").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/NumIdentPers").InnerText))
                req.numIdentPers = doc.SelectSingleNode(@"//RicettaDemat/NumIdentPers").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/NumIdentTess").InnerText))
                req.numIdentTess = doc.SelectSingleNode(@"//RicettaDemat/NumIdentTess").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/DataNascitaEstero").InnerText))
                req.dataNascitaEstero = doc.SelectSingleNode(@"//RicettaDemat/DataNascitaEstero").InnerText;
            if (!string.IsNullOrEmpty(doc.SelectSingleNode(@"//RicettaDemat/DataScadTessera").InnerText))
                req.dataScadTessera = doc.SelectSingleNode(@"//RicettaDemat/DataScadTessera").InnerText;


            // The array is sized from the number of child nodes of ElencoPrescrizioni, and j fills
            // it in the same order the loop visits them.
            req.ElencoDettagliPrescrizioni = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.dettaglioPrescrizioneType[doc.SelectSingleNode(@"//RicettaDemat/ElencoPrescrizioni").ChildNodes.Count];
            int j = 0;
            foreach (XmlNode xnDetPrescr in doc.SelectSingleNode(@"//RicettaDemat/ElencoPrescrizioni").ChildNodes) {
                Elvetia.NORVATEC.Gate.InvioDematServiceReference.dettaglioPrescrizioneType det_presc = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.dettaglioPrescrizioneType();
                
                // Every child node must contain these twelve elements, because InnerText is read
                // on each lookup result.
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("CodProdPrest").InnerText))
                    det_presc.codProdPrest = xnDetPrescr.SelectSingleNode("CodProdPrest").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("DescrProdPrest").InnerText))
                    det_presc.descrProdPrest = xnDetPrescr.SelectSingleNode("DescrProdPrest").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("CodGruppoEquival").InnerText))
                    det_presc.codGruppoEquival = xnDetPrescr.SelectSingleNode("CodGruppoEquival").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("DescrGruppoEquival").InnerText))
                    det_presc.descrGruppoEquival = xnDetPrescr.SelectSingleNode("DescrGruppoEquival").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("TestoLibero").InnerText))
                    det_presc.testoLibero = xnDetPrescr.SelectSingleNode("TestoLibero").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("DescrTestoLiberoNote").InnerText))
                    det_presc.descrTestoLiberoNote = xnDetPrescr.SelectSingleNode("DescrTestoLiberoNote").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("NonSost").InnerText))
                    det_presc.nonSost = xnDetPrescr.SelectSingleNode("NonSost").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("MotivazNote").InnerText))
                    det_presc.motivazNote = xnDetPrescr.SelectSingleNode("MotivazNote").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("CodMotivazione").InnerText))
                    det_presc.codMotivazione = xnDetPrescr.SelectSingleNode("CodMotivazione").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("NotaProd").InnerText))
                    det_presc.notaProd = xnDetPrescr.SelectSingleNode("NotaProd").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("Quantita").InnerText))
                    det_presc.quantita = xnDetPrescr.SelectSingleNode("Quantita").InnerText;
                if (!string.IsNullOrEmpty(xnDetPrescr.SelectSingleNode("Prescrizione1").InnerText))
                    det_presc.prescrizione1 = xnDetPrescr.SelectSingleNode("Prescrizione1").InnerText;

                // These seven values are read through Tools.GetCaseInsensitiveItemValue rather
                // than SelectSingleNode, so their element names are matched without regard to
                // case.
                det_presc.prescrizione2 = Tools.GetCaseInsensitiveItemValue(xnDetPrescr, "Prescrizione2");
                det_presc.codCatalogoPrescr = Tools.GetCaseInsensitiveItemValue(xnDetPrescr, "CodCatalogoPrescr");
                det_presc.tipoAccesso = Tools.GetCaseInsensitiveItemValue(xnDetPrescr, "TipoAccesso");
                det_presc.numeroNota = Tools.GetCaseInsensitiveItemValue(xnDetPrescr, "NumeroNota");
                det_presc.condErogabilita = Tools.GetCaseInsensitiveItemValue(xnDetPrescr, "CondErogabilita");
                det_presc.approprPrescrittiva = Tools.GetCaseInsensitiveItemValue(xnDetPrescr, "ApproprPrescrittiva");
                det_presc.patologia = Tools.GetCaseInsensitiveItemValue(xnDetPrescr, "Patologia");
                
                req.ElencoDettagliPrescrizioni[j] = det_presc;
                j++;
            }

            // The callback is process-wide, so setting it here affects every later TLS connection
            // in the process; it accepts a server certificate only when there are no policy
            // errors.
            ServicePointManager.ServerCertificateValidationCallback =
            delegate (object sender, X509Certificate certificate, X509Chain chain,
                                    SslPolicyErrors sslPolicyErrors) {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            Elvetia.NORVATEC.Gate.InvioDematServiceReference.demInvioPrescritto service = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.demInvioPrescritto();
                        
            // A non-empty option value replaces the endpoint, which lets a test URL be configured;
            // when the option is empty the hard-coded endpoint below is used.
            string urlTest = this.millewin.GetOpzione(Beans.TipoOpzione.Paziente, "mw_gate\\MELSARIX_urltest_invio_demat");
            if (string.IsNullOrEmpty(urlTest)) {

                /*URL DI PRODUZIONE*/
                urlTest = "https://demservice.sanita.finanze.it/DemRicettaPrescrittoServicesWeb/services/demInvioPrescritto";// Produzione
            }

            logger.Debug("url invio demat: " + urlTest);

            service.Url = urlTest;
            
            // The word "cns_mode" in any letter case switches to certificate authentication.
            // ManageCNS runs before the try, so a missing reader or card throws to the caller
            // unclassified.
            if (cred.Password.ToLower() == "cns_mode") {
                this.ManageCNS(((Beans.INorvatecUser)(this.millewin.User)).CodiceFiscale);
                service.ClientCertificates.Add(this.authCert);

            } else {
                //credenziali utente Kit Demat
                NetworkCredential credentialDemat = new NetworkCredential(cred.Username, cred.Password);
                service.Credentials = credentialDemat;
                service.Username = cred.Username;
                service.Password = cred.Password;


                logger.Debug("Username: " + cred.Username);
            }
            // Send and view calls wait 8000 ms, while cancellation waits 20000 ms.
            service.Timeout = 8000;
            
            // The global default proxy is cleared on every call so that a proxy set by an earlier
            // call does not linger when the current credentials name none.
            WebRequest.DefaultWebProxy = null;

            WebProxy wProxy = null;
            if (!String.IsNullOrEmpty(cred.ProxyServer)) {
                // The second argument makes local addresses bypass the proxy. Proxy credentials
                // are used only when both username and password are present; otherwise the default
                // credentials are sent.
                wProxy = new WebProxy(cred.ProxyServer, true);
                if (!String.IsNullOrEmpty(cred.ProxyUsername) && !String.IsNullOrEmpty(cred.ProxyPassword)) {
                    wProxy.Credentials = new NetworkCredential(cred.ProxyUsername, cred.ProxyPassword);
                } else {
                    wProxy.UseDefaultCredentials = true;
                }
                WebRequest.DefaultWebProxy = wProxy;
            }

            Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRicevuta res;
            var note = string.Empty;
            var dictionary = new Dictionary<string, string>();

            try {
                logger.Debug("Chiamata al servizio invioPrescritto...");

                res = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRicevuta();
                // A forced exchange file from the debug manager, when present, is deserialised
                // into the receipt instead of calling the service, so responses can be replayed
                // without the network.
                var resForced = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("MELSARIX", "InvioPrescritto", true);
                if (!string.IsNullOrEmpty(resForced))
                {
                    var ser = new XmlSerializer(res.GetType());
                    using (var reader = new StringReader(resForced)) {
                        res = (Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRicevuta) ser.Deserialize(reader);
                    }
                }
                else
                {
                    res = service.invioPrescritto(req);

                }
                var nomeMedico =
                    string.Empty;
                var cognomeMedico =
                    string.Empty;
                note =
                    string.Empty;

                dictionary =
                    new Dictionary<string, string>();
                // The dictionary and the doctor's name fields are filled only when the receipt has
                // communications; otherwise the response XML gets an empty dictionary and empty
                // names.
                if (res.ElencoComunicazioni != null) {
                    foreach (var comunicazioneType in
                        res.ElencoComunicazioni) {
                        // Code "0197" supplies the regional note, while "0198" and "0199" carry
                        // the doctor's first and last name with the "NOME_MEDICO=" and
                        // "COGNOME_MEDICO=" prefixes removed. A repeated code overwrites the
                        // earlier value.
                        switch (comunicazioneType.codice) {
                            case "0197":
                                note =
                                    comunicazioneType.messaggio;
                                break;
                            case "0198":
                                nomeMedico =
                                    comunicazioneType.messaggio.Replace(
                                        "NOME_MEDICO=",
                                        string.Empty);
                                break;
                            case "0199":
                                cognomeMedico =
                                    comunicazioneType.messaggio.Replace(
                                        "COGNOME_MEDICO=",
                                        string.Empty);
                                break;
                        }
                    }
                    var progrPrescrList =
                        string.Empty;
                    var codProdPrestList =
                        string.Empty;
                    var tipoAmbulatorioList =
                        string.Empty;
                    // Each note adds its value plus a "|" to three parallel lists, leaving a
                    // trailing separator. Example: notes with progrPresc 1 and 2 give "1|2|".
                    if (res.ElencoNota != null) {
                        foreach (var notaType in
                            res.ElencoNota) {
                            progrPrescrList +=
                                notaType.progrPresc + "|";
                            codProdPrestList +=
                                notaType.codProdPrest + "|";
                            tipoAmbulatorioList +=
                                notaType.tipoAmbulatorio + "|";
                        }
                    }
                    dictionary.Add(
                        "ProgrPrescrList",
                        progrPrescrList);
                    dictionary.Add(
                        "CodProdPrestList",
                        codProdPrestList);
                    dictionary.Add(
                        "TipoAmbulatorioList",
                        tipoAmbulatorioList);
                    dictionary.Add(
                        "RegionalInformation",
                        note);
                }

            // The switch is still inside the try, so an exception here, for instance from a null
            // error list, is classified by the catch below.
            switch (res.codEsitoInserimento) {
                case "0000"://OK		

                    notifyMessage = internalMessage = string.Empty;

                    DateTime dt;
                    // When the date does not match "yyyy-MM-dd HH:mm:ss", TryParseExact leaves dt
                    // at DateTime.MinValue, and that value goes into the response.
                    DateTime.TryParseExact(res.dataInserimento, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out dt);
                    xmlInternalResponse = DAO.Millewin.DaoTools.GetXmlInternalResponseEx(
                                              res.codAutenticazione
                                            , res.nre
                                            , dt
                                            , string.Empty
                                            , cognomeMedico, nomeMedico, dictionary);
                    return ServerResponseStatusTypes.SUCCESSFUL;
                case "0001"://errore
                    notifyMessage = string.Empty;
                    // Errors with code "0000" are skipped, and the others are joined with CRLF,
                    // e.g. "1234 - text\r\n5678 - text". The response XML is still built, because
                    // "0001" counts as a warning and not as a failure.
                    foreach (var elencoErrore in res.ElencoErroriRicette)
                        if (!(elencoErrore.codEsito == "0000")) {
                            notifyMessage = notifyMessage +
                                            (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\r\n") +
                                            elencoErrore.codEsito + " - " + elencoErrore.esito;
                        }

                    internalMessage = notifyMessage;

                    DateTime data_response;
                    DateTime.TryParseExact(res.dataInserimento, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out data_response);
                    xmlInternalResponse = DAO.Millewin.DaoTools.GetXmlInternalResponseEx(
                                  res.codAutenticazione
                                , res.nre
                                , data_response
                                , string.Empty
                                , cognomeMedico
                                , nomeMedico
                                , dictionary);
                    return ServerResponseStatusTypes.SUCCESSFUL_WITH_WARNING;

                case "9999"://errore non risolvibile
                    notifyMessage = string.Empty;
                    // Unlike "0001", every error entry is listed here, whatever its code, and no
                    // response XML is produced.
                    foreach (var elencoErrore in res.ElencoErroriRicette) {
                        notifyMessage = notifyMessage +
                                        (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\r\n") +
                                        elencoErrore.codEsito + " - " + elencoErrore.esito;
                    }

                    internalMessage = notifyMessage;
                    xmlInternalResponse = string.Empty;
                    return ServerResponseStatusTypes.FAILED;
                // Any other outcome code fails with a message that quotes the code.
                default:
                    notifyMessage =
                        "Codice Esito del servizio di invio non gestito : " +
                        res.codEsitoInserimento;
                    internalMessage = notifyMessage;
                    xmlInternalResponse = string.Empty;
                    return ServerResponseStatusTypes.FAILED;
                }
            } catch (Exception e) {
                logger.Error("errore demat: " + e.Message, e);
                // The cached "MelsarixDematCredential" is removed on every exception that has a
                // message, before the message is classified, so the next call reads the
                // credentials again.
                if (e.Message != null) {
                    this.glb_params.Parameter.Remove("MelsarixDematCredential");
                    // Tests run in order on the lowercased message and the first match wins.
                    // Example: "Password scaduta" gives the expired-password message and sets
                    // lockCredenziali, so SendDematPrescription then locks the credentials.
                    if (e.Message.ToLower().Contains("rejected by policy")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("password scaduta")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_PASSW_EXPIRED;
                        lockCredenziali = true;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("utente scaduto")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("credenziali invalide")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("utente disabilitato")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_USER_DISABLED;
                        lockCredenziali = true;

                        // For a disabled user the stored "sogei_pin" option is cleared as well as
                        // the credentials being locked.
                        this.millewin.SetOpzione(Beans.TipoOpzione.Medico, "sogei_pin", string.Empty);

                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("utente non valido")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("unauthorized")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("timeout") ||
                               e.Message.ToLower().Contains("timed out")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        // Timeouts are the only exceptions mapped to RECOVERABLE_ERROR; every
                        // unmatched message falls through to NON_RECOVERABLE_ERROR.
                        return ServerResponseStatusTypes.RECOVERABLE_ERROR;
                    } else if (e.Message.ToLower().Contains("credenziali non presenti")) {

                        internalMessage = e.Message;
                        notifyMessage = e.Message;

                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("element")) {

                        internalMessage = e.Message;
                        notifyMessage = e.Message;

                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("non gestito")) {

                        internalMessage = e.Message;
                        notifyMessage = e.Message;

                        return ServerResponseStatusTypes.FAILED;
                    }
                }
                // Reached when no substring matched: the raw text goes to the internal message and
                // a generic unreachable-service message goes to the user.
                internalMessage = e.Message;
                notifyMessage = DematMelsarixMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusTypes.NON_RECOVERABLE_ERROR;
            } finally {
                // Runs on every path, returns included. It logs the request and response XML
                // captured in TraceExtension's static properties, under this project and the
                // "InvioPrescrittoDemat" name.
                if (TraceExtension.TraceExtension.XmlRequest != null) {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, this.projectId, "InvioPrescrittoDemat", true, ".xml");
                }
                if (TraceExtension.TraceExtension.XmlResponse != null) {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, this.projectId, "InvioPrescrittoDemat", true, ".xml");
                }
            }
        }

        /// <summary>
        /// Replica logica di TryCallCancellationService ma senza retry
        /// Se le credenziali sono invalide non ritrattirlo e trasmette un messaggio
        /// adeguato.
        /// </summary>
        /// <param name="xmlExternalCancellation"></param>
        /// <param name="xmlInternalResponse"></param>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        public ServerResponseStatusTypes CallCancellationService(string xmlExternalCancellation
                            , out bool lockCredenziali
                            , out string xmlInternalResponse
                            , out string notifyMessage
                            , out string internalMessage) {
            // Same structure as CallPrescriptionService, but the request is built by the base
            // class from the unchanged internal XML. ManageCNS runs before the try here too, so
            // smartcard exceptions reach the caller.
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            Beans.Credenziali cred = cm.GetCredenzialiLight(millewin);

            X509Certificate2 cert = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\SanitelCF.cer");
            // The base builder receives the PIN in clear together with the certificate, while the
            // send path encrypts the PIN here in this class.
            Elvetia.NORVATEC.Gate.AnnullaDematServiceReference.AnnullaPrescrittoRichiesta req =
                base.GetMelsarixDematCancellationRequest(xmlExternalCancellation, cred.Pincode, cert);
    
            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object sender, X509Certificate certificate, X509Chain chain,
                                        SslPolicyErrors sslPolicyErrors) {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };

            Elvetia.NORVATEC.Gate.AnnullaDematServiceReference.demAnnullaPrescritto service = new Elvetia.NORVATEC.Gate.AnnullaDematServiceReference.demAnnullaPrescritto();

            string urlTest = this.millewin.GetOpzione(Beans.TipoOpzione.Paziente, "mw_gate\\MELSARIX_urltest_annulla_demat");
            if (string.IsNullOrEmpty(urlTest)) {

                /*URL DI PRODUZIONE*/
                urlTest = "https://demservice.sanita.finanze.it/DemRicettaPrescrittoServicesWeb/services/demAnnullaPrescritto";// Produzione
            }

            service.Url = urlTest;
            if (cred.Password.ToLower() == "cns_mode") {
                this.ManageCNS(((Beans.INorvatecUser)(this.millewin.User)).CodiceFiscale);
                service.ClientCertificates.Add(this.authCert);

            } else {
                //credenziali utente Kit Demat
                NetworkCredential credentialDemat = new NetworkCredential(cred.Username, cred.Password);
                service.Credentials = credentialDemat;
                service.Username = cred.Username;
                service.Password = cred.Password;
            }
            // Cancellation allows 20000 ms, more than the 8000 ms used for send and view.
            service.Timeout = 20000;

            WebRequest.DefaultWebProxy = null;

            WebProxy wProxy = null;
            if (!String.IsNullOrEmpty(cred.ProxyServer)) {
                wProxy = new WebProxy(cred.ProxyServer, true);
                if (!String.IsNullOrEmpty(cred.ProxyUsername) && !String.IsNullOrEmpty(cred.ProxyPassword)) {
                    wProxy.Credentials = new NetworkCredential(cred.ProxyUsername, cred.ProxyPassword);
                } else {
                    wProxy.UseDefaultCredentials = true;
                }
                WebRequest.DefaultWebProxy = wProxy;
            }

            Elvetia.NORVATEC.Gate.AnnullaDematServiceReference.AnnullaPrescrittoRicevuta res;

            ServerResponseStatusTypes stato;

            try {
                res = service.annullaPrescritto(req);
                switch (res.codEsitoAnnullamento) {
                    case "0000"://OK				
                        notifyMessage = internalMessage = string.Empty;
                        // The response uses DateTime.Now, because no server timestamp is read from
                        // the cancellation receipt.
                        xmlInternalResponse = DAO.Millewin.DaoTools.GetXmlInternalResponse(
                                                    string.Empty
                                                  , res.nre
                                                  , DateTime.Now
                                                  , string.Empty
                                                  , string.Empty
                                                  , string.Empty);
                        return ServerResponseStatusTypes.SUCCESSFUL;
                    case "0001"://errore								
                        notifyMessage = string.Empty;
                        foreach (var elencoErrore in res.ElencoErroriRicette)
                            if (!(elencoErrore.codEsito == "0000")) {
                                notifyMessage = notifyMessage +
                                                (string.IsNullOrEmpty(notifyMessage) ?
                                                string.Empty : "\r\n") +
                                                elencoErrore.codEsito + " - " + elencoErrore.esito;
                            }

                        internalMessage = notifyMessage;

                        xmlInternalResponse = DAO.Millewin.DaoTools.GetXmlInternalResponse(
                                                      string.Empty
                                                    , res.nre
                                                    , DateTime.Now
                                                    , string.Empty
                                                    , string.Empty
                                                    , string.Empty);
                        return ServerResponseStatusTypes.SUCCESSFUL_WITH_WARNING;

                    case "9999"://errore non risolvibile
                        // FAILED unless some error in the list has code "1120", which turns the
                        // result into EROGATA. Example: errors "1001" and "1120" give EROGATA,
                        // with both listed in the message.
                        stato = ServerResponseStatusTypes.FAILED;
                        notifyMessage = string.Empty;
                        foreach (var elencoErrore in res.ElencoErroriRicette) {
                            notifyMessage = notifyMessage +
                                            (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\r\n") +
                                            elencoErrore.codEsito + " - " + elencoErrore.esito;
                            if (elencoErrore.codEsito == "1120")
                                stato = ServerResponseStatusTypes.EROGATA;
                        }

                        internalMessage = notifyMessage;
                        xmlInternalResponse = string.Empty;

                        return stato;
                    default:
                        notifyMessage = "Codice Esito del servizio di invio non gestito : " +
                                        res.codEsitoAnnullamento;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = string.Empty;
                        return ServerResponseStatusTypes.FAILED;
                }
            } catch (Exception e) {
                logger.Error("errore demat: " + e.Message, e);
                if (e.Message != null) {

                    // The cached credential is removed before classifying, as in the send path.
                    // The list matches the send path except that there is no "non gestito" branch,
                    // so such messages end as NON_RECOVERABLE_ERROR here.
                    this.glb_params.Parameter.Remove("MelsarixDematCredential");

                    if (e.Message.ToLower().Contains("rejected by policy")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("password scaduta")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_PASSW_EXPIRED;
                        lockCredenziali = true;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("utente scaduto")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("credenziali invalide")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("utente non valido")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("utente disabilitato")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_USER_DISABLED;
                        lockCredenziali = true;

                        this.millewin.SetOpzione(Beans.TipoOpzione.Medico, "sogei_pin", string.Empty);

                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("unauthorized")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("timeout") ||
                               e.Message.ToLower().Contains("timed out")) {

                        internalMessage = e.Message;
                        notifyMessage = DematMelsarixMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusTypes.RECOVERABLE_ERROR;
                    } else if (e.Message.ToLower().Contains("credenziali non presenti")) {

                        internalMessage = e.Message;
                        notifyMessage = e.Message;
                        return ServerResponseStatusTypes.FAILED;
                    } else if (e.Message.ToLower().Contains("element")) {

                        internalMessage = e.Message;
                        notifyMessage = e.Message;
                        return ServerResponseStatusTypes.FAILED;
                    }
                }

                internalMessage = e.Message;
                notifyMessage = DematMelsarixMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusTypes.NON_RECOVERABLE_ERROR;
            } finally {
                // Same logging as the send path, under the "AnnullaPrescrittoDemat" name.
                if (TraceExtension.TraceExtension.XmlRequest != null) {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, this.projectId, "AnnullaPrescrittoDemat", true, ".xml");
                }
                if (TraceExtension.TraceExtension.XmlResponse != null) {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, this.projectId, "AnnullaPrescrittoDemat", true, ".xml");
                }
            }
        }

        /// <summary>
        /// Predicate for Array.Exists that matches an error entry with code "5221".
        /// </summary>
        private static bool GetErrore5221(Elvetia.NORVATEC.Gate.VisualizzaDematServiceReference.erroreRicettaType e) { 
            return e.codEsito == "5221"; 
        }

        /// <summary>
        /// Returns a display string in every case: a state description, a joined error list, an
        /// unhandled-code message or the exception text. cred is used without a null check.
        /// </summary>
        public string CallVisualizationService(string Nre, Beans.Credenziali cred, string cfMedico)
        {
            var messaggio = string.Empty;

            VisualizzaDematServiceReference.VisualizzaPrescrittoRichiesta req = new Elvetia.NORVATEC.Gate.VisualizzaDematServiceReference.VisualizzaPrescrittoRichiesta();
            var pinUtility = (RSACryptoServiceProvider)DAO.Millewin.ManagerProxy.getInstance().CertManager
                                                        .getResourceForNation("SOGEI\\SanitelCF.cer")
                                                        .PublicKey.Key;
            // Encrypts the PIN with the same certificate key as the send path, but takes the
            // doctor's fiscal code from the argument instead of from the current user.
            req.pinCode = GenericUtils.EncryptBase64(pinUtility, cred.Pincode);
            req.cfMedico = cfMedico;
            req.nre = Nre;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object sender, X509Certificate certificate, X509Chain chain,
                                        SslPolicyErrors sslPolicyErrors) {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };

            Elvetia.NORVATEC.Gate.VisualizzaDematServiceReference.demVisualizzaPrescritto service = new Elvetia.NORVATEC.Gate.VisualizzaDematServiceReference.demVisualizzaPrescritto();

            // The test URL comes from PropertiesManager here, while send and cancel read it from
            // an option on millewin.
            string urlTest = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "MELSARIX_urltest_visua_demat");
            if (string.IsNullOrEmpty(urlTest)) {
                /*URL DI PRODUZIONE*/
                urlTest = "https://demservice.sanita.finanze.it/DemRicettaPrescrittoServicesWeb/services/demVisualizzaPrescritto";// Produzione
            }

            logger.Debug("url invio demat: " + urlTest);

            service.Url = urlTest;

            // In "cns_mode" the certificate is looked up for the cfMedico argument, which can
            // differ from the current user's fiscal code.
            if (cred.Password.ToLower() == "cns_mode") {
                this.ManageCNS(cfMedico);
                service.ClientCertificates.Add(this.authCert);

            } else {
                //credenziali utente Kit Demat
                NetworkCredential credentialDemat = new NetworkCredential(cred.Username, cred.Password);
                service.Credentials = credentialDemat;
                service.Username = cred.Username;
                service.Password = cred.Password;

                logger.Debug("Username: " + cred.Username);
            }
            service.Timeout = 8000;
            
            WebRequest.DefaultWebProxy = null;

            WebProxy wProxy = null;
            if (!String.IsNullOrEmpty(cred.ProxyServer)) {
                wProxy = new WebProxy(cred.ProxyServer, true);
                if (!String.IsNullOrEmpty(cred.ProxyUsername) && !String.IsNullOrEmpty(cred.ProxyPassword)) {
                    wProxy.Credentials = new NetworkCredential(cred.ProxyUsername, cred.ProxyPassword);
                } else {
                    wProxy.UseDefaultCredentials = true;
                }
                WebRequest.DefaultWebProxy = wProxy;
            }

            VisualizzaDematServiceReference.VisualizzaPrescrittoRicevuta res;

            try {
                logger.Debug("Chiamata al servizio visuaPrescritto...");
                res = service.visualizzaPrescritto(req);

                // Example: codEsitoVisualizzazione "0000" with statoProcesso "8" returns
                // "Prescrizione in stato: " + NewLine + "8 - Ricetta erogata".
                switch (res.codEsitoVisualizzazione) {
                    case "0000": {

                            string statoProcesso = string.Empty;
                            // States "1" and "2" have an empty description, and unknown states
                            // match no case; both leave the message ending in " - ".
                            switch (res.statoProcesso) {
                                case "1": { statoProcesso = ""; break; }
                                case "2": { statoProcesso = ""; break; }
                                case "3": { statoProcesso = "Ricetta da erogare"; break; }
                                case "4": { statoProcesso = "Ricetta annullata dal prescrittore"; break; }
                                case "5": {
                                        // State "5" is described by whether any error entry has
                                        // code "5221", checked through GetErrore5221. A null error
                                        // list picks the "in corso di erogazione" text.
                                        if (res.ElencoErroriRicette != null && Array.Exists(res.ElencoErroriRicette, GetErrore5221))
                                            statoProcesso = "Ricetta erogata non a carico del SSN";
                                        else
                                            statoProcesso = "Ricetta in corso di erogazione"; break;
                                    }
                                case "6": { statoProcesso = "Ricetta sospesa (La sospensione indica che l’erogazione completa avverrà in un periodo successivo alla presa in carico.)"; break; }
                                case "7": { statoProcesso = "Ricetta erogata parzialmente"; break; }
                                case "8": { statoProcesso = "Ricetta erogata"; break; }
                                case "9": { statoProcesso = "Annullamento ricetta erogata"; break; }
                                case "10": { statoProcesso = "Ricetta farmaceutica scaduta (non erogata entro 30 giorni escluso quello di emissione.)"; break; }
                            }


                            messaggio = "Prescrizione in stato: " + System.Environment.NewLine +
                                       res.statoProcesso + " - " + statoProcesso;
                            
                            return messaggio;
                        }
                    case "0001":



                        messaggio = string.Empty;
                        // Same joining as the send path: "0000" entries are skipped, while for
                        // "9999" below every entry is listed.
                        foreach (var elencoErrore in res.ElencoErroriRicette)
                            if (!(elencoErrore.codEsito == "0000"))
                                messaggio = messaggio +
                                            (string.IsNullOrEmpty(messaggio) ? string.Empty : "\r\n") +
                                            elencoErrore.codEsito + " - " + elencoErrore.esito;
                        return messaggio;
                    case "9999":

                        messaggio = string.Empty;
                        foreach (var elencoErrore in res.ElencoErroriRicette)
                            messaggio = messaggio +
                                        (string.IsNullOrEmpty(messaggio) ? string.Empty : "\r\n") +
                                        elencoErrore.codEsito + " - " + elencoErrore.esito;
                        return messaggio;
                    // Unlike the other cases, this one breaks out instead of returning, so the
                    // message is returned by the last statement after the finally has run.
                    default:
                        messaggio = "Codice Esito del servizio di visualizzazione non gestito : " +
                                    res.codEsitoVisualizzazione;
                        break;
                }

            } catch (Exception e) {
                logger.Error("errore demat: " + e.Message, e);
                // The exception text becomes the returned message; no status is derived and
                // credentials are not locked in this path.
                if (e.Message != null) {
                    messaggio = e.Message;
                }

            } finally {
                if (TraceExtension.TraceExtension.XmlRequest != null) {
                    // Logged under the literal "MELSARIX" rather than projectId, since this path
                    // can run without a queued prescription.
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "MELSARIX", "VisuaPrescrittoDemat", true, ".xml");
                }
                if (TraceExtension.TraceExtension.XmlResponse != null) {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "MELSARIX", "VisuaPrescrittoDemat", true, ".xml");
                }
            }
            // Reached by the default case and by the catch; the other cases return inside the
            // switch.
            return messaggio;
        }

        /// <summary>
        /// Indica se la cancellazione deve avvenire anche in caso di un esito di timeout nella ricezione della risposta 
        /// dall'invio di una prescrizione dematerializzata
        /// </summary>
        /// <returns></returns>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout() {
            // Constant false: a timeout on send does not ask the base for a cancellation.
            return false;
        }

        /// <summary>
        /// Indica se il protocollo univoco risulta essere obbligatorio
        /// per l'invio di una prescrizione NON demat
        /// </summary>
        /// <returns></returns>
        protected override bool IsIupRequiredForRed() {
            return false;
        }

        /// <summary>
        /// Indica se il protocollo univoco risulta essere obbligatorio
        /// per l'invio di una prescrizione dematerializzata
        /// </summary>
        /// <returns></returns>
        protected override bool IsIupRequiredForDemat() {
            return false;
        }

        #region Cancellazione

        /// <summary>
        /// Restituisce l'input document (in gergo gate esterno) della cancellazione partendo 
        /// da quello interno di Millewin (in gergo gate interno)
        /// </summary>
        /// <param name="xmlMwCancellation"></param>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        protected override string GetXmlExternalCancellation(
              string xmlMwCancellation
            , out string notifyMessage
            , out string internalMessage) {

            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // The internal XML is returned as is; CallCancellationService passes it to
            // base.GetMelsarixDematCancellationRequest, which builds the request.
            return xmlMwCancellation;
        }

        /// <summary>
        /// Restituisce un valore di tipo ServerResponseStatus a seconda dell'esito del servizio di
        /// invio/cancellazione alla specifica
        /// </summary>
        /// <param name="xmlExternalCancellation"></param>
        /// <param name="xmlInternalResponse"></param>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        protected override Tools.ServerResponseStatusTypes SendDematCancellation(
            string xmlExternalCancellation
          , DEMAT_BASE.GenesisTypes genesisType
          , out string xmlInternalResponse
          , out string notifyMessage
          , out string internalMessage) {

            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            bool lockCredenziali = false;

            // As for sending, locked credentials end the cancellation with FAILED before any
            // network call.
            if (cm.CredenzialiTSLocked(millewin)) {
                internalMessage = "La cancellazione non sarà inviata perchè le credenziali dell'utente non sono valide.\n" +
                                     "Controllare o rinnovare le stesse se scadute collegandosi al portale Progetto Tessera Sanitaria."
                    ;
                notifyMessage = internalMessage;
                return ServerResponseStatusTypes.FAILED;
            }

            ServerResponseStatusTypes result = this.CallCancellationService(xmlExternalCancellation, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);

            // EROGATA comes from error code "1120" in CallCancellationService. A modal Yes/No box
            // lets the user delete locally anyway: Yes gives SUCCESSFUL_WITH_WARNING, No keeps
            // EROGATA.
            if (result == ServerResponseStatusTypes.EROGATA) {
                if (Utility.TopMostMessageBox
                        .Show("Non è possibile annullare la prescrizione sul server aziendale/regionale, \r\n" +
                              "procedere comunque con la cancellazione in cartella clinica?", "Cancellazione impegnativa",
                               System.Windows.Forms.MessageBoxButtons.YesNo,
                               System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes) {
                    result = ServerResponseStatusTypes.SUCCESSFUL_WITH_WARNING;
                }
            }

            // The lock is written after the dialog, the same way as in SendDematPrescription, so
            // DataExt gets the "_BLOCKED" marker whatever the user answered.
            if (lockCredenziali) {
                //memorizza in opzione ale_cre_bloccata della tabella opzione
                this.cm.LockCredenzialiTS(millewin);
                //memorizza in NDO 
                var parameters = QueueUtils.DecodeParameters(this.prescriptionRow.DataExt);
                QueueUtils.AddParameter(parameters, "lockCredenziali", "sogei_pwd");
                QueueUtils.AddParameter(parameters, "sogei_pwd", "_BLOCKED");
                this.prescriptionRow.DataExt = QueueUtils.EncodeParameters(parameters);
            }

            return result;
        }

        #endregion

        #region SmartCard

        /// <summary>
        /// Order matters: reader and card presence are checked first and throw if absent, even when
        /// a certificate is cached. The certificate then comes from glb_params "authCert", the
        /// authCert field, or ImpostaCertificato, and is stored back in glb_params.
        /// </summary>
        private void ManageCNS(string cfMedico) {
            if (this.scm == null) {
                this.scm = SmartcardManager.GetManager();
            }

            if (LettoreSmartCardAssente()) {
                throw new Exception("Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione.");
            }

            if (SmartCardAssente()) {
                throw new Exception("CNS assente o non inserita correttamente.");
            }

            // An entry in glb_params takes precedence over the instance field and returns at once,
            // so the Add below is skipped and does not hit a duplicate key.
            if (this.glb_params != null && this.glb_params.Parameter.ContainsKey("authCert")) {
                this.authCert = (X509Certificate2)this.glb_params.Parameter["authCert"];
                return;
            } else {
                // A certificate already held in the field, whether from an earlier call or the
                // AuthCert setter, is kept without asking the user again.
                if (this.authCert == null) {
                    this.authCert = this.ImpostaCertificato(cfMedico, ref this._pinSmartCard);
                }
            }

            // Shares the certificate through glb_params, so later calls, and other holders of the
            // same glb_params, reuse it without the selection dialog.
            if (this.glb_params != null) {
                this.glb_params.Parameter.Add("authCert", this.authCert);
            }
        }

        public bool SmartCardAssente() {
            return (this.scm.isAnySmartCardInserted() == false);
        }

        /// <summary>
        /// Any reader listed by the manager counts as present; a reader with no card is caught by
        /// SmartCardAssente instead.
        /// </summary>
        public bool LettoreSmartCardAssente() {
            if (this.scm.ListReaders().Count == 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a fiscal code to a certificate through a "&lt;codice fiscale&gt;_aut.tmp" file
        /// under CNS_CERT, a path relative to the working directory. The file holds the serial
        /// number of the certificate picked in the GUI.
        /// </summary>
        private X509Certificate2 ImpostaCertificato(string codiceFiscaleOperatore, ref String pinSmartCard) {
            X509Certificate2 cert;

            string serialNumber = string.Empty;

            // Only on the first use for a fiscal code is the user asked to pick a certificate; its
            // serial number is saved so later runs skip the dialog.
            if (!new FileInfo("SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp").Exists) {
                X509Certificate2 selectedCert = CertificateManager.GetCertificateWithGui(default(enTipoCertificato?));
                //creo la directory di base per i cache sulla CNS
                System.IO.Directory.CreateDirectory(@"SOGEI\CNS_CERT\");
                System.IO.File.WriteAllText("SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp",
                                            selectedCert.SerialNumber);
            }
            try {

                // A read failure is swallowed and leaves serialNumber empty, so the store lookup
                // below gets an empty serial.
                serialNumber = System.IO.File.ReadAllText(
                                           "SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp");
            } catch (Exception) {
            }

            // The certificate is always reloaded from the store by serial number, even right after
            // the GUI selection.
            cert = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceFromStore(serialNumber, false);
            // The PIN form runs only while the ref value is empty. Since ManageCNS passes
            // _pinSmartCard, the entered PIN is kept in that field for the instance.
            if (string.IsNullOrEmpty(pinSmartCard)) {
                pinSmartCard = CertificateManager.setPinForm(cert, codiceFiscaleOperatore, "SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp");
            }
            return cert;
        }
        #endregion
    }
}
