/*
 * Sends a prescription that is outside the national health service to a regional SOAP service, and
 * turns the reply or the failure into a status plus user and internal messages.
 * CallPrescriptionServiceNoSSN builds an encrypted request from the input XML and gets a SAML
 * assertion from the identity provider. It then wraps the request in a SOAP 1.2 envelope with
 * ComposeSerializedSoapMessageCompliantToBandoDemat, sends it signed and over TLS, and
 * deserializes the receipt. The two certificate helpers pick the signing and client TLS
 * certificates from the configured environment. They can return null, and the send call then gets
 * null for that certificate.
 */
using DAO;
using DAO.Millewin;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat.Beans;
using Eu.Teltaza.MilleDemat.InvioDematNonSsnServiceReference;
using log4net;
using TraceExtension;
using Utility.SoapClient;
using Eu.Teltaza.MilleDemat;
using ICredentials = Eu.Teltaza.MilleCommons.Beans.ICredentials;

namespace GarroRex
{
    public partial class GarroRex
    {
        /// <summary>
        /// One log4net logger for the whole partial class, named after the declaring type found
        /// through reflection.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Metodi pubblici
        /// <summary>
        /// Returns Unprocessable, ServiceUnavailableAndDoRetry or ServiceUnavailableAndDoNotRetry,
        /// or the status chosen by ProcessResponse_PrescriptionNonSsn. It fills notifyMessage for
        /// the user and internalMessage for logs. lockCredenziali is set true only for failures
        /// that point to expired or invalid credentials. Failures while building the request are
        /// rethrown, not mapped to a status.
        /// </summary>
        public static ServerResponseStatusType CallPrescriptionServiceNoSSN(string xmlExternalPrescription, VenetoPrescriptionType _prescription_type, ResponseMetadata responseMetadata, ICredentials credentialsWithProxy, string cfIntestatarioCredenzialiSAML, string cfUtenteCorrente, string cfTitolareAssistito, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string codiceOTP, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage, LogExFunction delegateLog = null, LogFileFunction delegateLogFile = null, string serviceAudience = null)
        {
            // Stays empty and is passed as the actAs value of the SAML request.
            string actAs = string.Empty;
            logger.Debug("[Metodo CallPrescriptionServiceNoSSN]");
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // Default result, overwritten only once a receipt has been processed.
            var result = ServerResponseStatusType.Unprocessable;
            string url = null;
            string _saml_assertion = string.Empty;
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            // Declared outside the try blocks so the send step and the error handler can both
            // reach it.
            InvioPrescrittoRicettaBiancaRichiesta request = null;

            // One client instance is used both to insert the SAML header and to send the message.
            var client = new SoapBaseClient(delegateLog, delegateLogFile);
            try
            {
                // Ricreo l'xmlDocument
                XmlDocument xlmDocument = new XmlDocument();
                xlmDocument.LoadXml(xmlExternalPrescription);

                // A certificate configured for the region takes precedence. When none is found,
                // the certificate embedded in the resources is used instead.
                var asl_cert = ManagerProxy.getInstance().CertManager.getResourceForAsl(codiceRegioneForLoadConfiguration, null, null);
                X509Certificate2 publicCertificate = asl_cert ?? new X509Certificate2(Eu.Teltaza.MilleCommons.Resources.Properties.Resources.fse);

                // The cast throws if the public key is not an RSACryptoServiceProvider. The catch
                // below logs that and rethrows it.
                var publicKey = (RSACryptoServiceProvider)publicCertificate.PublicKey.Key;
                // The request builder receives the parsed XML, the RSA key and the credentials'
                // PIN code.
                request = DEMAT_MELSARIX.GetRequest_PrescriptionNonSsn(xlmDocument, publicKey, credentialsWithProxy.Pincode);
                logger.Debug("[Metodo CallPrescriptionServiceNoSSN] GetRequest_PrescriptionNonSsn completata con successo");
            }
            catch (Exception ex)
            {
                logger.Error("[Metodo CallPrescriptionServiceNoSSN] Errore nella GetRequest_Prescription: " + ex.Message);
                throw ex;
            }
            // ServicePointManager is static, so this callback applies to every later HTTPS call in
            // the process. It accepts a server certificate only when there are no SSL policy
            // errors.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            // Also process-wide: TLS 1.0, 1.1 and 1.2 are allowed.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;


            // The address is read per region. A missing or empty value falls back to the fixed
            // address on the next line.
            string webServiceAddress = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DEMAT_SERVICE_ADDRESS", "service.invio.prescritto.ricetta.demat", codiceRegioneForLoadConfiguration);
            if (string.IsNullOrEmpty(webServiceAddress))
                webServiceAddress = "https://cups.sanita.it:8445/InvioDempotenteServices/InvioDempotenteServicesNso";


            // The timeout comes from configuration. When it is missing or not an integer, TryParse
            // fails and the value 10000 is used.
            int timeout_service = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("SOAP_SERVICE_TIMEOUT", "service.invio.prescritto.ricetta.demat", codiceRegioneForLoadConfiguration), out timeout_service) ? timeout_service : 10000;

            try
            {
                // Richiamo all'IDP per prelevare la SAML
                _saml_assertion = GetSamlAssertion_VENETO(webServiceAddress, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, actAs, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, delegateLog, delegateLogFile, serviceAudience).Assertion;

                // Logs OK = True only when a non-empty assertion came back.
                logger.Debug(string.Format("[Metodo CallPrescriptionServiceNoSSN] IDP access: insert completata correttamente: OK = {0}", !string.IsNullOrEmpty(_saml_assertion)));
            }
            catch (SoapClientException exc)
            {
                logger.Error("[Metodo CallPrescriptionServiceNoSSN] Errore nell accesso all IDP: " + exc.Message + ".");
                logger.Error(string.Format("[Metodo CallPrescriptionServiceNoSSN] webServiceAddress: {0} cfIntestatario: {1} regione: {2} asl: {3}", webServiceAddress, cfIntestatarioCredenzialiSAML, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration));

                // No IDP failure locks the credentials. Each branch below only picks the user
                // message, and the internal message always has the form "[code] message".
                lockCredenziali = false;
                xmlInternalResponse = "";
                if (exc.Code == "IDP001") //Errore generico (COMUNICAZIONE, CERTIFICATO, ETC)
                {
                    notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_AUTH_SERVICE;
                    internalMessage = "[" + exc.Code + "] " + exc.Message;
                }
                else if (exc.Code == "IDP002") //Credenziali errate
                {
                    notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                    internalMessage = "[" + exc.Code + "] " + exc.Message;
                }
                else if (exc.Code == "IDP003") //Credenziali scadute
                {
                    // Expired credentials (IDP003) show the same user message as wrong credentials
                    // (IDP002).
                    notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                    internalMessage = "[" + exc.Code + "] " + exc.Message;
                }
                else if (exc.Code == "IDP004") //Nessun Profilo custom
                {
                    notifyMessage = VenetoMessage.MSG_SERV_PROF_NOT_EXIST;
                    internalMessage = "[" + exc.Code + "] " + exc.Message;
                }
                else if (exc.Code == "IDP005") //Errore nell'applicazione del Profilo
                {
                    notifyMessage = VenetoMessage.MSG_INTERNAL_SERVER_ERROR;
                    internalMessage = "[" + exc.Code + "] " + exc.Message;
                }
                else if (exc.Code == "IDP006")
                {
                    notifyMessage = VenetoMessage.MSG_SERV_CF_ASSIST_WRONG;
                    internalMessage = "[" + exc.Code + "] " + exc.Message;
                }
                else
                {
                    // For an unknown code the raw exception message is shown to the user.
                    notifyMessage = exc.Message;
                    internalMessage = "[" + exc.Code + "] " + exc.Message;
                }

                return ServerResponseStatusType.Unprocessable;
            }
            catch (Exception exc)
            {
                logger.Error("[Metodo CallPrescriptionServiceNoSSN] Errore nell accesso all IDP: " + exc.Message + ".");
                logger.Error(string.Format("[Metodo CallPrescriptionServiceNoSSN] webServiceAddress: {0} cfIntestatario: {1} regione: {2} asl: {3}", webServiceAddress, cfIntestatarioCredenzialiSAML, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration));

                if (exc.Message != null)
                {
                    // The match ignores case. Only this message produces an early Unprocessable
                    // result.
                    if (exc.Message.ToLower().Contains("server was unable to process request".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_INTERNAL_SERVER_ERROR;
                        return ServerResponseStatusType.Unprocessable;
                    }
                }
                else
                {
                    // A null message is rethrown. A non-null message that does not match the text
                    // above leaves the catch, and execution goes on to the send step with
                    // _saml_assertion still holding its previous value.
                    throw exc;
                }
            }

            try
            {
                // cert pubblico e privato
                X509Certificate2 privateCertificate = GetCertificatoFirmaSied(codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                // Null outside the two environments checked in GetCertificatoClientTls.
                X509Certificate2 tlsCertificate = GetCertificatoClientTls(codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);

                // The SAML header is added only when the assertion is non-empty.
                string message = ComposeSerializedSoapMessageCompliantToBandoDemat<InvioPrescrittoRicettaBiancaRichiesta>(request, "http://fse.regione.veneto.it/InvioPrescrittoRicettaBiancaRichiesta", _saml_assertion, client);
                // The message is sent as SOAP 1.2 with the soap action shown, the configured
                // timeout and both certificates.
                var _xmlResponse = client.SendSoapMessage(message, "InvioPrescrittoRicettaBianca", webServiceAddress, SoapVersion.Soap12, timeout_service, null, null, privateCertificate, tlsCertificate, serviceAudience, true, true);

                // The root element name and namespace are given explicitly so the serializer
                // matches the element in the receipt body.
                XmlRootAttribute xmlRoot = new XmlRootAttribute();
                xmlRoot.ElementName = "InvioPrescrittoRicettaBiancaRicevuta";
                xmlRoot.Namespace = "http://fse.regione.veneto.it/InvioDematerializzatoNonSso/Model";
                xmlRoot.IsNullable = true;
                XmlSerializer serializerForExplanationOfBenefit = new XmlSerializer(typeof(InvioPrescrittoRicettaBiancaRicevuta), xmlRoot);
                InvioPrescrittoRicettaBiancaRicevuta response = null;
                // Only the SOAP body, as extracted from the raw response, is deserialized.
                using (var reader = new StringReader(Utility.Tools.GetSoapBody(_xmlResponse)))
                {
                    response = (InvioPrescrittoRicettaBiancaRicevuta)serializerForExplanationOfBenefit.Deserialize(reader);
                }

                // ProcessResponse_PrescriptionNonSsn fills the outputs first. The switch below
                // overrides them for three outcome codes, and every other code returns this result
                // unchanged.
                result = DEMAT_MELSARIX.ProcessResponse_PrescriptionNonSsn(response, ref xmlInternalResponse, ref notifyMessage, ref internalMessage);
				// INIZIO GESTIONE codici da 038 a 058 e 998, 999 NON RAGGIUNGIBILE TIMEOUT 
				switch (response.codEsitoInserimento)
				{
					// Error codes are joined as "code text" pairs separated by spaces. For
					// example, errors (A, x) and (B, y) give "A x B y". A null error list gives a
					// fixed placeholder text instead.
					case PrescriptionVeneto.ERROR_CODE_998:
						notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC;
						// refactor: concatenate errors into the internal message string
						var err_998 = string.Empty;
						if (response.erroreRicetta != null)
						{
							foreach (var erroreRicetta in response.erroreRicetta)
								err_998 += (string.IsNullOrEmpty(err_998) ? string.Empty : " ") + erroreRicetta.codEsito + " " + erroreRicetta.esito;
						}
						else
						{
							err_998 = "Errore non specificato";
						}
						internalMessage = err_998;
						xmlInternalResponse = string.Empty;
						// Marked as retryable, and the internal XML response is cleared.
						return ServerResponseStatusType.ServiceUnavailableAndDoRetry;
					// Handled the same way as code 998.
					case PrescriptionVeneto.ERROR_CODE_999:
						notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC;
						// refactor: concatenate errors into the internal message string
						var err_999 = string.Empty;
						if (response.erroreRicetta != null)
						{
							foreach (var erroreRicetta in response.erroreRicetta)
								err_999 += (string.IsNullOrEmpty(err_999) ? string.Empty : " ") + erroreRicetta.codEsito + " " + erroreRicetta.esito;
						}
						else
						{
							err_999 = "Errore non specificato";
						}
						internalMessage = err_999;
						xmlInternalResponse = string.Empty;
						return ServerResponseStatusType.ServiceUnavailableAndDoRetry;
					// The joined error text goes to both the user and internal messages. The loop
					// assumes erroreRicetta is not null.
					case PrescriptionVeneto.ERROR_CODE_65:
						notifyMessage = string.Empty;
						foreach (var erroreRicetta in response.erroreRicetta)
						{
							notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : " ") + erroreRicetta.codEsito + " " + erroreRicetta.esito;
						}
						internalMessage = notifyMessage;
						xmlInternalResponse = string.Empty;
						return ServerResponseStatusType.Unprocessable;
				}
				// FINE GESTIONE codici da 038 a 058 e 998, 999 NON RAGGIUNGIBILE TIMEOUT
				return result;
            }
            catch (SoapClientException exc)
            {
                logger.Error("[Metodo CallPrescriptionServiceNoSSN] Errore nell accesso all WS: " + exc.Message);

                // Only code MWB003 is handled here. Every other SoapClientException is rethrown to
                // the caller.
                if (exc.Code == "MWB003") // (XML DA FIRMRE NON TROVATO SOAP BODY)
                {
                    // Once serviceAudience is non-empty, MWB003 is rethrown instead of retried.
                    if (!string.IsNullOrEmpty(serviceAudience))
                    {
                        throw exc;
                    }
                    else
                    {
                        // Retries the whole call once, passing webServiceAddress as the
                        // serviceAudience argument. That makes serviceAudience non-empty in the
                        // nested call, so a second MWB003 is rethrown, and every output comes from
                        // the nested call.
                        return CallPrescriptionServiceNoSSN(xmlExternalPrescription, _prescription_type, responseMetadata, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage, delegateLog, delegateLogFile, webServiceAddress);
                    }
                }
                else
                {
                    throw exc;
                }
            }
            catch (Exception exc)
            {
                logger.Error("[Metodo CallPrescriptionServiceNoSSN] Errore nell accesso all WS: " + exc.Message);
                // Writes a trace file from the traced XML request, the exception, and the doctor
                // code and region taken from the built request.
                GenerateFile(TraceExtension.TraceExtension.XmlRequest, VenetoService.SERVICE_NAME_PRESCRIPTION_NO_SSN, exc, request.cfMedico, request.codRegione);

                #region Decodifica eccezioni di ritorno
                // The checks ignore case and are tried in order, and the first match wins. A
                // message holding both "(500) Internal Server Error." and "SOAP-ENV:Server" is
                // treated as an authentication error without locking the credentials.
                if (exc.Message != null)
                {
                    if (exc.Message.ToLower().Contains("(500) Internal Server Error.".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Unprocessable;
                    }
                    //errori del tipo: "ExceptionCode: SOAP-ENV:Server ExceptionMessage: WSE: Security timestamp expired"
                    else if (exc.Message.ToLower().Contains("SOAP-ENV:Server".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_PASSW_EXPIRED;
                        // The credentials are locked along with the expired-password message.
                        lockCredenziali = true;
                        return ServerResponseStatusType.Unprocessable;
                    }
                    else if (exc.Message.ToLower().Contains("@CodMessaggio3050@".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.Unprocessable;
                    }
                    else if (exc.Message.ToLower().Contains("@CodMessaggio4206@".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        // Codes 4206 and 4200 both lock the credentials and show the
                        // invalid-credentials message.
                        lockCredenziali = true;
                        return ServerResponseStatusType.Unprocessable;
                    }
                    else if (exc.Message.ToLower().Contains("@CodMessaggio4200@".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Unprocessable;
                    }
                    else if (exc.Message.ToLower().Contains("@CodMessaggio1101@".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Unprocessable;
                    }
                    else if (exc.Message.ToLower().Contains("Timeout expired. The timeout period elapsed".ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        // A timeout is the only message-text case here that asks for a retry.
                        return ServerResponseStatusType.ServiceUnavailableAndDoRetry;
                    }
                    else if (!string.IsNullOrEmpty(url))
                    {
                        //errore di connessione remota
                        if (url.Contains("The request failed with an empty response"))
                        {
                            internalMessage = url;
                            notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                            return ServerResponseStatusType.ServiceUnavailableAndDoRetry;
                        }
                        else if (url.Contains("The remote name could not be resolved"))
                        {
                            internalMessage = url;
                            notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG;
                            return ServerResponseStatusType.ServiceUnavailableAndDoNotRetry;
                        }
                    }
                }


                //aggiungo il dettaglio Soap se presente
                string detailtext = string.Empty;
                try
                {
                    // The as-cast gives null for exceptions that are not SOAP faults, and then no
                    // detail is added.
                    SoapException exSoap = exc as SoapException;
                    if (exSoap != null && exSoap.Detail != null)
                    {
                        detailtext = exSoap.Detail.InnerText;
                        if (!string.IsNullOrEmpty(detailtext))
                        {
                            detailtext = " Dettaglio: " + detailtext;
                        }
                    }
                }
                catch (Exception)
                {
                    //se fallisce non ci interessa, non ho il dettaglio
                }


                // The SOAP detail, when present, goes only into the internal message. The user
                // sees the bare exception message.
                internalMessage = exc.Message + detailtext;
                notifyMessage = exc.Message;
                return ServerResponseStatusType.Unprocessable;
                #endregion
            }
        }

        #endregion

        #region Metodi privati

        /// <summary>
        /// Returns null when the region's FSE environment equals PRODUCTION. In any other
        /// environment it loads the certificate configuration for the region and ASL, then reads
        /// the SAML key certificate.
        /// </summary>
        private static X509Certificate2 GetCertificatoFirmaSied(string codice_regione, string cod_asl)
        {
            X509Certificate2 Certificato = null;
            if (!VenetoEnvironment.PRODUCTION.Equals((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("VENETO_FSE_ENVIRONMENT", "FSE_environment", codice_regione)))
            {
                // The flag returned by the configuration load decides whether GetX509Certificate
                // uses test-environment certificates.
                bool certificateTestEnvironment = DAO_BASE.SoapConfigurationManager.LoadConfigurationForGetCertificate("MWB_PATH_CONFIG", codice_regione, cod_asl, null);
                Certificato = DAO_BASE.SoapConfigurationManager.GetX509Certificate("MWB_CERT_SAML_KEY", string.Empty, null, certificateTestEnvironment);
            }
            return Certificato;
        }

        /// <summary>
        /// Restituisce il certificato client per la trasmissione della chiamata in https
        /// </summary>
        /// <param name="codice_regione"></param>
        /// <param name="cod_asl"></param>
        /// <returns></returns>
        private static X509Certificate2 GetCertificatoClientTls(string codice_regione, string cod_asl)
        {
            // Stays null, and is returned null, unless the environment is SINAILE or
            // SINAILE_INFRAREGIONALE.
            X509Certificate2 certificate = null;
            // The environment property is read again for the second comparison.
            if (VenetoEnvironment.SINAILE.Equals((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("VENETO_FSE_ENVIRONMENT", "FSE_environment", codice_regione)) || VenetoEnvironment.SINAILE_INFRAREGIONALE.Equals((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("VENETO_FSE_ENVIRONMENT", "FSE_environment", codice_regione)))
            {
                // In both of those environments the certificate named "certificato_soap_sinaile"
                // is loaded for the region and ASL.
                certificate = ManagerProxy.getInstance().CertManager.getResourceForAsl("certificato_soap_sinaile", codice_regione, cod_asl);
                return certificate;
            }

            return certificate;
        }

        #region Utility
        /// <summary>
        /// Compone il messaggio SOAP serializzato della richiesta, con l'asserzione SAML se presente
        /// </summary>
        /// <param name="request"></param>
        /// <param name="namespace"></param>
        /// <param name="saml_assertion"></param>
        /// <param name="client"></param>
        /// <returns></returns>
        private static string ComposeSerializedSoapMessageCompliantToBandoDemat<T>(T request, string @namespace, string saml_assertion, SoapBaseClient client)
        {
            //serializzo request
            StringBuilder sbMessage = new StringBuilder();
            // The envelope uses the SOAP 1.2 namespace, which matches the Soap12 version used when
            // sending.
            sbMessage.Append("<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body>");
            // The wrapper element name is fixed whatever T is, and it is given the namespace
            // passed in as its default namespace.
            sbMessage.Append("<InvioPrescrittoRicettaBiancaRichiesta xmlns=\"" + @namespace + "\">");
            string requestBody = string.Empty;

            // Passing an explicit namespace set stops the serializer adding its default xsi and
            // xsd declarations.
            System.Xml.Serialization.XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            XmlWriterSettings XmlSettings = new XmlWriterSettings();
            // The body is embedded inside the envelope, and an XML declaration in the middle of
            // the text would make it invalid.
            XmlSettings.OmitXmlDeclaration = true;
            using (StringWriter stringWriterRequest = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriterRequest, XmlSettings))
                {
                    XmlSerializer serializerRequest = new XmlSerializer(typeof(T));
                    // An empty prefix mapped to the namespace makes it the default xmlns on the
                    // serialized root.
                    ns.Add(string.Empty, @namespace);
                    serializerRequest.Serialize(xmlWriter, request, ns);

                    requestBody = stringWriterRequest.ToString();
                }
            }

            // Holds the serialized root start tag without its closing '>'. For example, for '<X
            // xmlns="n">...' it is '<X xmlns="n"'. If the text had no '>', IndexOf would return -1
            // and Substring would throw.
            string xmlHeaderOld = requestBody.Substring(0, requestBody.IndexOf(">"));
            requestBody = requestBody.Replace(xmlHeaderOld, "<" + xmlHeaderOld.Substring(1));
            requestBody = requestBody.Replace("</" + xmlHeaderOld.Substring(1), "</" + xmlHeaderOld.Substring(1));

            // The serialized request ends up nested inside the fixed wrapper element.
            sbMessage.Append(requestBody);
            sbMessage.Append("</InvioPrescrittoRicettaBiancaRichiesta>");
            sbMessage.Append("</soap:Body>");
            sbMessage.Append("</soap:Envelope>");

            string soapMessage = sbMessage.ToString();
            if (!string.IsNullOrEmpty(saml_assertion))
            {
                // InsertAuthentication on the shared client adds the assertion to the finished
                // envelope text.
                soapMessage = client.InsertAuthentication(soapMessage, saml_assertion);
            }

            return soapMessage;
        }
        #endregion
        #endregion
    }
}
