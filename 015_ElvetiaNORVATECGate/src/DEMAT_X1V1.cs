/*
 * Sends electronic prescriptions and their cancellations through an X1V1.IAslDocumentService and
 * turns the replies into a ServerResponseStatusType plus a user message (notifyMessage) and a log
 * message (internalMessage). Init must run first, because every login and send call goes through
 * the PrescriptionService it sets. The overrides pick a route from two inherited values: the
 * prescription's Concesso_ssn flag and responseMetadata.DataSetVersion. For a send,
 * ParseFaultException first turns a SOAP fault in the reply into an exception, which
 * ManageX1V1GatewayBaseException or a catch block maps to a status. A reply with no fault is read
 * into an InvioPrescrittoRicevuta or AnnullaPrescrittoRicevuta, whose outcome code chooses the
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Beans.Commons;
using DAO.Millewin;
using System.Xml;
using System.Xml.Schema;
using Eu.Teltaza.MilleCommons.Utility;
using System.IO;
using System.Text.RegularExpressions;
using Eu.Teltaza.MilleDemat.AnnullaDematServiceReference;
using InvioPrescrittoRicevuta = Eu.Teltaza.MilleDemat.InvioDematServiceReference.InvioPrescrittoRicevuta;
using erroreRicettaType = Eu.Teltaza.MilleDemat.InvioDematServiceReference.erroreRicettaType;
using comunicazioneType = Eu.Teltaza.MilleDemat.InvioDematServiceReference.comunicazioneType;

using System.Web.Services.Protocols;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Gateway adapter for electronic prescriptions and their cancellations. When the SSN flag is
    /// "n" and the dataset version starts with DATASETVERSIONE, work is left to the base DEMAT_MELSARIX
    /// paths. Otherwise requests go through the X1V1 PrescriptionService and its XML receipts are
    /// mapped here.
    /// </summary>
    public class DEMAT_X1V1 : Eu.Teltaza.MilleDemat.DEMAT_MELSARIX
    {
        /// <summary>
        /// Null until Init runs. Init either reuses the instance stored in the session parameters
        /// or creates one and stores it there. The login and send methods below use it without
        /// checking for null.
        /// </summary>
        protected X1V1.IAslDocumentService PrescriptionService;
        /// <summary>
        /// Module tag passed to every MsgDbg debug call in this class.
        /// </summary>
        private const string DEBUG_MODULE = "DEMAT_X1V1";


        /// <summary>
        /// Picks the service in three ways, in order of preference: an instance already stored
        /// under PARAMETRO_OGGETTO_GESTIONE, a type named under
        /// PARAMETRO_COMPLETO_TIPO_CLASSE_RIFERIMENTO and created by reflection, or a default
        /// X1V1.X1V1. The last two store the new instance under PARAMETRO_OGGETTO_GESTIONE, so a
        /// later Init with the same dictionary takes the first branch. Any exception is logged at
        /// Warning level and thrown again.
        /// </summary>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            try
            {
                // Runs before the lookups below, which read this.sessionParameters and
                // utenteCorrente rather than the method argument.
                base.Init(projectId, sessionParameters);

                // Set on every Init, whichever of the three service branches follows.
                asyncNorvatecQueueManagment = true;

                if (this.sessionParameters.ContainsKey(MillecoreMessages.X1V1.PARAMETRO_OGGETTO_GESTIONE))
                {
                    PrescriptionService = (X1V1.IAslDocumentService)this.sessionParameters[MillecoreMessages.X1V1.PARAMETRO_OGGETTO_GESTIONE];
                }
                else if (this.sessionParameters.ContainsKey(MillecoreMessages.X1V1.PARAMETRO_COMPLETO_TIPO_CLASSE_RIFERIMENTO))
                {
                    string classeReflection = (string)this.sessionParameters[MillecoreMessages.X1V1.PARAMETRO_COMPLETO_TIPO_CLASSE_RIFERIMENTO];

                    // The full type name is NAMESPACE_X1V1 joined directly to the configured class
                    // name, so the configured value must complete that prefix exactly.
                    // Assembly.GetType returns null for a name not found in the interface's
                    // assembly. Activator.CreateInstance then throws, and the catch below logs the
                    // error and throws again.
                    var type = typeof(X1V1.IAslDocumentService).Assembly.GetType(MillecoreMessages.X1V1.NAMESPACE_X1V1 + classeReflection);
                    PrescriptionService = (X1V1.IAslDocumentService)Activator.CreateInstance(type);
                    // Add cannot clash with an existing key here, because this branch runs only
                    // when PARAMETRO_OGGETTO_GESTIONE is absent.
                    this.sessionParameters.Add(MillecoreMessages.X1V1.PARAMETRO_OGGETTO_GESTIONE, PrescriptionService);
                }
                else
                {
                    PrescriptionService = new X1V1.X1V1();
                    this.sessionParameters.Add(MillecoreMessages.X1V1.PARAMETRO_OGGETTO_GESTIONE, PrescriptionService);
                }

               
                // Runs after any of the three branches, so a reused instance is initialised again
                // with the current project and the user's region code. utenteCorrente must already
                // be set at this point.
                PrescriptionService.Init(projectId, utenteCorrente.CodiceRegione);

               
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(MillecoreMessages.DEMAT_X1V1.ECCEZIONE + ex.Message, LogLevel.Warning, DEBUG_MODULE, MillecoreMessages.X1V1.SOURCE, 105);
                // Logged with the Warning level, then thrown again so that Init fails for its
                // caller.
                throw ex;
            }

        }
        #region demat_melsarix

        /// <summary>
        /// Trims and lower-cases the flag before comparing. " N " and "n" both mean no login, and
        /// any other value asks for one. A null Concesso_ssn throws.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return !(prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n");
        }

        /// <summary>
        /// Every prescription is accepted here; there is no check on its content.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription)
        {
            return true;
        }

        /// <summary>
        /// A rejected prescription is never routed to print-only handling by this gateway.
        /// </summary>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return false;
        }


        /// <summary>
        /// Uses the same test on Concesso_ssn as IsIupRequiredForDemat, inverted, so exactly one of
        /// the two returns true for any non-null flag.
        /// </summary>
        protected override bool IsIupRequiredForRed()
        {
            return prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n";
        }

        /// <summary>
        /// True for every flag value except a trimmed, lower-cased "n".
        /// </summary>
        protected override bool IsIupRequiredForDemat()
        {
            return !(prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n");
        }

        /// <summary>
        /// A prescription timeout always asks for a cancellation.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return true;
        }

        /// <summary>
        /// Passes straight to the inherited core method with the same out parameters.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            return GetIupForDematPrescriptionCore(out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Server name constant that the base class uses for this gateway.
        /// </summary>
        protected override string GetNomeServer()
        {
            return MillecoreMessages.X1V1.NOME_DEMAT_X1V1;
        }

        /// <summary>
        /// The base mapping runs only when both conditions hold. For example, a flag of "S" goes to
        /// the X1V1 stylesheet whatever the dataset version is. A flag of "n" whose version does
        /// not start with DATASETVERSIONE also goes there.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            if ((prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n") &&
                responseMetadata.DataSetVersion.StartsWith(MillecoreMessages.X1V1.DATASETVERSIONE))
            {
                return base.GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);
            }
            else
            {
                return GetXmlExternalPrescriptionCore(xmlMwPrescription, out notifyMessage, out internalMessage);

            }

        }

        /// <summary>
        /// Applies the X1V1 stylesheet to the internal prescription XML, stores the result in the
        /// inherited xmlExternalPrescription field and returns that field. Exceptions are logged
        /// and not thrown again. After a failure the method returns whatever the field already
        /// held, because the failed transform did not assign it. Both out messages are always
        /// empty.
        /// </summary>
        protected string GetXmlExternalPrescriptionCore(string xmlMwPrescription,
                                                        out string notifyMessage,
                                                        out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            try
            {
                // Times only the XSL transform. The elapsed milliseconds are written to the info
                // log.
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();

                // Gets the stylesheet by its resource name and applies it with the manager's
                // shared XmlResolver, so any includes or imports resolve through that resolver.
                Type typeXslt = MilleUtils.GetXsl("DEMAT.XML2MEFXX.X1V1.WebGate.xsl");
                xmlExternalPrescription = MilleUtils.TransformXml(xmlMwPrescription, typeXslt, ManagerProxy.getInstance().XmlResolver);

                sw.Stop();

                LogInfo("Durata Mapping MW<->MELSARIX:" + sw.ElapsedMilliseconds.ToString() + "ms");
            }
            catch (Exception ex)
            {
                // Writes both a debug message and an error log entry, then falls through to return
                // the field.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Error:" + ex.Message, LogLevel.Warning, DEBUG_MODULE, "GetXmlExternalPrescriptionCore", 240);
                LogError(ex.Message, ex, String.Empty);
            }
            return xmlExternalPrescription;

        }

        /// <summary>
        /// Uses the same two-condition test as GetXmlExternalPrescription. Only when both hold does
        /// the base class build the cancellation.
        /// </summary>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {

            if ((prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n") &&
                responseMetadata.DataSetVersion.StartsWith(MillecoreMessages.X1V1.DATASETVERSIONE))
            {
                return base.GetXmlExternalCancellation(xmlMwCancellation, out notifyMessage, out internalMessage);
            }
            else
            {
                return GetXmlExternalCancellationCore(xmlMwCancellation, out notifyMessage, out internalMessage);

            }

        }

        /// <summary>
        /// Builds the cancellation directly from the internal cancellation XML, passing empty
        /// pincode and certificate values. That XML must therefore already contain melsarix Pincode
        /// and NRE elements.
        /// </summary>
        protected string GetXmlExternalCancellationCore(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return GetMelsarixDematCancellationRequestString(xmlMwCancellation, string.Empty, string.Empty);
        }

        /// <summary>
        /// Builds an NRECancellationRequest in the melsarix namespace. Signature is empty; Pincode and
        /// NRE are copied from the source document. A source with no Pincode or NRE node throws.
        /// </summary>
        protected string GetMelsarixDematCancellationRequestString(string xmlExternalPrescription, string pincode, string certificate)
        {

            // The source is parsed only to copy values out of it. The request is built in a
            // separate, new document.
            XmlDocument dsDematXmlDoc = new XmlDocument();
            dsDematXmlDoc.LoadXml(xmlExternalPrescription);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(dsDematXmlDoc.NameTable);
            // XPath cannot match elements in a default namespace without a prefix, so the melsarix
            // URI is bound to a prefix for the lookups below.
            nsmgr.AddNamespace("melsarix", "urn:melsarix:dpcm:2010:melsarix:0_2");

            XmlDocument xmlCancDematXmlDoc = new XmlDocument();
            XmlSchema xmlCancDematXSchema = new XmlSchema();
            xmlCancDematXSchema.Namespaces.Add("melsarix", "urn:melsarix:dpcm:2010:melsarix:0_2");
            // The schema only registers the namespace on the document; nothing below validates
            // against it.
            xmlCancDematXmlDoc.Schemas.Add(xmlCancDematXSchema);

            // The empty prefix makes the melsarix URI the default namespace of the root. The
            // children are created with the same URI, so they carry no prefix and declare no
            // namespace of their own.
            XmlElement dematCancellationXmlElement = xmlCancDematXmlDoc.CreateElement("", "NRECancellationRequest", "urn:melsarix:dpcm:2010:melsarix:0_2");
            xmlCancDematXmlDoc.AppendChild(dematCancellationXmlElement);

            // Always written, even though it is empty, so that the request has the Signature,
            // Pincode, NRE element order.
            XmlElement signatureXmlNode = xmlCancDematXmlDoc.CreateElement("Signature", "urn:melsarix:dpcm:2010:melsarix:0_2");
            signatureXmlNode.InnerText = String.Empty;
            dematCancellationXmlElement.AppendChild(signatureXmlNode);

            XmlElement pincodeNode = xmlCancDematXmlDoc.CreateElement("Pincode", "urn:melsarix:dpcm:2010:melsarix:0_2");
            // "//" takes the first Pincode anywhere in the source, in document order. If there is
            // none, SelectSingleNode returns null and reading InnerText throws.
            pincodeNode.InnerText = dsDematXmlDoc.SelectSingleNode("//melsarix:Pincode", nsmgr).InnerText;
            dematCancellationXmlElement.AppendChild(pincodeNode);

            XmlElement nreNode = xmlCancDematXmlDoc.CreateElement("NRE", "urn:melsarix:dpcm:2010:melsarix:0_2");
            // Same rule as Pincode: the first NRE found is used, and a missing one throws.
            nreNode.InnerText = dsDematXmlDoc.SelectSingleNode("//melsarix:NRE", nsmgr).InnerText;
            dematCancellationXmlElement.AppendChild(nreNode);

            // No XmlDeclaration node was added, so the string holds only the
            // NRECancellationRequest element and its three children.
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            XmlTextWriter dsDematXmlWriter = new XmlTextWriter(stringWriter);
            xmlCancDematXmlDoc.WriteTo(dsDematXmlWriter);
            return stringWriter.ToString();
        }
        #endregion


        /// <summary>
        /// Public entry point for login. Errors from LoginIfNeeded are logged under this method's
        /// name and thrown again unchanged. A false result from a credential problem is passed
        /// through.
        /// </summary>
        protected override bool Login(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            try
            {
                return LoginIfNeeded(out notifyMessage, out internalMessage);
            }
            catch (Exception ex)
            {
                LogError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message, null, String.Empty);
                throw;
            }
        }

        /// <summary>
        /// Logs in only when the service reports the session as expired for the prescription
        /// holder's fiscal code. Otherwise it returns true at once, and both messages stay empty.
        /// </summary>
        private bool LoginIfNeeded(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            try
            {
                // A Buonoacquisto user only produces a debug message. The login check below still
                // runs for that user.
                if (utenteCorrente.Tipo == TipoUtente.Buonoacquisto)
                {
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(MillecoreMessages.X1V1.MSG_USERS_BUONO, LogLevel.Debug, DEBUG_MODULE, LoggingMessages.ANOM_MILLEDEMAT, 398);
                }

                bool retVal;

                string usernameIntestatario = credenzialiPerDemat.CodiceFiscaleIntestatario;

                // The expiry check is keyed on CodiceFiscaleIntestatario, while the login itself
                // uses the Username and Password of credenzialiPerDemat.
                if (PrescriptionService.IsLoginExpired(usernameIntestatario))
                {
                    retVal = Login(usernameIntestatario, null, out notifyMessage, out internalMessage);
                }
                else
                {
                    retVal = true;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                LogError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message, null, String.Empty);
                throw;
            }
        }

        /// <summary>
        /// Uses credenzialiPerDemat when no credentials are given. With an empty password it sets
        /// the "credentials not entered" messages and returns false without calling the service.
        /// Any LoginFull result other than OK is raised as X1V1LoginException and handled by the
        /// catch below. That catch fills both messages and returns false rather than throwing.
        /// Other exceptions are logged and thrown again.
        /// </summary>
        private bool Login(string username, Credentials credentials, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            try
            {
                if (credentials == null)
                {
                    credentials = credenzialiPerDemat;
                }

                if (!String.IsNullOrEmpty(credentials.Password))
                {
                    // LoginFull is called only when a password is present.
                    X1V1.LoginResponse retVal = PrescriptionService.LoginFull(credentials.Username, credentials.Password);

                    bool esito = (retVal == X1V1.LoginResponse.OK);
                    if (esito)
                    {
                        return esito;
                    }
                    else
                    {
                        // Thrown so that the catch below can turn the LoginResponse into a user
                        // message in one place.
                        throw new X1V1.X1V1LoginException(retVal, retVal.ToString());
                    }
                }

                // Reached only when the password is null or empty.
                notifyMessage = X1V1.X1V1Common.GetUserMessage_CredNotEntered(projectId, string.Empty);
                internalMessage = "Credenziali non immesse";
                return false;
            }
            catch (X1V1.X1V1LoginException exl)
            {
                string userMessage = string.Empty;

                // These three responses also set RequestedActionEmptyCredentials, which asks for
                // new credentials. Every other response gets only the generic connection message.
                // In both cases internalMessage holds the exception text and the method returns
                // false.
                if (exl.ErrorType == X1V1.LoginResponse.AutenticazioneFallita ||
                    exl.ErrorType == X1V1.LoginResponse.PasswordScaduta ||
                    exl.ErrorType == X1V1.LoginResponse.UtenteBloccato)
                {
                    responseMetadata.RequestedActionEmptyCredentials = true;
                    switch (exl.ErrorType)
                    {
                        case X1V1.LoginResponse.PasswordScaduta:
                            userMessage = X1V1.X1V1Common.GetUserMessage_PasswordExpired(projectId, string.Empty);
                            break;
                        case X1V1.LoginResponse.AutenticazioneFallita:
                            userMessage = X1V1.X1V1Common.GetUserMessage_CredNotValid(projectId, string.Empty);
                            break;
                        case X1V1.LoginResponse.UtenteBloccato:
                            userMessage = X1V1.X1V1Common.GetUserMessage_AccountLocked(projectId, string.Empty);
                            break;
                    }
                }
                else
                {
                    // Fixed text for any login failure not listed above, for example a server or
                    // network problem reported by the service.
                    userMessage = "Errore di connessione con il server demat";
                }
                notifyMessage = userMessage;
                internalMessage = exl.Message;

                LogError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + exl.Message, null, String.Empty);

                return false;
            }
            catch (Exception ex)
            {
                LogError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message, null, String.Empty);
                throw;
            }
        }

        /// <summary>
        /// When the flag is "n" and the dataset version matches, locked credentials refuse the
        /// request without any call. Otherwise the inherited CallPrescriptionService sends it, and
        /// a request to lock credentials is copied to responseMetadata. Every other case goes to
        /// SendDematPrescriptionCore.
        /// </summary>
        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            bool alsoLockCredentials;

            if ((prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n") &&
                responseMetadata.DataSetVersion.StartsWith(MillecoreMessages.X1V1.DATASETVERSIONE))
            {
                xmlInternalResponse = string.Empty;

                // Checked before any network call, so a locked account never reaches the service
                // on this route.
                if (IsCredenzialiLocked(credenzialiPerDemat))
                {
                    internalMessage = MillecoreMessages.X1V1.MSG_LOCKATO;
                    notifyMessage = internalMessage;

                    // Both messages hold the same lock text here.
                    return ServerResponseStatusType.ServerRefusesTransaction;
                }
                else
                {

                    var serverResponse = CallPrescriptionService(xmlExternalPrescription, out alsoLockCredentials, out xmlInternalResponse, out notifyMessage, out internalMessage);

                    // Only ever set to true here; a response without the lock request leaves any
                    // earlier value in place.
                    if (alsoLockCredentials)
                    {
                        responseMetadata.RequestedActionLockCredentials = true;
                    }

                    return serverResponse;
                }
            }
            else
            {
                return SendDematPrescriptionCore(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);

            }
        }



        /// <summary>
        /// Rebuilds responseMetadata.RegionalParameters through X1V1Common.GetParametriFull and
        /// reads USERNAME and PASSWORD from the result. It then calls the eight-argument private
        /// overload. That call is positional: the overload receives the fiscal-code keyword as
        /// username, userName as pwd, the XML as prescriptionData, the password as ssnId and
        /// NreForDemat as prescriptionOperatorTaxCode.
        /// </summary>
        public ServerResponseStatusType SendDematPrescriptionCore(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string operazione = projectId;

            string certificateFiscalCodeKeyword;
            // A cancellation uses the "CFMedicoCertificato" keyword, and everything else uses
            // "CFMedicoFirmatario".
            if (readOnlyMetadata.IsCancellation)
            {
                certificateFiscalCodeKeyword = "CFMedicoCertificato";
            }
            else
            {
                certificateFiscalCodeKeyword = "CFMedicoFirmatario";
            }

            // Taken from readOnlyMetadata.NreForDemat. It ends up in the receipt's nre field,
            // through the private overload.
            string cfMedicoCertificato = readOnlyMetadata.NreForDemat;
            string cfMedicoFirmatario = paziente.GetXmlMw_Publ_Paziente_TRUE(firmatarioRicetta);

            // The current parameters are encoded and decoded into the form GetParametriFull
            // accepts. Its result is converted back and replaces RegionalParameters, so the reads
            // below see the rebuilt set. RegionalParameters must be non-null when this runs.
            responseMetadata.RegionalParameters = X1V1.X1V1Common.GetParametriFull(responseMetadata.RegionalParameters.EncodeToParamsXml().DecodeParameters(), true, operazione, xmlExternalPrescription, DAO.Millewin.DaoTools.DocumentTypes.RichiestaDemat, intestatarioRicetta, cfMedicoFirmatario).EncodeParameters().DecodeFromParamsXml();

            // Read after the rebuild, so these reflect what GetParametriFull returned, not what
            // was stored before.
            string userName = responseMetadata.RegionalParameters.GetParameter("USERNAME");
            string pwd = responseMetadata.RegionalParameters.GetParameter("PASSWORD");

            return SendDematPrescription(certificateFiscalCodeKeyword, userName, xmlExternalPrescription, pwd, cfMedicoCertificato, out xmlInternalResponse, out notifyMessage, out internalMessage);


        }

        /// <summary>
        /// Sends one document and turns the reply into a status. First the reply is parsed and
        /// checked for a SOAP fault. Then its receipt is read, its DM016/DM018/DM020/DM022 messages
        /// are collected, and the codEsitoInserimento value picks the outcome. Gateway faults go to
        /// ManageX1V1GatewayBaseException. Any other exception becomes NoServerResponse when it
        /// looks like a timeout, and ServerAcceptTransaction otherwise.
        /// </summary>
        private ServerResponseStatusType SendDematPrescription(string username, string pwd, string prescriptionData, string ssnId, string prescriptionOperatorTaxCode, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {

            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            xmlInternalResponse = string.Empty;

            try
            {
                // The reply must be well-formed XML. If it is not, LoadXml throws XmlException,
                // which is handled by the general catch below.
                string sendDocumentReturn = PrescriptionService.SendDocument(username, pwd, prescriptionData, ssnId, string.Empty);


                XmlDocument doc = new XmlDocument();
                doc.LoadXml(sendDocumentReturn);
                // Runs before the receipt is read. A fault reply becomes an exception here and
                // never reaches GetPrescrittoRicevuta.
                ParseFaultException(doc);

                InvioPrescrittoRicevuta prescrizioneRichiesta = GetPrescrittoRicevuta(sendDocumentReturn);

                // GetPrescrittoRicevuta does not fill nre, so the receipt's NRE is always the
                // value passed in by the caller.
                prescrizioneRichiesta.nre = prescriptionOperatorTaxCode;
                string esito = string.Empty;
                string esitoDescrizione = string.Empty;
                string nreProvvisorio = string.Empty;
                string amendmentReason = string.Empty;

                // GetPrescrittoRicevuta fills ElencoComunicazioni only when PrescrittoRicevuta has
                // xsi:nil containing "true", so the list can be null. Codes not listed below are
                // ignored. If a code appears twice, the later message replaces the earlier one.
                if (prescrizioneRichiesta.ElencoComunicazioni != null)
                {
                    foreach (comunicazioneType comunicazione in prescrizioneRichiesta.ElencoComunicazioni)
                    {
                        switch (comunicazione.codice)
                        {
                            case "DM016":
                                // Line breaks are removed from DM016 and DM018 messages only;
                                // DM020 and DM022 are kept as sent.
                                esito = comunicazione.messaggio.Replace("\r\n", string.Empty);
                                break;
                            case "DM018":
                                esitoDescrizione = comunicazione.messaggio.Replace("\r\n", string.Empty);
                                break;
                            case "DM020":
                                nreProvvisorio = comunicazione.messaggio;
                                break;
                            case "DM022":
                                amendmentReason = comunicazione.messaggio;
                                break;
                        }
                    }
                }

                Dictionary<string, string> elencoComunicazioni = new Dictionary<string, string>();
                // The DM020 text is stored under
                // KEY_MOTIVO_RIFIUTO_PRESCRIZIONE_MEDICA_DI_RETTIFICA and the DM022 text under
                // KEY_MOTIVO_RETTIFICA_RICETTA. Both keys are always present, with empty strings
                // when the reply had no such message.
                elencoComunicazioni.Add(MillecoreMessages.X1V1.KEY_MOTIVO_RIFIUTO_PRESCRIZIONE_MEDICA_DI_RETTIFICA, nreProvvisorio);
                elencoComunicazioni.Add(MillecoreMessages.X1V1.KEY_MOTIVO_RETTIFICA_RICETTA, amendmentReason);

                System.DateTime dat;

                // GetPrescrittoRicevuta sets "0" when there are no errors, "48" when the nil
                // receipt has errors and "49" for the other receipt form. When the reply has no
                // PrescrittoRicevuta element, the code stays null and the default case runs.
                // Concatenating null gives the text "Errore con codice " with nothing after it.
                switch (prescrizioneRichiesta.codEsitoInserimento)
                {
                    case "0":
                        internalMessage = string.Empty;
                        notifyMessage = string.Empty;
                        // dataInserimento comes from DateTime.Now.ToShortDateString, whose format
                        // depends on the culture. When it does not match dd/MM/yyyy, TryParseExact
                        // fails and dat is DateTime.MinValue, which is what then goes into the
                        // response.
                        System.DateTime.TryParseExact(prescrizioneRichiesta.dataInserimento, "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out dat);
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(prescrizioneRichiesta.codAutenticazione, prescrizioneRichiesta.nre, dat, String.Empty, esitoDescrizione, esito, elencoComunicazioni);
                        return ServerResponseStatusType.DematSuccessful;

                    case "48":
                        notifyMessage = string.Empty;
                        // The list is accepted but its errors become the user message. Code 615 is
                        // left out of it. For example, errors 615-a, 101-b and 102-c give
                        // "101-b|102-c". If 615 is the only error, notifyMessage stays empty even
                        // though the status is a warning.
                        foreach (erroreRicettaType erroreRicetta in prescrizioneRichiesta.ElencoErroriRicette)
                        {
                            if (erroreRicetta.codEsito != "615")
                            {
                                notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "|") + erroreRicetta.codEsito + "-" + erroreRicetta.esito;
                            }
                        }
                        internalMessage = notifyMessage;
                        System.DateTime.TryParseExact(prescrizioneRichiesta.dataInserimento, "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out dat);
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(prescrizioneRichiesta.codAutenticazione, prescrizioneRichiesta.nre, dat, String.Empty, esitoDescrizione, esito, elencoComunicazioni);
                        return ServerResponseStatusType.DematSuccessfulWithWarnings;

                    case "49":
                        notifyMessage = string.Empty;
                        // Every error is listed here, 615 included, joined with "|". The response
                        // XML is left empty because the prescription was refused.
                        foreach (erroreRicettaType erroreRicetta in prescrizioneRichiesta.ElencoErroriRicette)
                        {
                            notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "|") + erroreRicetta.codEsito + "-" + erroreRicetta.esito;
                        }
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";

                        return ServerResponseStatusType.ServerRefusesTransaction;

                    default:
                        // The raw outcome code appears in both messages, so unknown codes can be
                        // traced in the logs.
                        notifyMessage = "Errore con codice " + prescrizioneRichiesta.codEsitoInserimento;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";

                        return ServerResponseStatusType.ServerRefusesTransaction;
                }


            }
            catch (X1V1.X1V1GatewayBaseException exb)
            {
                // Faults raised by ParseFaultException arrive here. ssnId is passed on as
                // parametroChiamataAsl, and ManageX1V1GatewayBaseException compares it with
                // VALORE_PARAMETRO_CHIAMATA_PRESCRIZIONE.
                return ManageX1V1GatewayBaseException(exb, ssnId, out notifyMessage, out internalMessage);
            }
            catch (Exception ex)
            {
                // A SoapException from ParseFaultException also lands here, because it is not an
                // X1V1GatewayBaseException. The full exception text, with its stack trace, goes to
                // the error log.
                LogError("Eccezione in sendDocumentCore - Message:" + ex.ToString(), null, String.Empty);

                if (ex.Message != null)
                {
                    // Looks for "timeout", ignoring case, in the message and in up to two levels
                    // of inner exceptions. For example, a web exception that wraps a socket
                    // timeout matches through its first inner exception.
                    Regex reg = new Regex("timeout", RegexOptions.IgnoreCase);
                    if (reg.IsMatch(ex.Message) ||
                        (ex.InnerException != null && reg.IsMatch(ex.InnerException.Message)) ||
                        (ex.InnerException != null && ex.InnerException.InnerException != null && reg.IsMatch(ex.InnerException.InnerException.Message)))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematX1V1Message.MSG_TIMEOUT_ERROR;
                        return ServerResponseStatusType.NoServerResponse;
                    }
                }
                internalMessage = ex.Message;
                notifyMessage = DematX1V1Message.MSG_UNEXPECTED_ERROR_PRESCRIPTION;
                // Anything else is reported as accepted, with the unexpected-error message shown
                // to the user.
                return ServerResponseStatusType.ServerAcceptTransaction;
            }
        }

        /// <summary>
        /// Reads the first PrescrittoRicevuta element that has no namespace. When there is none, it
        /// returns an object whose fields are all unset. Otherwise the element must have an xsi:nil
        /// attribute: the attribute indexer returns null for a missing one, and reading Value then
        /// throws. Both branches set dataInserimento to the local current date and fill the error
        /// list from errore elements' codEsito and esito attributes.
        /// </summary>
        private InvioPrescrittoRicevuta GetPrescrittoRicevuta(string xmlDoc)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlDoc);

            XmlNode nodePrescrittoRicevuta = doc.DocumentElement.SelectSingleNode("//PrescrittoRicevuta");

            InvioPrescrittoRicevuta inv = new InvioPrescrittoRicevuta();

            if (nodePrescrittoRicevuta != null)
            {
                // When xsi:nil contains "true", the receipt also carries codAutenticazione and
                // comunicazione elements. Its outcome is "48" if any errore element exists and "0"
                // otherwise. Any other value skips those reads and always gives "49".
                if (nodePrescrittoRicevuta.Attributes["xsi:nil"].Value.Contains("true"))
                {
                    // The codAutenticazione child is required on this branch; if it is missing,
                    // reading InnerText throws.
                    inv.codAutenticazione = nodePrescrittoRicevuta.SelectSingleNode("codAutenticazione").InnerText;

                    XmlNodeList comu = nodePrescrittoRicevuta.SelectNodes("comunicazione");
                    comunicazioneType[] x = new comunicazioneType[comu.Count];

                    for (int j = 0; j < comu.Count; j++)
                    {
                        XmlNode node = comu[j];
                        x[j] = new comunicazioneType();
                        // Each comunicazione takes its code from the codice attribute and its text
                        // from a messaggio child element. Both must be present.
                        x[j].codice = node.Attributes["codice"].Value;
                        x[j].messaggio = node.SelectSingleNode("messaggio").InnerText;
                    }

                    inv.ElencoComunicazioni = x;

                    XmlNodeList errori = nodePrescrittoRicevuta.SelectNodes("errore");
                    erroreRicettaType[] err = new erroreRicettaType[errori.Count];

                    // Runs j from 1 to Count and writes at j - 1, so it covers indexes 0 to Count
                    // - 1 like an ordinary loop.
                    for (int j = 1; j <= errori.Count; j++)
                    {
                        XmlNode nn = errori[j - 1];
                        err[j - 1] = new erroreRicettaType();
                        err[j - 1].codEsito = nn.Attributes["codEsito"].Value;
                        err[j - 1].esito = nn.Attributes["esito"].Value;
                    }

                    inv.ElencoErroriRicette = err;
                    // Set from the local clock, not from the reply. The caller parses it back with
                    // a fixed day-first format.
                    inv.dataInserimento = System.DateTime.Now.ToShortDateString();

                    if (err.Length != 0)
                    {
                        inv.codEsitoInserimento = "48";
                    }
                    else
                    {
                        inv.codEsitoInserimento = "0";
                    }
                }
                else
                {
                    // This branch always yields outcome "49", even when it finds no errore
                    // elements, in which case the error list is an empty array.
                    XmlNodeList errori = nodePrescrittoRicevuta.SelectNodes("errore");
                    erroreRicettaType[] err = new erroreRicettaType[errori.Count];

                    for (int j = 1; j <= errori.Count; j++)
                    {
                        XmlNode nn = errori[j - 1];
                        err[j - 1] = new erroreRicettaType();
                        err[j - 1].codEsito = nn.Attributes["codEsito"].Value;
                        err[j - 1].esito = nn.Attributes["esito"].Value;
                    }

                    inv.ElencoErroriRicette = err;
                    inv.dataInserimento = System.DateTime.Now.ToShortDateString();
                    inv.codEsitoInserimento = "49";
                }
            }
            return inv;
        }

        #region demat cancellation

        /// <summary>
        /// Uses the same route test and locked-credentials check as SendDematPrescription, but with
        /// the inherited CallCancellationService overload that reports alsoLockCredentials. Every
        /// other case uses the four-argument CallCancellationService below.
        /// </summary>
        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            bool alsoLockCredentials;

            if ((prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n") &&
                responseMetadata.DataSetVersion.StartsWith(MillecoreMessages.X1V1.DATASETVERSIONE))
            {
                xmlInternalResponse = string.Empty;

                // A locked account is refused before anything is sent, with the same lock text in
                // both messages.
                if (IsCredenzialiLocked(credenzialiPerDemat))
                {
                    internalMessage = MillecoreMessages.X1V1.MSG_LOCKATO;
                    notifyMessage = internalMessage;

                    return ServerResponseStatusType.ServerRefusesTransaction;
                }
                else
                {
                    var serverResponse = CallCancellationService(xmlExternalCancellation, out alsoLockCredentials, out xmlInternalResponse, out notifyMessage, out internalMessage);

                    if (alsoLockCredentials)
                    {
                        responseMetadata.RequestedActionLockCredentials = true;
                    }

                    return serverResponse;
                }
            }
            else
            {
                return CallCancellationService(xmlExternalCancellation, out xmlInternalResponse, out notifyMessage, out internalMessage);

            }
        }

        /// <summary>
        /// Sends the external cancellation XML with the default username and an operation name. It
        /// then checks for a fault, reads the AnnullaPrescrittoRicevuta and maps
        /// codEsitoAnnullamento to a status. Gateway faults go to ManageX1V1GatewayBaseException
        /// with the operation name. Any other exception is matched against known fault texts.
        /// </summary>
        public ServerResponseStatusType CallCancellationService(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            XmlDocument xmlResponseDoc;

            xmlInternalResponse = string.Empty;
            string operazione = string.Empty;

            try
            {
                string username = MillecoreMessages.X1V1.DEFAULT_USERNAME;
                string completeSsnId = responseMetadata.RegionalParameters.GetParameter("CodiceFiscale");
                // The operation depends on the CodiceFiscale regional parameter. For example,
                // "PR_X" gives "Prescrizione" and any value without that prefix gives
                // "Cancellazione".
                if (completeSsnId.StartsWith("PR_"))
                {
                    operazione = "Prescrizione";
                }
                else
                {
                    operazione = "Cancellazione";
                }


                // The five arguments are the username, the XML, an empty string, the operation
                // name and an empty string.
                string strResponse = PrescriptionService.SendDocument(username, xmlExternalPrescription, string.Empty, operazione, string.Empty);

                xmlResponseDoc = new XmlDocument();
                xmlResponseDoc.LoadXml(strResponse);
                // Runs before the receipt is read, so a fault reply never reaches
                // GetAnnullaPrescrittoRicevuta.
                ParseFaultException(xmlResponseDoc);

                AnnullaPrescrittoRicevuta annullaPrescrittoRicevuta = GetAnnullaPrescrittoRicevuta(xmlResponseDoc);

                //ESITO ANNULLAMENTO
                switch (annullaPrescrittoRicevuta.codEsitoAnnullamento)
                {
                    case "0":
                        internalMessage = string.Empty;
                        notifyMessage = string.Empty;
                        // A successful cancellation response has no authentication code and uses
                        // the current time as its date.
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponse("", annullaPrescrittoRicevuta.nre, DateTime.Now, string.Empty, string.Empty, string.Empty);
                        return ServerResponseStatusType.DematSuccessful;

                    case "49":
                        notifyMessage = string.Empty;
                        // GetAnnullaPrescrittoRicevuta leaves ElencoErroriRicette null when there
                        // are no errore elements. Errors are joined with ", " rather than "|", and
                        // code 615 is left out only in this warnings case.
                        foreach (Eu.Teltaza.MilleDemat.AnnullaDematServiceReference.erroreRicettaType erroreRicetta in annullaPrescrittoRicevuta.ElencoErroriRicette)
                        {
                            if (erroreRicetta.codEsito != "615")
                            {
                                notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : ", ") + erroreRicetta.codEsito + "-" + erroreRicetta.esito;
                            }
                        }
                        internalMessage = notifyMessage;
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponse("", annullaPrescrittoRicevuta.nre, DateTime.Now, string.Empty, string.Empty, string.Empty);
                        return ServerResponseStatusType.DematSuccessfulWithWarnings;

                    case "48":
                        notifyMessage = string.Empty;
                        // All errors are listed when the cancellation is refused, 615 included.
                        foreach (Eu.Teltaza.MilleDemat.AnnullaDematServiceReference.erroreRicettaType erroreRicetta in annullaPrescrittoRicevuta.ElencoErroriRicette)
                        {
                            notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : ", ") + erroreRicetta.codEsito + "-" + erroreRicetta.esito;
                        }
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return ServerResponseStatusType.ServerRefusesTransaction;

                    default:
                        notifyMessage = "Errore con codice " + annullaPrescrittoRicevuta.codEsitoAnnullamento;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return ServerResponseStatusType.ServerRefusesTransaction;
                }

            }
            catch (X1V1.X1V1GatewayBaseException exb)
            {
                // operazione is still empty if the exception came before it was assigned.
                // ManageX1V1GatewayBaseException compares it with
                // VALORE_PARAMETRO_CHIAMATA_PRESCRIZIONE to choose between its prescription and
                // cancellation messages.
                return ManageX1V1GatewayBaseException(exb, operazione, out notifyMessage, out internalMessage);
            }
            catch (Exception ex)
            {
                // The message is lower-cased and tested against the constants in a fixed order;
                // the first match wins. A constant containing upper-case letters can never match.
                // The authentication, password, disabled-user and validity matches refuse the
                // transaction, and a timeout match gives NoServerResponse.
                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains(MillecoreMessages.X1V1.ERRORE_AUTENTICAZIONE))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematX1V1Message.MSG_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.ServerRefusesTransaction;
                    }
                    else
                    {
                        if (ex.Message.ToLower().Contains(MillecoreMessages.X1V1.FAULT_PASSWORD_EXPIRED))
                        {
                            internalMessage = ex.Message;
                            notifyMessage = DematX1V1Message.MSG_PASSW_EXPIRED;
                            return ServerResponseStatusType.ServerRefusesTransaction;
                        }
                        else
                        {
                            if (ex.Message.ToLower().Contains(MillecoreMessages.X1V1.FAULT_USERDISABLED))
                            {
                                internalMessage = ex.Message;
                                notifyMessage = DematX1V1Message.MSG_USER_DISABLED;
                                return ServerResponseStatusType.ServerRefusesTransaction;
                            }
                            else
                            {
                                if (ex.Message.ToLower().Contains(MillecoreMessages.X1V1.FAULT_NOT_VALID))
                                {
                                    internalMessage = ex.Message;
                                    notifyMessage = DematX1V1Message.MSG_CRED_NOT_VALID;
                                    return ServerResponseStatusType.ServerRefusesTransaction;
                                }
                                else
                                {
                                    if (ex.Message.ToLower().Contains(MillecoreMessages.X1V1.FAULT_TVALID07))
                                    {
                                        internalMessage = ex.Message;
                                        // FAULT_TVALID07 shows the same user message as
                                        // FAULT_NOT_VALID.
                                        notifyMessage = DematX1V1Message.MSG_CRED_NOT_VALID;
                                        return ServerResponseStatusType.ServerRefusesTransaction;
                                    }
                                    else
                                    {
                                        if (ex.Message.ToLower().Contains(MillecoreMessages.X1V1.FAULT_AUTENTICAZIONE))
                                        {
                                            internalMessage = ex.Message;
                                            notifyMessage = DematX1V1Message.MSG_AUTHENTICATION_ERROR;
                                            return ServerResponseStatusType.ServerRefusesTransaction;
                                        }
                                        else
                                        {
                                            if (ex.Message.ToLower().Contains(MillecoreMessages.X1V1.EXC_OPERATION_TIMEOUT))
                                            {
                                                internalMessage = ex.Message;
                                                notifyMessage = DematX1V1Message.MSG_TIMEOUT_ERROR;
                                                return ServerResponseStatusType.NoServerResponse;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Anything not matched above is reported as accepted, with the unexpected
                // cancellation message.
                internalMessage = ex.Message;
                notifyMessage = DematX1V1Message.MSG_UNEXPECTED_ERROR_CANCELLATION;
                return ServerResponseStatusType.ServerAcceptTransaction;
            }
        }

        /// <summary>
        /// Does nothing when the reply has no SOAP Fault under Envelope/Body. Otherwise it always
        /// throws. A fault with faultcode, faultstring, faultactor and detail children becomes a
        /// SoapException. In any other shape, or when one of those four is missing, it becomes an
        /// X1V1GatewayBaseException.
        /// </summary>
        protected void ParseFaultException(XmlDocument doc)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            // Both prefixes are bound to the same SOAP 1.1 envelope URI, so each XPath below can
            // match the envelope whichever prefix the reply used.
            nsmgr.AddNamespace("S", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");

            XmlNode Fault = doc.SelectSingleNode("/S:Envelope/S:Body/S:Fault", nsmgr) ?? doc.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body/SOAP-ENV:Fault", nsmgr);

            if (Fault == null)
                return;

            try
            {
                // These children are looked up without a namespace prefix, so they match only when
                // they have no namespace. A missing child makes SelectSingleNode return null, and
                // InnerText then throws, which sends control to the fallback catch below.
                string faultcode = Fault.SelectSingleNode("faultcode", nsmgr).InnerText;
                string faultstring = Fault.SelectSingleNode("faultstring", nsmgr).InnerText;
                string faultactor = Fault.SelectSingleNode("faultactor", nsmgr).InnerText;
                // Only the first child of detail is passed to the SoapException. An empty detail
                // gives null, because the list indexer returns null for an index out of range.
                XmlNode detail = Fault.SelectSingleNode("detail", nsmgr).ChildNodes[0];

                throw new SoapException(faultstring, new XmlQualifiedName(faultcode), faultactor, detail);

            }
            catch (SoapException)
            {
                // Thrown again at once, so the SoapException built above is not mistaken for a
                // parse failure by the catch below.
                throw;
            }
            catch (System.Exception)
            {

                // Tries the Code/Value and Reason/Text layout and strips the "S:" and "SOAP-ENV:"
                // prefixes from the code. For example, "SOAP-ENV:Client" becomes "Client". The ?.
                // operator leaves either value null when its element is absent.
                string titolo = Fault.SelectSingleNode("Code/Value", nsmgr)?.InnerText.Replace("S:", "").Replace("SOAP-ENV:", "");
                string reason = Fault.SelectSingleNode("Reason/Text", nsmgr)?.InnerText;

                // Only when both values are missing does it fall back to the descrizione and
                // codice children of detail's first child. If those are missing too, the lookup
                // throws a NullReferenceException instead of the gateway exception.
                if (titolo == null && reason == null)
                {
                    XmlNode faultt = Fault.SelectSingleNode("detail", nsmgr).ChildNodes[0];
                    reason = faultt.SelectSingleNode("descrizione", nsmgr).InnerText;
                    titolo = faultt.SelectSingleNode("codice", nsmgr).InnerText;
                }

                throw new X1V1.X1V1GatewayBaseException(reason, titolo);
            }
        }

        /// <summary>
        /// Reads the AnnullaPrescrittoRicevuta in the ws namespace, wherever it sits in the reply.
        /// Its codEsitoAnnullamento and NRE children have no namespace and are required; a missing
        /// one makes InnerText throw. Errors and messages here are child elements, unlike the
        /// attribute form in GetPrescrittoRicevuta. Each error needs codEsito, esito, progPresc and
        /// tipoErrore children. Each message needs messaggio and codice children. Either array
        /// stays null when no element of that kind exists.
        /// </summary>
        private AnnullaPrescrittoRicevuta GetAnnullaPrescrittoRicevuta(XmlDocument xmlDoc)
        {

            AnnullaPrescrittoRicevuta annullaPrescrittoRicevuta = new AnnullaPrescrittoRicevuta();

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("S", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("ws", "http://ws.gatewayinvioprescrizioni.melsarix.sanita.finanze.it/types/WSGatewayInvioPrescrizioni-v1_0.xsd");

            // A reply without this element makes the next line throw, because the lookup returns
            // null.
            XmlNode nodeAnnullaPrescrittoRicevuta = xmlDoc.SelectSingleNode("//ws:AnnullaPrescrittoRicevuta", nsmgr);

            annullaPrescrittoRicevuta.codEsitoAnnullamento = nodeAnnullaPrescrittoRicevuta.SelectSingleNode("codEsitoAnnullamento", nsmgr).InnerText;
            annullaPrescrittoRicevuta.nre = nodeAnnullaPrescrittoRicevuta.SelectSingleNode("NRE", nsmgr).InnerText;

            XmlNodeList errore = nodeAnnullaPrescrittoRicevuta.SelectNodes("errore", nsmgr);

            if ((errore != null) && (errore.Count > 0))
            {
                annullaPrescrittoRicevuta.ElencoErroriRicette = new Eu.Teltaza.MilleDemat.AnnullaDematServiceReference.erroreRicettaType[errore.Count];

                for (int j = 0; j < errore.Count; j++)
                {
                    annullaPrescrittoRicevuta.ElencoErroriRicette[j] = new Eu.Teltaza.MilleDemat.AnnullaDematServiceReference.erroreRicettaType();
                    annullaPrescrittoRicevuta.ElencoErroriRicette[j].codEsito = errore.Item(j).SelectSingleNode("codEsito", nsmgr).InnerText;
                    annullaPrescrittoRicevuta.ElencoErroriRicette[j].esito = errore.Item(j).SelectSingleNode("esito", nsmgr).InnerText;
                    annullaPrescrittoRicevuta.ElencoErroriRicette[j].progPresc = errore.Item(j).SelectSingleNode("progPresc", nsmgr).InnerText;
                    annullaPrescrittoRicevuta.ElencoErroriRicette[j].tipoErrore = errore.Item(j).SelectSingleNode("tipoErrore", nsmgr).InnerText;
                }
            }

            XmlNodeList comunicazione = nodeAnnullaPrescrittoRicevuta.SelectNodes("comunicazione", nsmgr);

            if ((comunicazione != null) && (comunicazione.Count > 0))
            {
                annullaPrescrittoRicevuta.ElencoComunicazioni = new Eu.Teltaza.MilleDemat.AnnullaDematServiceReference.comunicazioneType[comunicazione.Count];

                for (int j = 0; j < comunicazione.Count; j++)
                {
                    annullaPrescrittoRicevuta.ElencoComunicazioni[j] = new Eu.Teltaza.MilleDemat.AnnullaDematServiceReference.comunicazioneType();
                    annullaPrescrittoRicevuta.ElencoComunicazioni[j].messaggio = comunicazione.Item(j).SelectSingleNode("messaggio", nsmgr).InnerText;
                    annullaPrescrittoRicevuta.ElencoComunicazioni[j].codice = comunicazione.Item(j).SelectSingleNode("codice", nsmgr).InnerText;
                }
            }

            return annullaPrescrittoRicevuta;
        }


        #endregion

        #region utility

        /// <summary>
        /// Maps a gateway fault code to a status and two messages. The code is cut after its last
        /// colon and upper-cased, so for example "S:Server:tsdamm20" becomes "TSDAMM20". The case
        /// constants must therefore be upper-case to match. Several codes give the same status: the
        /// first group of 13 depends on whether the call was a prescription, and TPEDSAN01 and
        /// TSDAMM08 count as success even though they arrived as faults.
        /// </summary>
        private static ServerResponseStatusType ManageX1V1GatewayBaseException(X1V1.X1V1GatewayBaseException ex, string parametroChiamataAsl, out string notifyMessage, out string internalMessage)
        {

            string code = ex.Code.Contains(":") ? ex.Code.Substring(ex.Code.LastIndexOf(":") + 1) : ex.Code;

            switch (code.ToUpper())
            {
                case MillecoreMessages.X1V1.FAULT_TDISP01:
                case MillecoreMessages.X1V1.FAULT_TGSIDN50:
                case MillecoreMessages.X1V1.FAULT_TMPGPD02:
                case MillecoreMessages.X1V1.FAULT_TMPGPD05:
                case MillecoreMessages.X1V1.FAULT_TSDAMM20:
                case MillecoreMessages.X1V1.FAULT_TSDAMM19:
                case MillecoreMessages.X1V1.FAULT_TSDAMM22:
                case MillecoreMessages.X1V1.FAULT_TSDAMM30:
                case MillecoreMessages.X1V1.FAULT_TSDAMM31:
                case MillecoreMessages.X1V1.FAULT_TSDAMM32:
                case MillecoreMessages.X1V1.FAULT_TSDAMM36:
                case MillecoreMessages.X1V1.FAULT_TCPGLG01:
                case MillecoreMessages.X1V1.FAULT_TVALID06:

                    // internalMessage keeps the raw ex.Code, prefix included. For a prescription
                    // call, this group gives NoServerResponse. For a cancellation, or when the
                    // parameter is anything else, it gives ServerAcceptTransaction.
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    if (parametroChiamataAsl == DematX1V1Message.VALORE_PARAMETRO_CHIAMATA_PRESCRIZIONE)
                    {
                        notifyMessage = DematX1V1Message.MSG_SERVER_ERROR_PRESCRIPTION;
                        return ServerResponseStatusType.NoServerResponse;
                    }
                    else
                    {
                        notifyMessage = DematX1V1Message.MSG_SERVER_ERROR_CANCELLATION;
                        return ServerResponseStatusType.ServerAcceptTransaction;
                    }

                // Only this code, among the named ones, maps directly to the timeout message.
                case MillecoreMessages.X1V1.FAULT_TMPGPD01:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_TIMEOUT_ERROR;
                    return ServerResponseStatusType.NoServerResponse;
                case MillecoreMessages.X1V1.FAULT_TMPGTD03:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerAcceptTransaction;
                case MillecoreMessages.X1V1.FAULT_TSTCPR17:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerAcceptTransaction;
                case MillecoreMessages.X1V1.FAULT_TMPGTD07:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_SERVER_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.NoServerResponse;
                case MillecoreMessages.X1V1.FAULT_TMPGPD04:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_CANCELLATION;
                    return ServerResponseStatusType.ServerAcceptTransaction;
                // A fault with this code counts as a successful send; the user message is empty,
                // and the fault text stays in internalMessage.
                case MillecoreMessages.X1V1.FAULT_TPEDSAN01:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = string.Empty;
                    return ServerResponseStatusType.DematSuccessful;

                // Also counts as success. The debug log records the DM019 note for a prescription
                // call and the DM017 note for any other call.
                case MillecoreMessages.X1V1.FAULT_TSDAMM08:
                    if (parametroChiamataAsl == DematX1V1Message.VALORE_PARAMETRO_CHIAMATA_PRESCRIZIONE)
                    {
                        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(
                            MillecoreMessages.X1V1.RITORNO_ZERO_ANCHE_CON_ERRORE + Environment.NewLine + MillecoreMessages.X1V1.CODICE_DM019,
                            LogLevel.Debug,
                            DEBUG_MODULE,
                            MillecoreMessages.X1V1.SOURCE,
                            1327);
                    }
                    else
                    {
                        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(
                            MillecoreMessages.X1V1.RITORNO_ZERO_ANCHE_CON_ERRORE + Environment.NewLine + MillecoreMessages.X1V1.CODICE_DM017,
                            LogLevel.Debug,
                            DEBUG_MODULE,
                            MillecoreMessages.X1V1.SOURCE,
                            1333);
                    }
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = string.Empty;
                    return ServerResponseStatusType.DematSuccessful;


                // These codes refuse the transaction with the rejected-prescription message,
                // unlike TMPGTD03 and TSTCPR17, which use the same message but return
                // ServerAcceptTransaction.
                case MillecoreMessages.X1V1.FAULT_TCPGLG02:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TSDAMM25:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TSDAMM26:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TMPGPD12:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TMPGPD03:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TSDAMM07:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_PRESCRIPTION;
                    return ServerResponseStatusType.ServerRefusesTransaction;

                // These codes refuse the transaction with the rejected-cancellation message.
                // TMPGPD04 has the same message but returns ServerAcceptTransaction.
                case MillecoreMessages.X1V1.FAULT_TMPGPD08:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_CANCELLATION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TSTCPR18:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_CANCELLATION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TMPGTD05:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_CANCELLATION;
                    return ServerResponseStatusType.ServerRefusesTransaction;
                case MillecoreMessages.X1V1.FAULT_TMPGPD06:
                    internalMessage = ex.Message + "\r\nCodice " + ex.Code;
                    notifyMessage = DematX1V1Message.MSG_REJECTED_ERROR_CANCELLATION;
                    return ServerResponseStatusType.ServerRefusesTransaction;

                default:
                    // Unlike the named cases, the default writes the cut, upper-cased code into
                    // internalMessage. Both branches return ServerAcceptTransaction and differ
                    // only in which unexpected-error message the user sees.
                    internalMessage = ex.Message + "\r\nCodice " + code.ToUpper();
                    if (parametroChiamataAsl == DematX1V1Message.VALORE_PARAMETRO_CHIAMATA_PRESCRIZIONE)
                    {
                        notifyMessage = DematX1V1Message.MSG_UNEXPECTED_ERROR_PRESCRIPTION;
                        return ServerResponseStatusType.ServerAcceptTransaction;
                    }
                    else
                    {
                        notifyMessage = DematX1V1Message.MSG_UNEXPECTED_ERROR_CANCELLATION;
                        return ServerResponseStatusType.ServerAcceptTransaction;
                    }
            }
        }

        #endregion

    }
}
