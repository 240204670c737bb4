/*
 * Sends a dematerialized prescription to the regional ePrescription web service, either as a real
 * submission or as a preview, and turns the reply into the internal response XML plus a user
 * message and an internal message. Both send paths do the same steps in order: they read the
 * service URL from a regional resource, take the timeout from GetTimeoutWS and call the service.
 * They log the request and the reply in a finally block, then pass the raw reply to a parser, and
 * the status it returns decides what the caller gets. A timeout setting of -1 makes either path
 * run with 8000 ms and then throw after the call, so the timeout handling runs. After an aborted
 * request (real send) or a DematTimeoutException (preview), the request XML stays in
 * sessionParameters under RIDEK_REQUEST_XML, and a later exchange that gets through removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Millewin.Utility;
using Elvetia.Common.utenti;
using Elvetia.Common.utenti.oCfg;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.Common;
using Eu.Teltaza.MilleCommons.Utility;
using DAO_BASE;
using TraceExtension;
using System.Xml;
using System.Xml.Linq;
using Elvetia.Security;
using System.Xml.Serialization;
using System.IO;
using System.Net.Security;
using Elvetia.NORVATEC.Gate.ePrescriptionService;
using System.Security.Cryptography.X509Certificates;
using System.Globalization;

using Elvetia.NORVATEC.DEMAT_TORNERIX;
using DAO;
using DAO.Millewin;
using System.Net;

using Eu.Teltaza.MilleCommons.Beans.Beans;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_TORNERIX : Eu.Teltaza.MilleDemat.DEMAT_BASE
    {


        /// <summary>
        /// Invio della prescrizione dematerializzata
        /// </summary>
        /// <param name="xmlExternalPrescription">paziente e ricetta in formato demat</param>
        /// <param name="xmlInternalResponse"></param>
        /// <param name="notifyMessage"></param>
        /// <param name="internalMessage"></param>
        /// <returns></returns>
        private ServerResponseStatusType SendDematPrescriptionSSN(string xmlExternalPrescription, out string xmlInternalResponse,
                                out string notifyMessage, out string internalMessage)
        {
            // The service URL comes from the resource for the current user's region. The preview
            // path reads the same key, so both operations use one endpoint.
            string urlEncoded = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(Costanti.KeyResources.URL_DEMAT_PRESCRIPTION_RF_TORNERIX.ToMachineNameString(),
                                                                                                  Costanti.KeyResources.URL_DEMAT_PRESCRIPTION_RF_TORNERIX.ToDescriptionString(),
                                                                                                  utenteCorrente.CodiceRegione);

            if (string.IsNullOrEmpty(urlEncoded))
            {
                // If the region has no URL configured, the value that
                // Desktop.DESKTOP_PWD.UrlDecryptToMachineNameString returns for the same key is
                // used instead.
                urlEncoded = Desktop.DESKTOP_PWD.UrlDecryptToMachineNameString(Costanti.KeyResources.URL_DEMAT_PRESCRIPTION_RF_TORNERIX.ToMachineNameString());
            }

            // inizializzazioni local settings
            xmlInternalResponse = null;
            // Out parameters must be assigned before any return. Several catch branches set only
            // internalMessage, so these stay null there.
            notifyMessage = null;
            internalMessage = null;
            ServerResponseStatusType sts; // Contiene il risultato 
            string codiceFiscale = utenteCorrente.CodiceFiscale;
            // ConvertExternalPrescriptionToRCMR_IN000002UV02 fills this with the serialized
            // request, so it can be put in the session if the call is aborted.
            string requestXml = string.Empty;

            LogDebug("------SendDematPrescriptionSSN-------");
            LogDebug(xmlExternalPrescription);

            // A non-empty TOKEN_VALORE in the regional parameters selects token authentication;
            // otherwise the client certificate is used.
            string accessToken = GenericExtensionMethods.GetParameter(responseMetadata.RegionalParameters, "TOKEN_VALORE");

            // Because of short-circuit evaluation, the certificate check runs only when there is
            // no token. With neither a token nor a certificate, the send stops before any network
            // work.
            if (string.IsNullOrEmpty(accessToken) && !IsCertificatoPresente())
            {
                throw new DematException("IBC Error", "ErroreDallaFarmacia: Certificato cliente Non Presente sulla workstation");
            }

            //Imposto il metodo da utilizzare per validare il certificato
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            //Specifica il livello di sicurezza --> TLS 1.2 e TLS 1.3
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            // leggo il timeout
            int timeout = GetTimeoutWS();
            // The setting -1 marks a simulated timeout, and the call still runs with 8000 ms. For
            // example, a setting of -1 gives timeout 8000 and simulaTimeout true, while a setting
            // of 20 gives 20000 and false.
            bool simulaTimeout = timeout == -1;
            timeout = timeout == -1 ? 8000 : timeout;

            // Builds the RCMR_IN000002UV02 message from the external prescription XML. This runs
            // outside the try, so a failure here reaches the caller without the audit or the
            // finally logging.
            RCMR_IN000002UV02 responseExt = ConvertExternalPrescriptionToRCMR_IN000002UV02(xmlExternalPrescription, out requestXml);


            // Stays null until either the test reply or the real call fills it.
            Elvetia.NORVATEC.Gate.ePrescriptionService.MCCI_IN000002UV01 response = null;

            //Richiamo il servizio gestione piano di cura effettuando il Catch delle varie exception al fine di formalizzare un messaggio di errore comprensibile
            try
            {
                // The validation callback and protocol set above are static ServicePointManager
                // settings. They apply to HTTPS requests made anywhere in the process after this
                // point, not only to this call. The callback accepts a server certificate only
                // when there are no SSL policy errors.
                using (ePrescriptionService.GestionePrescription_Service ws = new ePrescriptionService.GestionePrescription_Service())
                {
                    ws.Url = urlEncoded;

                    // The token is cleared first and set only when one exists; otherwise the
                    // certificate xHkpcJMmg is attached to the request instead.
                    ws.AccessToken = string.Empty;

                    if (!string.IsNullOrEmpty(accessToken))
                    {
                        ws.AccessToken = accessToken;
                    }
                    else
                    {
                        ws.ClientCertificates.Add(xHkpcJMmg);
                    }
                    ws.Timeout = timeout;

                    // The proxy is used only when it is enabled and a server is configured.
                    // Credentials are attached only when the user name is non-empty. The second
                    // WebProxy argument makes local addresses bypass the proxy.
                    if (credenzialiPerDemat.ProxyEnabled)
                    {
                        string proxyServer = credenzialiPerDemat.ProxyServer;
                        string proxyUsername = credenzialiPerDemat.ProxyUsername;
                        string proxyPassword = credenzialiPerDemat.ProxyPassword;

                        if (!string.IsNullOrEmpty(proxyServer))
                        {
                            WebProxy proxy = new WebProxy(proxyServer, true);

                            if (!String.IsNullOrEmpty(proxyUsername))
                            {
                                proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                            }
                            ws.Proxy = proxy;
                        }
                    }

                    # region Risposta_test

                    // When the national test flag equals exactly "1", a prepared reply from
                    // DebugMessageManager is deserialized into the same response type. If such a
                    // reply is found, the real web service is never called.
                    if (ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Costanti.KeyResources.DEMAT_RIDEK_ENABLE_RESPONSE_TEST.ToMachineNameString(),
                                                                                                  Costanti.KeyResources.DEMAT_RIDEK_ENABLE_RESPONSE_TEST.ToDescriptionString()) == "1")
                    {
                        XmlSerializer ss = new XmlSerializer(typeof(Elvetia.NORVATEC.Gate.ePrescriptionService.MCCI_IN000002UV01));
                        string forcedExchangeFile = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("Messaggio_NO_ERRORE_1046", Costanti.DEMAT_TYPE.DEMAT_RIDEK, true, 2);

                        if (!string.IsNullOrEmpty(forcedExchangeFile))
                        {
                            using (TextReader r = new StringReader(forcedExchangeFile))
                            {
                                response = (Elvetia.NORVATEC.Gate.ePrescriptionService.MCCI_IN000002UV01)ss.Deserialize(r);
                            }
                        }
                    }

                    // The real call, reached when the test flag is off or no forced file was
                    // returned.
                    if (response == null)
                        response = ws.GestioneInvioPrescrizione(responseExt);


                    #endregion                    

            
                }

                // The simulated timeout is thrown after a real reply has arrived. Its message
                // matches none of the phrases checked below, so it ends in the NoResponse branch.
                if (simulaTimeout)
                {
                    throw new Exception("Simulated DEMAT WS timeout");
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged, audited and written to the Demat log before it is
                // classified. The message is lowercased for each check, and the first phrase that
                // matches decides the result.
                LogError(ex.Message, ex);

                WriteAuditMessage(codiceFiscale, "DEMAT", Left.TEXT_MESSAGE.RESPONSE, ex.Message, false);
                DematLogManager.LogResponse(ex.Message, projectId, Costanti.DEMAT_TYPE.DEMAT_RIDEK, true, "ERRORE_RESPONSE");

                // The timeout, service-unavailable and connection phrases here all map to
                // ErrorService, with the raw message as internalMessage; notifyMessage and
                // xmlInternalResponse stay null.
                if (ex.Message.ToLower().Contains("the operation has timed out"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.ErrorService;
                }
                else if (ex.Message.ToLower().Contains("potrebbe non essere disponibile"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.ErrorService;
                }
                else if (ex.Message.ToLower().Contains("impossibile stabilire una connessione sicura di base"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.ErrorService;
                }
                else if (ex.Message.ToLower().Contains("silenzio per profilassi (5049)")
                    || ex.Message.ToLower().Contains("emsource_generico"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.ErrorService;
                }
                else if (ex.Message.ToLower().Contains("the request was aborted"))
                {
                    // popola la sessione con l'XML di richiesta
                    if (sessionParameters.ContainsKey(ConstantsSession.RIDEK_REQUEST_XML))
                        sessionParameters[ConstantsSession.RIDEK_REQUEST_XML] = requestXml;
                    else
                        sessionParameters.Add(ConstantsSession.RIDEK_REQUEST_XML, requestXml);

                    // Only an aborted request maps to ErrorServiceTimeOut. The request XML is
                    // stored in the session just before, so it is still there after this return.
                    LogError("DEMAT WS Connection has been aborted. Please Check Connection Timeout parameter - Value: " + timeout.ToString());
                    internalMessage = "DEMAT WS Connection has been aborted. Please Check Connection Timeout parameter";
                    xmlInternalResponse = "";
                    notifyMessage = "DEMAT WS Connection has been aborted. Please Check Connection Timeout parameter";

                    return ServerResponseStatusType.ErrorServiceTimeOut;
                }
                else if (ex.Message.ToLower().Contains("<errorelotto>"))
                {
                    // A batch error arrives as XML inside the exception message. The first element
                    // whose local name is Fault, in any namespace, is found, and the inner XML of
                    // its unqualified faultstring child becomes both messages. If no Fault element
                    // exists, control falls through to NoResponse. If the message is not
                    // well-formed XML, LoadXml throws and that exception leaves the method.
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml(ex.Message);

                    XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xdoc.NameTable);
                    xmlnsManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                    XmlNode fault = xdoc.SelectSingleNode("//*[local-name()='Fault']", xmlnsManager);

                    if (fault != null)
                    {
                        string faultMessage = fault.SelectSingleNode("faultstring", xmlnsManager).InnerXml;
                        internalMessage = faultMessage;
                        notifyMessage = faultMessage;

                        return ServerResponseStatusType.ErrorService;
                    }
                }
                
                // This is the result for any other failure, including the simulated timeout: the
                // caller gets NoResponse, and a null notifyMessage becomes an empty string.
                internalMessage = ex.Message;
                notifyMessage = notifyMessage ?? string.Empty;
                return ServerResponseStatusType.NoResponse;
            }
            finally
            {
                // Runs on every exit from the try, including the early returns in the catch. The
                // request and reply held in the static TraceExtension properties, when set, go to
                // the Demat log and the audit trail.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, projectId, Costanti.DEMAT_TYPE.DEMAT_RIDEK, true, "ERRORE_RESPONSE");
                    WriteAuditMessage(codiceFiscale, "DEMAT", Left.TEXT_MESSAGE.REQUEST, TraceExtension.TraceExtension.XmlRequest.InnerXml, true);
                }

                string serverResponse = string.Empty;

                WriteAuditMessage(utenteCorrente.CodiceFiscale, "DEMAT", "HEADERS", serverResponse, false);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, projectId, Costanti.DEMAT_TYPE.DEMAT_RIDEK, true, "ERRORE_RESPONSE");
                    WriteAuditMessage(codiceFiscale, "DEMAT", Left.TEXT_MESSAGE.RESPONSE, TraceExtension.TraceExtension.XmlResponse.InnerXml, true);
                }
            }

            // Reached only when the call produced a reply; any request XML left by an earlier
            // aborted attempt is removed.
            if (sessionParameters.ContainsKey(ConstantsSession.RIDEK_REQUEST_XML))
                sessionParameters.Remove(ConstantsSession.RIDEK_REQUEST_XML);


            string resCodiceRer = null;
            string resDescRer = null;
            string resDataPrescrizione = null;
            string resTipoPrescrizione = null;
            string resNRicetta = null;
            string resNPromemoria = null;
            string resInfoAggiuntive = null;
            string resNRicettaEsterna = null;
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            try
            {
                // ParseRispostaInvio decides the final status and fills the reply fields. Any
                // messages set before this point are overwritten here.
                sts = ParseRispostaInvio(response,
                                            out notifyMessage, out internalMessage,
                                            out resNPromemoria, out resTipoPrescrizione,
                                            out resDataPrescrizione,
                                            out resNRicetta, out resInfoAggiuntive,
                                            out resCodiceRer, out resDescRer,
                                            out resNRicettaEsterna);

                // The RER code and description are always added, even when null. The external
                // prescription number is added as PRESCRIPTION_PROTOCOLLO_DOC only when it is
                // present.
                parameters.Add(Constants.RER_STRUTTURA_ERO, resCodiceRer);
                parameters.Add(Constants.RER_STRUTTURA_ERO_DESC, resDescRer);

                if (!string.IsNullOrEmpty(resNRicettaEsterna))
                {
                    parameters.Add("PRESCRIPTION_PROTOCOLLO_DOC", resNRicettaEsterna);
                }
            }
            catch (Exception ex)
            {
                // Parsing failures are logged and then passed on to the caller.
                LogError(ex.Message);
                throw ex;
            }

            // OK and WarningServiceSoap both build the internal XML from the parsed fields, but
            // only OK clears the messages. A SOAP warning therefore keeps the parser's text for
            // display.
            if (sts == ServerResponseStatusType.OK)
            {
                DateTime prescriptionDate;
                // The date is read as dd/MM/yyyy using the current culture. If the date is missing
                // or malformed, TryParseExact leaves DateTime.MinValue, and that value is passed
                // on unchanged.
                DateTime.TryParseExact(resDataPrescrizione, "dd/MM/yyyy", null, DateTimeStyles.None, out prescriptionDate);
                xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(resNPromemoria, resTipoPrescrizione, prescriptionDate, string.Empty, resNRicetta, resInfoAggiuntive, parameters);
                notifyMessage = string.Empty;
                internalMessage = string.Empty;

                return sts;
            }
            if (sts == ServerResponseStatusType.WarningServiceSoap)
            {
                DateTime prescriptionDate;
                DateTime.TryParseExact(resDataPrescrizione, "dd/MM/yyyy", null, DateTimeStyles.None, out prescriptionDate);
                xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(resNPromemoria, resTipoPrescrizione, prescriptionDate, string.Empty, resNRicetta, resInfoAggiuntive, parameters);

                return sts;
            }

            // ErrorService keeps the parser's messages but returns no internal XML.
            if (sts == ServerResponseStatusType.ErrorService)
            {
                xmlInternalResponse = string.Empty;
                return sts;
            }
            if (sts == ServerResponseStatusType.WarningService)
            {
                // For WarningService, the parser's notify text is replaced by the fixed
                // AVENDIS_SERVICE_01 message.
                notifyMessage = Constants.Costanti_File.AVENDIS_SERVICE_01;
                xmlInternalResponse = string.Empty;
                return sts;
            }

            // Any other status returns an empty internal XML together with the parser's messages.
            xmlInternalResponse = string.Empty;
            return sts;
        }

        /// <summary>
        /// Invio dematerializzato per anteprima
        /// </summary>
        ///
        /// <param name="xmlExternalPrescription">paziente e ricetta in formato demat</param>
        /// <param name="xmlInternalResponse">Risposta interna</param>
        /// <param name="notifyMessage">Eventuale segnalazione di errore</param>
        /// <param name="internalMessage">Eventuale descrizione dell'errore</param>
        /// <returns></returns>
        private ServerResponseStatusType SimulatedSendDematPrescYet(string xmlExternalPrescription, out string xmlInternalResponse,
                                out string notifyMessage, out string internalMessage)
        {
            LogDebug("------SimulatedSendDematPrescYet-------");
            LogDebug(xmlExternalPrescription);

            string requestXml = string.Empty;

            //================================================================================
            // Controllo che presenti il certificato sul PC cliente
            //================================================================================
            if (!IsCertificatoPresente())
            {
                // The preview has no token path, so a missing client certificate always stops it
                // here, before the request is built.
                throw new DematException("IBC Error", "ErroreDallaFarmacia: Certificato cliente Non Presente sulla workstation");
            }

            // Builds the preview request text using k1dnGsDOn. requestXml is kept so it can be
            // stored in the session after a timeout.
            string request = CreaRichiestaAnteprima(xmlExternalPrescription, k1dnGsDOn, out requestXml);

            // Uses the same endpoint lookup and fallback as the real send.
            string urlEncoded = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(Costanti.KeyResources.URL_DEMAT_PRESCRIPTION_RF_TORNERIX.ToMachineNameString(),
                                                                                                  Costanti.KeyResources.URL_DEMAT_PRESCRIPTION_RF_TORNERIX.ToDescriptionString(),
                                                                                                  utenteCorrente.CodiceRegione);

            if (string.IsNullOrEmpty(urlEncoded))
            {
                urlEncoded = Desktop.DESKTOP_PWD.UrlDecryptToMachineNameString(Costanti.KeyResources.URL_DEMAT_PRESCRIPTION_RF_TORNERIX.ToMachineNameString());
            }

            // Reads the same timeout setting as the real send; the -1 case is translated inside
            // the try.
            int timeout = GetTimeoutWS();

            // Assigned before the try because the finally block reads it.
            xmlInternalResponse = string.Empty;
            ServerResponseStatusType sts;

            try
            {
                bool simulaTimeout = timeout == -1;
                timeout = timeout == -1 ? 8000 : timeout;

                // Effettua la chiamata vera e propria
                sts = InviaRichiesta(urlEncoded, request, "GestioneInvioAnteprimaPrescrizione", timeout,
                                     out xmlInternalResponse, out notifyMessage, out internalMessage, "");

                // InviaRichiesta posts the request to the GestioneInvioAnteprimaPrescrizione
                // operation and returns the raw reply in xmlInternalResponse. With a simulated
                // timeout, that reply is thrown away by the exception raised here.
                if (simulaTimeout)
                {
                    throw new DematTimeoutException();
                }

                // A non-OK transport status is returned as it is, with InviaRichiesta's messages,
                // and the parser is skipped. The finally block still logs the request and the raw
                // reply.
                if (sts != ServerResponseStatusType.OK)
                {
                    return sts;
                }
            }
            catch (DematTimeoutException)
            {
                // Only DematTimeoutException is caught here; any other exception leaves the method
                // after the finally block. The request XML is saved in the session under
                // RIDEK_REQUEST_XML.
                if (sessionParameters.ContainsKey(ConstantsSession.RIDEK_REQUEST_XML))
                    sessionParameters[ConstantsSession.RIDEK_REQUEST_XML] = requestXml;
                else
                    sessionParameters.Add(ConstantsSession.RIDEK_REQUEST_XML, requestXml);

                LogError("DEMAT WS Connection has been aborted. Please Check Connection Timeout parameter - Value: " + timeout.ToString());
                sts = ServerResponseStatusType.ErrorServiceTimeOut;
                internalMessage = "DEMAT WS Connection has been aborted. Please Check Connection Timeout parameter";
                // Emptied before the finally block runs, so no reply is logged after a timeout.
                xmlInternalResponse = "";
                notifyMessage = "DEMAT WS Connection has been aborted. Please Check Connection Timeout parameter";

                return sts;
            }
            finally
            {
                // The request is logged whenever one was built, and the raw reply whenever it is
                // non-empty.
                if (!string.IsNullOrEmpty(request))
                {
                    DematLogManager.LogRequest(request, projectId, Costanti.DEMAT_TYPE.DEMAT_RIDEK, true, "ERRORE_RESPONSE");
                }

                if (!string.IsNullOrEmpty(xmlInternalResponse))
                {
                    DematLogManager.LogResponse(xmlInternalResponse, projectId, Costanti.DEMAT_TYPE.DEMAT_RIDEK, true, "ERRORE_RESPONSE");
                }
            }

            // Reached only after an OK transport status; any request XML kept from an earlier
            // timeout is removed.
            if (sessionParameters.ContainsKey(ConstantsSession.RIDEK_REQUEST_XML))
                sessionParameters.Remove(ConstantsSession.RIDEK_REQUEST_XML);

            // codice rer e descrizione
            string resCodiceRer = null;
            string resDescRer = null;
            string resDataPrescrizione = null;
            string resNumPromemoria = null;
            string resTipoPrescrizione = null;
            string resNRicetta = null;
            string resInfoAggiuntive = null;
            string resNRicettaEsterna = null;
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            try
            {
                // ParseRispostaAnteprima reads the raw reply string. xmlInternalResponse is then
                // reused for the internal XML built below, which replaces the raw text.
                sts = ParseRispostaAnteprima(xmlInternalResponse,
                                           out notifyMessage,
                                           out internalMessage,
                                           out resNumPromemoria,
                                           out resTipoPrescrizione,
                                           out resDataPrescrizione,
                                           out resNRicetta,
                                           out resInfoAggiuntive,
                                           out resCodiceRer,
                                           out resDescRer,
                                           out resNRicettaEsterna);

                parameters.Add(Constants.RER_STRUTTURA_ERO, resCodiceRer);
                parameters.Add(Constants.RER_STRUTTURA_ERO_DESC, resDescRer);

                if (!string.IsNullOrEmpty(resNRicettaEsterna))
                {
                    parameters.Add("PRESCRIPTION_PROTOCOLLO_DOC", resNRicettaEsterna);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
                throw ex;
            }

            // Same mapping as the real send: OK and WarningServiceSoap build the internal XML, and
            // only OK clears the messages.
            if (sts == ServerResponseStatusType.OK)
            {
                DateTime prescriptionDate;
                DateTime.TryParseExact(resDataPrescrizione, "dd/MM/yyyy", null, DateTimeStyles.None, out prescriptionDate);
                xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(resNumPromemoria, resTipoPrescrizione, prescriptionDate, string.Empty, resNRicetta, resInfoAggiuntive, parameters);

                notifyMessage = string.Empty;
                internalMessage = string.Empty;
                return sts;
            }
            if (sts == ServerResponseStatusType.WarningServiceSoap)
            {
                DateTime prescriptionDate;
                DateTime.TryParseExact(resDataPrescrizione, "dd/MM/yyyy", null, DateTimeStyles.None, out prescriptionDate);
                xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(resNumPromemoria, resTipoPrescrizione, prescriptionDate, string.Empty, resNRicetta, resInfoAggiuntive, parameters);
                return sts;
            }

            if (sts == ServerResponseStatusType.ErrorService)
            {
                xmlInternalResponse = string.Empty;
                return sts;
            }
            if (sts == ServerResponseStatusType.WarningService)
            {
                notifyMessage = Constants.Costanti_File.AVENDIS_SERVICE_01;
                xmlInternalResponse = string.Empty;
                return sts;
            }
            xmlInternalResponse = string.Empty;
            return sts;
        }


        /// <summary>
        /// Timeout per richiesta al WS
        /// La chiavi risorsa arriva in secondi ma il timeout è in millisecondi
        /// </summary>
        /// <returns></returns>
        private int GetTimeoutWS()
        {
            // The default of 8000 ms is kept when the setting is absent, empty, zero or not an
            // integer.
            int timeout = 8000;

            // The regional NORVATEC_SERVICE_TIMEOUT value is given in seconds.
            string safeDescTimeout = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(Desktop.Costanti.KeyResources.NORVATEC_SERVICE_TIMEOUT.ToMachineNameString(),
                                                                                    Desktop.Costanti.KeyResources.NORVATEC_SERVICE_TIMEOUT.ToDescriptionString(),
                                                                                    utenteCorrente.CodiceRegione);

            int safeTimeout = 0;

            try
            {
                if (!string.IsNullOrEmpty(safeDescTimeout))
                {
                    // Parse failures, including values outside the Int32 range, are swallowed.
                    // safeTimeout then stays 0, so the default is returned.
                    safeTimeout = Convert.ToInt32(safeDescTimeout);
                }
            }
            catch (Exception)
            { }


            // -1 is returned without scaling, as the marker for a simulated timeout. Any other
            // non-zero value is multiplied by 1000; for example, "30" gives 30000 ms.
            if (safeTimeout != 0)
            {
                if (safeTimeout == -1)
                {

                    timeout = safeTimeout;

                }
                else
                {
                    timeout = (safeTimeout * 1000);
                }
            }


            return timeout;
        }

        /// <summary>
        /// Timeout per simulatedPrenscription
        /// La chiave risorsa arriva in secondi ma il timeout è in millisecondi
        /// </summary>
        /// <returns></returns>
        private int GetTimeoutWSSimulated()
        {
            // Works like GetTimeoutWS but reads the NORVATEC_SERVICE_TIMEOUT_ANTEPRIMA key. The
            // default is 8000 ms, -1 is returned unchanged, and other non-zero seconds are
            // multiplied by 1000; for example, "15" gives 15000.
            int timeout = 8000;
            string safeDescTimeout = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(Desktop.Costanti.KeyResources.NORVATEC_SERVICE_TIMEOUT_ANTEPRIMA.ToMachineNameString(),
                                                                                    Desktop.Costanti.KeyResources.NORVATEC_SERVICE_TIMEOUT_ANTEPRIMA.ToDescriptionString(),
                                                                                    utenteCorrente.CodiceRegione);

            int safeTimeout = 0;

            try
            {
                if (!string.IsNullOrEmpty(safeDescTimeout))
                {
                    safeTimeout = Convert.ToInt32(safeDescTimeout);
                }
            }
            catch (Exception)
            { }


            if (safeTimeout != 0)
            {
                if (safeTimeout == -1)
                {

                    timeout = safeTimeout;

                }
                else
                {
                    timeout = (safeTimeout * 1000);
                }
            }

            return timeout;
        }

        /// <summary>
        /// Returns the text that LeggiFileMappatoInMemoria reads from an MMF opened with the name
        /// "Global\" followed by the guid, with 10000 as the second argument. In Windows
        /// kernel-object naming, the Global\ prefix refers to a namespace shared across sessions.
        /// The MMF is disposed as soon as the read returns.
        /// </summary>
        private string DownloadFileFromDemat(string guid)
        {
            using (MMF mmf = new MMF("Global\\" + guid, 10000))
            {
                return mmf.LeggiFileMappatoInMemoria();
            }
        }


    }
}
