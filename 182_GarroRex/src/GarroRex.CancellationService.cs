/*
 * Cancels an electronic prescription through one of two SOAP services and converts the outcome
 * into a ServerResponseStatusType plus out messages for the user and the logs.
 * CallCancellationService reads the doctor's tax code and prescription identifier from the
 * prescription XML and encrypts the PIN with a configured certificate's public key. It then
 * obtains a SAML assertion and calls a generated client, mapping the service's outcome code.
 * CallCancellationServiceNoSSN builds its request through a shared helper and sends a hand-built
 * SOAP envelope with signing and TLS client certificates. It deserializes the body and delegates
 * outcome mapping to DEMAT_MELSARIX. Both methods overwrite the process-wide ServicePointManager
 * settings and classify any other failure by looking for fixed phrases in the exception message.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using log4net;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using DAO.Millewin;
using DAO;
using GarroRex;
using GarroRex.AdempimentiAmministrativiServiceReference;
using Utility.SoapClient;
using Eu.Teltaza.MilleDemat;
using GarroRex.AnnullaDematDogeServiceReference;
using Utils = Eu.Teltaza.MilleCommons.Utility.MilleUtils;
using ICredentials = Eu.Teltaza.MilleCommons.Beans.ICredentials;


namespace GarroRex
{
    public partial class GarroRex
    {

        /// <summary>
        /// Logger shared by every method of this partial class part, named after the GarroRex type.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(GarroRex));
        /// <summary>
        /// Returns OK only when the service reports outcome "0". lockCredenziali becomes true only
        /// for expired-password and locked-account messages. When the service rejects the
        /// assertion's audience and no serviceAudience was given, the method calls itself once with
        /// the endpoint URL as audience.
        /// </summary>
        public static ServerResponseStatusType CallCancellationService(string xmlExternalPrescription, ICredentials credentialsWithProxy, string cfIntestatarioCredenzialiSAML,
                                                                       string cfUtenteCorrente, string cfTitolareAssistito, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration,
                                                                       out bool lockCredenziali, out string xmlInternalResponse,
                                                                       out string notifyMessage, out string internalMessage, LogExFunction delegateLog, LogFileFunction delegateLogFile = null,
                                                                       string serviceAudience = null)
        {
            // uso il token saml valido per l'utente corrente anzichè ricavarlo dal titolare intestatario credenziali
            string token = string.Empty;

            // The out parameters lockCredenziali and xmlInternalResponse get defaults here so that
            // every later return path has them assigned.
            _log.Debug("CancellationDematerializzataVeneto");
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            // An empty assisted-person tax code is logged and reported to the debug manager, but
            // execution carries on and the value is still passed to the SAML request.
            if (string.IsNullOrEmpty(cfTitolareAssistito))
            {
                string s = "e' stato passato il codice fiscale dell'intestatario della carta regionale non valorizzato. Verificare il passaggio dei parametri.";
                _log.Error(s);
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(s, LogLevel.ERROR, "CancellationDematVeneto", "Maximal2", 1103); //3
            }

            // The request object is filled step by step: PIN first, then the doctor's tax code and
            // the prescription number taken from the XML.
            AnnullaDematDogeServiceReference.AnnullaPrescrittoRichiesta reportReq = new AnnullaDematDogeServiceReference.AnnullaPrescrittoRichiesta();

            // The RSA key comes from the public key of the certificate registered under this
            // resource name. The cast requires that key to be an RSACryptoServiceProvider.
            RSACryptoServiceProvider rSACryptoServiceProvider = (RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForAsl("ws_host_annullarichetta_v1_pa_doc_pub", null, null).PublicKey.Key;

            // The PIN is sent only in encrypted, Base64-encoded form, produced with the service
            // certificate's public key.
            reportReq.pinCode = MilleUtils.EncryptBase64(rSACryptoServiceProvider, credentialsWithProxy.Pincode);

            XmlDocument xmlPrescription = new XmlDocument();
            // LoadXml sits outside the try block, so malformed prescription XML propagates to the
            // caller without the error log below.
            xmlPrescription.LoadXml(xmlExternalPrescription);
            try
            {
                // SelectSingleNode returns null when the path is absent. The InnerText access then
                // throws, and the catch logs and rethrows it.
                XmlNode nodeCfMedico = xmlPrescription.SelectSingleNode("emre_prescrizione/prescrizione/medico_prescrittore/codice_fiscale");
                reportReq.cfMedico = nodeCfMedico.InnerText;

                // The prescription number is looked up by element name under emre_prescrizione
                // through the case-insensitive helper, so differing tag casing is tolerated.
                reportReq.nre = Utils.GetCaseInsensitiveItemValue(xmlPrescription, "emre_prescrizione", "identificativo");
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
                throw ex;
            }

            // Both settings are static and apply to every later HTTP call in the process. The
            // callback accepts a server certificate only when there are no SSL policy errors, and
            // TLS 1.0, 1.1 and 1.2 are all enabled.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; // per TLS1.2

            // The client receives the caller's log delegates so that its SOAP traffic can be
            // logged by the caller.
            ArsenalAnnullaPrescritto client = new ArsenalAnnullaPrescritto(delegateLog, delegateLogFile);

            //URL di invocazione del servizio Web
            string urlService = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("ws_host_annullarichetta_v1_pa_doc_url", "endpoint_url", codiceRegioneForLoadConfiguration);
            // The region configuration takes priority; the built-in endpoint is used only when the
            // lookup yields null or an empty string.
            if (string.IsNullOrEmpty(urlService))
            {
                urlService = "https://secure-vci.azienda-zero.it/doge/ws/PAdoc/ws_host_annullarichetta_v1_pa_doc";
            }
            client.Url = urlService;

            //timeout in millisecondi
            string timeOut = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("ws_host_annullarichetta_v1_pa_doc_timeout", "endpoint_url", codiceRegioneForLoadConfiguration);
            // A missing or non-numeric value falls back to 10000 ms. For example, a configured
            // "30000" gives 30 seconds, while "abc" gives 10 seconds.
            client.Timeout = int.TryParse(timeOut, out int configuredTimeout) ? configuredTimeout : 10000;

            // imposta assertion saml
            try
            {
                // The empty token and a null OTP are passed, and serviceAudience is null on a
                // first call. On the audience retry it carries the endpoint URL.
                client.Assertion = GetSamlAssertion_VENETO(urlService, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, token, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, null, delegateLog, delegateLogFile, serviceAudience).Assertion;
            }
            catch (SoapClientException ex)
            {
                // A SOAP failure while obtaining the assertion is turned into a KO result that
                // shows the service's message to the user, with the code added in the internal
                // message. Any other exception is rethrown.
                lockCredenziali = false;
                xmlInternalResponse = "";
                notifyMessage = ex.Message;
                internalMessage = "Errore Server File Sanitario [" + ex.Code + "]. " + ex.Message;
                _log.Error(internalMessage, ex);
                return ServerResponseStatusType.KO;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw ex;
            }

            //Credenziali proxy
            try
            {
                // Proxy settings are copied only when enabled. The catch logs a hint about the
                // credentials object lacking proxy data, and throw; rethrows with the original
                // stack.
                if (credentialsWithProxy.ProxyEnabled)
                {
                    client.ProxyServer = credentialsWithProxy.ProxyServer;
                    client.ProxyUsername = credentialsWithProxy.ProxyUsername;
                    client.ProxyPassword = credentialsWithProxy.ProxyPassword;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Errore nel settaggio del proxy: " + ex.Message + ". Manca il costruttore di ICredentials di Arsenale che prende anche i dati del proxy.");
                throw;
            }

            try
            {
                // The region and ASL codes are passed along with the request so the client can
                // resolve its configuration.
                AnnullaPrescrittoRicevuta reportRiceve = client.annullaPrescritto(reportReq, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                string esitoAnnullamento = reportRiceve.codEsitoAnnullamento;
                //Esito 0 annullamento eseguito con successo
                if (String.Equals(esitoAnnullamento, "0"))
                {
                    internalMessage = string.Empty;
                    notifyMessage = string.Empty;
                    // On success the internal response XML carries only the returned prescription
                    // number and the current local time; the other fields are left empty.
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponse(string.Empty, reportRiceve.nre, DateTime.Now, string.Empty, string.Empty, string.Empty); ;
                    return ServerResponseStatusType.OK;
                }
                else if (String.Equals(esitoAnnullamento, "1"))
                {
                    //Esito 1 per uno o più errori applicativi (già annullata o prescrizione con annullamento avvenuto in data diversa da quella odierna), vedi lista errori nel messaggio di risposta
                    notifyMessage = string.Empty;
                    // Entries whose own code is "0" are skipped. Each other entry adds "code
                    // text", separated by newlines. For example, errors (E1, a) and (E2, b) give
                    // "E1 a\nE2 b".
                    foreach (erroreRicettaType er1 in reportRiceve.ElencoErroriRicette)
                    {
                        if (!String.Equals(er1.codEsito, "0"))
                        {
                            notifyMessage = notifyMessage + ((string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\n") + er1.codEsito + " " + er1.esito);
                        }
                    }
                    internalMessage = notifyMessage;
                    // Unlike outcome "2", this case still builds the internal response XML with
                    // the prescription number, so the caller gets both the messages and the
                    // identifier.
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponse(string.Empty, reportRiceve.nre, DateTime.Now, string.Empty, string.Empty, string.Empty);
                    return ServerResponseStatusType.KO_MSG_TO_USER;
                }
                else if (String.Equals(esitoAnnullamento, "2"))
                {
                    //Esito 2 per uno o più errori bloccanti (impossibile annullare), vedi lista errori nel messaggio di risposta
                    notifyMessage = string.Empty;
                    // Every listed error is included here, without filtering entries coded "0".
                    // The internal response stays empty.
                    foreach (erroreRicettaType er1 in reportRiceve.ElencoErroriRicette)
                    {
                        notifyMessage = notifyMessage + ((string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\n") + er1.codEsito + " " + er1.esito);
                    }
                    internalMessage = notifyMessage;
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.KO;
                }
                else
                {
                    // The unexpected code is embedded in both messages so that it appears in the
                    // log as well as to the user.
                    notifyMessage = "Risposta del server aggregato non gestita. Codice esito annullamento: " + reportRiceve.codEsitoAnnullamento;
                    internalMessage = notifyMessage;
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.KO;
                }

            }
            catch (SoapClientException ex)
            {
                // This catch handles only SOAP faults thrown by the call above. Anything it
                // rethrows leaves the method, because the general catch below does not see
                // exceptions raised inside a sibling catch.
                _log.Error("Errore nella cancellazione della prescrizione:" + ex.Message);
                if (ex.Code == "InvalidAudienceRestriction")
                {
                    // If an audience was already supplied, this is the retried call or a
                    // caller-chosen audience, so the fault is rethrown. Retrying ends after one
                    // extra attempt.
                    if (!string.IsNullOrEmpty(serviceAudience))
                    {
                        throw ex;
                    }
                    else
                    {
                        // The retry repeats the whole flow, including PIN encryption and a new
                        // assertion, with urlService as the audience. urlService is never empty
                        // here because of the fallback above.
                        return CallCancellationService(xmlExternalPrescription, credentialsWithProxy, cfIntestatarioCredenzialiSAML,
                                                       cfUtenteCorrente, cfTitolareAssistito, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration,
                                                       out lockCredenziali, out xmlInternalResponse,
                                                       out notifyMessage, out internalMessage, delegateLog, delegateLogFile, urlService);
                    }
                }
                else
                {
                    throw ex;
                }

            }
            catch (Exception ex)
            {
                _log.Error("Errore nella cancellazione della prescrizione:" + ex.Message, ex);
                // Before classifying the error, the request captured by the trace extension is
                // handed to GenerateFile together with the exception and the user and region
                // codes.
                GenerateFile(TraceExtension.TraceExtension.XmlRequest, "CancellazioneDematerializzataVeneto", ex, cfUtenteCorrente, codiceRegioneForLoadConfiguration);
                if (ex.Message != null)
                {
                    // The checks run in order on the lower-cased message and the first match wins.
                    // A message containing both "password scaduta" and "account bloccato" takes
                    // the expired-password branch.
                    if (ex.Message.ToLower().Contains("saml token expired"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("password scaduta"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_PASSW_EXPIRED;
                        // Setting lockCredenziali tells the caller the stored credentials should
                        // not be reused; only this case and the two locked-account cases set it.
                        lockCredenziali = true;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("account disabilitato"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("account bloccato"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("utenza locked"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("autenticazione non valida"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("httpexception"))
                    {
                        // A message mentioning an HTTP exception is reported as a timeout with its
                        // own status rather than the generic unreachable-server one.
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusType.KO_MSG_TIMEOUT;
                    }
                }

                // Any message that matches none of the phrases ends here as server unreachable.
                internalMessage = ex.Message;
                notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusType.KO_MSG_NONRAGG;
            }

        }

        /// <summary>
        /// Same contract as CallCancellationService for requests outside the national health
        /// service, with an OTP code added for the SAML request. It has no audience retry; every
        /// exception from the send and parse steps goes through the message classification.
        /// </summary>
        public static ServerResponseStatusType CallCancellationServiceNoSSN(string xmlExternalPrescription, ICredentials credentialsWithProxy, string cfIntestatarioCredenzialiSAML,
                                                                string cfUtenteCorrente, string cfTitolareAssistito, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration,
                                                                string codiceOTP,
                                                                out bool lockCredenziali, out string xmlInternalResponse,
                                                                out string notifyMessage, out string internalMessage, LogExFunction delegateLog, LogFileFunction delegateLogFile = null,
                                                                string serviceAudience = null)
        {
            // uso il token saml valido per l'utente corrente anzichè ricavarlo dal titolare intestatario credenziali
            string token = string.Empty;

            _log.Debug("CancellationDematerializzataVeneto");
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            if (string.IsNullOrEmpty(cfTitolareAssistito))
            {
                String s = "e' stato passato il codice fiscale dell'intestatario della carta regionale non valorizzato. Verificare il passaggio dei parametri.";
                _log.Error(s);
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(s, LogLevel.ERROR, "CancellationDematVeneto", "Maximal2", 1100); //3
            }

            // The TLS certificate configured for the ASL is preferred. When none is configured,
            // the certificate embedded in the library resources is used instead, so cert is never
            // null when building the request.
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = ManagerProxy.getInstance().CertManager.getResourceForAsl("ssl_veneto_arsenale", null, null);
            cert = (cert != null ? cert : new System.Security.Cryptography.X509Certificates.X509Certificate2(Eu.Teltaza.MilleCommons.Resources.Properties.Resources.fse));
            // The shared helper builds the request from the raw prescription XML, the PIN and the
            // certificate; this method does no XML extraction of its own.
            var reportReq = Eu.Teltaza.MilleDemat.DEMAT_BASE.GetMelsarixDematNonSsnCancellationRequest(xmlExternalPrescription, credentialsWithProxy.Pincode, cert);

            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; // per TLS1.2

            //---------========= URL e TIMEOUT ====================--------
            string urlService = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("ws_host_annullarichetta_v1_pa_doc_url", "endpoint_url", codiceRegioneForLoadConfiguration);
            // As in the other method, the region configuration wins and the built-in endpoint
            // applies only to a null or empty value.
            if (string.IsNullOrEmpty(urlService))
            {
                urlService = "https://secure-vci.azienda-zero.it/fse/RetePortaliOn/erettedb/AnnullaPrescrbRicettaBianca";
            }
            // A missing or non-numeric timeout falls back to 10000 ms; the value is passed
            // directly to SendSoapMessage below.
            int timeout = (int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("ws_host_annullarichetta_v1_pa_doc_timeout", "endpoint_url", codiceRegioneForLoadConfiguration), out int configuredTimeout)) ? configuredTimeout : 10000;

            string assertion;
            // imposta assertion saml
            try
            {
                // Unlike the other method, codiceOTP is forwarded here, so the assertion can
                // include the one-time code.
                assertion = GetSamlAssertion_VENETO(urlService, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, token, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, delegateLog, delegateLogFile, serviceAudience).Assertion;
            }
            catch (SoapClientException ex)
            {
                lockCredenziali = false;
                xmlInternalResponse = "";
                notifyMessage = ex.Message;
                internalMessage = "Errore Server File Sanitario [" + ex.Code + "]. " + ex.Message;
                _log.Error(internalMessage, ex);
                return ServerResponseStatusType.KO;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw ex;
            }

            try
            {
                // A generic SOAP client is used instead of a generated proxy. The envelope is
                // therefore built by hand, and the signing and TLS client certificates are passed
                // explicitly.
                var sc = new Utility.SoapClient.SoapBaseClient(delegateLog, delegateLogFile);
                var security_cert = GetCertificatoFirmaSied(codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                var ssl_cert = GetCertificatoClientTls(codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                // The request is serialized under the given element name and namespace, with the
                // SAML assertion embedded in the envelope by GetStrRequest.
                var soapPrescription = GetStrRequest(reportReq, "AnnullaPrescrittoRicettaBiancaRichiesta", assertion, sc, "http://TEMPURI.org/");

                // The request is sent as SOAP 1.1 with no SOAPAction. Both soapSecToken and
                // certificate are null, so authentication relies on the assertion, the signing
                // certificate and the TLS client certificate.
                var xmlResponse = sc.SendSoapMessage(soapPrescription, Utility.SoapClient.SoapAction.NONE, urlService, Utility.SoapClient.SoapVersion.V1_1, timeout,
                    soapSecToken: null, certificate: null, security_cert: security_cert, ssl_cert: ssl_cert, strProtocollo: "http://TEMPURI.org/", returnSoapFault: true, allowMultipleAssertionsInSaml: true);
                Eu.Teltaza.MilleDemat.AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRicevuta reportRiceve_asm;
                // The root attribute must match the response element's name and namespace exactly;
                // otherwise Deserialize throws and the error is reported through the catch below.
                System.Xml.Serialization.XmlRootAttribute xmlRootAttribute = new System.Xml.Serialization.XmlRootAttribute();
                xmlRootAttribute.ElementName = "AnnullaPrescrittoRicettaBiancaRicevuta";
                xmlRootAttribute.Namespace = "http://bean.annullaricettebianche.acs.v1_0.dedalus.eu";
                xmlRootAttribute.IsNullable = true;
                var xml = new System.Xml.Serialization.XmlSerializer(typeof(Eu.Teltaza.MilleDemat.AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRicevuta), xmlRootAttribute);

                // Only the SOAP body is deserialized; the envelope and header are removed by
                // GetSoapBody first.
                using (var reader_asm = new System.IO.StringReader(Utility.Tools.GetSoapBody(xmlResponse)))
                {
                    reportRiceve_asm = (Eu.Teltaza.MilleDemat.AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRicevuta)xml.Deserialize(reader_asm);
                }
                // The ref parameters must be definitely assigned before the call, so both messages
                // start empty. xmlInternalResponse was already set at the top.
                notifyMessage = string.Empty;
                internalMessage = string.Empty;
                // Outcome mapping and the filling of the three ref strings are done entirely by
                // ProcessResponse_CancellationNonSsn_core, whose status is returned as is.
                return DEMAT_MELSARIX.ProcessResponse_CancellationNonSsn_core(reportRiceve_asm, ref xmlInternalResponse, ref notifyMessage, ref internalMessage);
            }
            catch (Exception ex)
            {
                _log.Error("Errore nella cancellazione della prescrizione:" + ex.Message);
                // The traced request is saved before classification, as in the other method, so
                // failed sends leave a record.
                GenerateFile(TraceExtension.TraceExtension.XmlRequest, "CancellazioneDematerializzataVeneto", ex, cfUtenteCorrente, codiceRegioneForLoadConfiguration);
                if (ex.Message != null)
                {
                    // The phrase checks and their results are the same as in
                    // CallCancellationService, tested in the same order with the first match
                    // winning.
                    if (ex.Message.ToLower().Contains("saml token expired"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("password scaduta"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_PASSW_EXPIRED;
                        lockCredenziali = true;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("account disabilitato"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("account bloccato"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("utenza locked"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("autenticazione non valida"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.KO;
                    }
                    else if (ex.Message.ToLower().Contains("httpexception"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusType.KO_MSG_TIMEOUT;
                    }
                }

                // Messages with none of the known phrases are reported as server unreachable, with
                // the raw message kept for the internal log.
                internalMessage = ex.Message;
                notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusType.KO_MSG_NONRAGG;
            }
        }

    }
}
