/*
 * Requests a SAML assertion and uses it to send a "VisualizzaPrescrittoRicettaBianca" SOAP
 * request, which views a non-SSN prescription identified by nrbe, then condenses the reply or any
 * failure into a single status string. CallVisualizationServiceNoSSN builds the request first and
 * configures process-wide TLS settings. It then gets the assertion through
 * GetSamlAssertion_VENETO, sets the process-wide default proxy, sends the message with region/ASL
 * certificates and deserializes the receipt. GetSamlAssertionByCF_VENETO reaches the same
 * assertion helper after resolving credentials, OTP and region from an IMillewin instance. Many
 * returned strings start with a digit followed by "processed", then a newline, then details.
 */
using System;
using System.Net;
using System.IO;
using System.Configuration;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using Utility.SoapClient;
using Utility;
using System.Xml.Serialization;
using Elvetia.Millewin.Contract;
using log4net;
using Eu.Teltaza.MilleCommons.Utility.BasicUtilityInterfaces;
using Eu.Teltaza.MilleCommons.Contract;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using DAO_BASE;
using Eu.Teltaza.MilleDemat.VisualizzaDematNonSsnOTPServiceReference;
using Eu.Teltaza.MilleDemat.VisualizzaDematNonSsnServiceReference;
using Eu.Teltaza.MilleDemat.EmettiOTPServiceReference;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleCommons.Beans.IntegrazioneStruttura;

namespace GarroRex
{
    public partial class GarroRex
    {        
        /// <summary>
        /// Static logger keyed to the declaring type, so every method of this partial class writes
        /// to the same log category.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static string CallVisualizationServiceNoSSN(
        string nrbe, Eu.Teltaza.MilleCommons.Beans.ICredentials credentialsWithProxy
        , string cfIntestatarioCredenzialiSAML
        , string cfUtenteCorrente, string cfTitolareAssistito, string cfAssistito
        , string codiceRegioneForLoadConfiguration
        , string codiceAslForLoadConfiguration
        , string codiceOTP
        , X509Certificate2 certificatoAutenticazionePerDemat
        , string urlVisualizzaDemat
        , LogExFunction delegateLog
        , LogFileFunction delegateLogFile = null
        , string serviceAudience = null)
        {        
            #region Costanti
            string samlToken = string.Empty;
            string esito = "";
            string resultFinal = string.Empty;
            #endregion

            SoapBaseClient objRequestMessage = new SoapBaseClient(delegateLog, delegateLogFile);

            X509Certificate2 certFSE = ManagerProxy.getInstance().CertManager.getResourceForAsl(System.Environment.MachineName, null, null);
            certFSE = (certFSE != null) ? certFSE : new X509Certificate2(Eu.Teltaza.MilleCommons.Resources.Properties.Resources.fse);
            // The public key is cast to RSACryptoServiceProvider, so a certificate whose key is
            // not RSA would throw here, before the try blocks.
            RSACryptoServiceProvider cryptoServiceProvider = (RSACryptoServiceProvider)certFSE.PublicKey.Key;

            // The request body is built before any token is obtained, using a fresh Credentials
            // instance rather than credentialsWithProxy.
            VisualizzaPrescrittoRicettaBiancaRichiesta valcd = DEMAT_MELSARIX.GetRequest_VizualizationNonSsn(nrbe, new Credentials(), cfTitolareAssistito, cfAssistito, cryptoServiceProvider);
            // Sets the callback for the whole process, not just this call: it accepts a server
            // certificate only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (System.Net.Security.RemoteCertificateValidationCallback)((sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; });
            // Also process-wide; enables TLS 1.0, 1.1 and 1.2 for every later ServicePointManager
            // connection.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            string urlSAML = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("URLWcfGestioneDocSaml", MethodInfo.GetCurrentMethod().Name, codiceRegioneForLoadConfiguration);
            if (string.IsNullOrEmpty(urlSAML))
            {
                urlSAML = "http://203.0.113.10:8093/Teltaza.MilleDemat.GestioneDoc.WCF/GestioneDocSOAPService/GestioneDocSOAPService.svc/wsFederate";
            }
            // Timeout in milliseconds for SendSoapMessage; a missing or non-numeric
            // "DematResponseTimeout" value gives 10000.
            int responseTimeoutMillis; int timeout = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DematResponseTimeout", MethodInfo.GetCurrentMethod().Name, codiceRegioneForLoadConfiguration), out responseTimeoutMillis) ? responseTimeoutMillis : 10000;

            try
            {
                // An empty assisted-person fiscal code is only logged, and execution continues; a
                // null value makes the ToLower call in GetSamlAssertion_VENETO throw, which the
                // generic catch returns as its message.
                if (string.IsNullOrEmpty(cfTitolareAssistito))
                {
                    string msg = "Codice fiscale dell'assistito non valorizzato";
                    log.Error(msg);
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(msg, LogLevel.Error, ConfigurationManager.AppSettings["NomeApplicazione"], MethodBase.GetCurrentMethod().Name, 2036);
                }
                samlToken = GetSamlAssertion_VENETO(urlSAML, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, cfAssistito, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, delegateLog, delegateLogFile, serviceAudience).Assertion;
            }
            catch (SoapClientException scex)
            {
                // Token failures end the method here, so no proxy is set and no visualization
                // request is sent.
                log.Error("Demat_CallService::GetSamlAssertion_VENETO: " + scex.Message);
                // Each known security code gets its own numeric prefix, e.g. USER_IS_EXPIRED
                // returns "4processed", a newline, then "Codice: <code> - <message>"; unknown
                // codes return only the "Codice:" part without a prefix.
                if (scex.Code == SecurityError.USERNAME_PASSWORD_ERROR)
                {
                    return "1processed" + Environment.NewLine + "Codice: " + scex.Code + " - " + scex.Message;
                }
                else if (scex.Code == SecurityError.USER_NOT_RAGGRUPPATO)
                {
                    return "2processed" + Environment.NewLine + "Codice: " + scex.Code + " - " + scex.Message;
                }
                else if (scex.Code == SecurityError.ERROR)
                {
                    return "3processed" + Environment.NewLine + "Codice: " + scex.Code + " - " + scex.Message;
                }
                else if (scex.Code == SecurityError.USER_IS_EXPIRED)
                {
                    return "4processed" + Environment.NewLine + "Codice: " + scex.Code + " - " + scex.Message;
                }
                else if (scex.Code == SecurityError.USER_ACCOUNT_DISABLED)
                {
                    return "5processed" + Environment.NewLine + "Codice: " + scex.Code + " - " + scex.Message;
                }
                else if (scex.Code == SecurityError.DATA_IS_NOT_VALID)
                {
                    return "6processed" + Environment.NewLine + "Codice: " + scex.Code + " - " + scex.Message;
                }

                return "Codice: " + scex.Code + " - " + scex.Message;
            }
            catch(Exception ex)
            {
                log.Error("Demat_CallService::CallVisualizationService: " + ex.Message );
                return ex.Message;
            }

            // The default proxy is reset before being optionally replaced, so a proxy left by an
            // earlier call never carries over; this setting is process-wide too.
            WebRequest.DefaultWebProxy = null;
            if (!string.IsNullOrEmpty(credentialsWithProxy.ProxyServer))
            {
                WebProxy wp = new WebProxy(credentialsWithProxy.ProxyServer, true);

                // Explicit proxy credentials are used only when both username and password are
                // set; otherwise the proxy authenticates with the default credentials.
                if (!string.IsNullOrEmpty(credentialsWithProxy.ProxyUsername) && !string.IsNullOrEmpty(credentialsWithProxy.ProxyPassword))
                {
                    wp.Credentials = new NetworkCredential(credentialsWithProxy.ProxyUsername, credentialsWithProxy.ProxyPassword);
                }
                else
                {
                    wp.UseDefaultCredentials = true;
                }
                WebRequest.DefaultWebProxy = wp;
            }

            try
            {
                log.Debug("DEMAT_CallService::CallVisualizationService - CallVisualizationService - START");

                // Both certificates are looked up by region and ASL and passed to SendSoapMessage,
                // one for the signature and one for the TLS client.
                X509Certificate2 certAuthDemat = GetCertificatoFirmaSied(codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                X509Certificate2 certDemat = GetCertificatoClientTls(codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);            
                // Wraps the serialized request in a SOAP envelope that carries the SAML assertion
                // obtained above.
                string soap = GetStrRequest<VisualizzaPrescrittoRicettaBiancaRichiesta>(valcd, "VisualizzaPrescrittoRicettaBianca", samlToken, objRequestMessage);
                string soapResponse = objRequestMessage.SendSoapMessage(soap, "VisualizzaPrescrittoRicettaBianca", urlSAML, SoapVersion.V11, timeout, null, null, certAuthDemat, certDemat, "http://services.millewin.example/ServiceContract/IDEMATService/VisualizzaPrescrittoRicettaBianca", true, true);

                // The root element name and namespace must match the receipt element in the
                // response body, otherwise Deserialize throws and the generic catch handles it.
                XmlRootAttribute xmlRoot = new XmlRootAttribute();
                xmlRoot.ElementName = "VisualizzaPrescrittoRicettaBiancaRicevuta";
                xmlRoot.Namespace = "http://services.millewin.example/DataContract";
                xmlRoot.IsNullable = true;
                XmlSerializer xs = new XmlSerializer(typeof(VisualizzaPrescrittoRicettaBiancaRicevuta), xmlRoot);
                VisualizzaPrescrittoRicettaBiancaRicevuta res;
                using (var reader = new StringReader(Tools.GetSoapBody(soapResponse)))
                {
                    res = (VisualizzaPrescrittoRicettaBiancaRicevuta)xs.Deserialize(reader);
                }

                resultFinal = string.Empty;

                // "0" means success. Its reply is "0processed", a newline, then the process state
                // and mapped text, e.g. state "CA" gives "0processed", newline, "CA - " plus
                // MSG_SERV_PROCESSING, while "BR" maps to "2". Any other state maps to the empty
                // string.
                switch (res.codEsitoVisualizzazione)
                {
                    case "0":
                        string processed = string.Empty;
                        switch (res.statoProcesso)
                        {
                            case "KO_": processed = ""; break;
                            case "BR": processed = "2"; break;
                            case "CA": processed = VenetoMessage.MSG_SERV_PROCESSING; break;
                            case "KO": processed = VenetoMessage.MSG_SERV_NON_RAGG_KO_INIT_PROC; break;
                            case "AP": processed = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT; break;
                            default: processed = ""; break;
                        }
                        resultFinal = "0processed" + Environment.NewLine + res.statoProcesso + " - " + processed;

                        break;
                    // Code "3" lists each recipe error as "code - text" on its own line, skipping
                    // errors coded "BR"; code "4" lists all of them.
                    case "3":
                        foreach (erroreRicettaType er in res.erroreRicetta)
                            if (er.codEsito != "BR")
                                resultFinal = resultFinal + (string.IsNullOrEmpty(resultFinal) ? string.Empty : Environment.NewLine) + er.codEsito + " - " + er.esito;
                        break;
                    case "4":
                        foreach (erroreRicettaType er in res.erroreRicetta)
                            resultFinal = resultFinal + (string.IsNullOrEmpty(resultFinal) ? string.Empty : Environment.NewLine) + er.codEsito + " - " + er.esito;
                        break;
                    // Any other outcome code is returned after the "0processed" prefix and a
                    // newline.
                    default:
                        resultFinal = "0processed" + Environment.NewLine + res.codEsitoVisualizzazione;
                        break;
                }                
                return resultFinal;
            }
            catch (SoapClientException scex)
            {
                log.Error((string)"DEMAT_CallService::CallVisualizationService - CallVisualizationService - Error " + scex.Message);
                // On an unauthenticated-user error, the whole call is repeated once when no
                // serviceAudience was supplied. The repeat passes urlSAML in the serviceAudience
                // position, which is never empty at that point, so a second failure of the same
                // kind is rethrown instead of looping.
                if (scex.Code == SecurityError.UTENTE_IS_NOT_AUTHENTICATED)
                {
                    // nel caso in cui il token non sia valido
                    // non ripeto il metodo
                    if (!string.IsNullOrEmpty(serviceAudience ))
                    {
                        throw scex;
                    }
                    return CallVisualizationServiceNoSSN(nrbe, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, cfAssistito, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, certificatoAutenticazionePerDemat, urlVisualizzaDemat, delegateLog, delegateLogFile, urlSAML);
                }
                return scex.Message;
            }
            #region Exception Manager
            catch (Exception ex)
            {
                log.Error((string)"DEMAT_CallService::CallVisualizationService::Catch: " + ex.Message);
                // Writes the traced XML request and the exception to a file before the message is
                // translated.
                GenerateFile(TraceExtension.TraceExtension.XmlRequest, "NoSSN_Visualization_Exception", ex, cfTitolareAssistito, codiceRegioneForLoadConfiguration);

                // The phrase checks are case-insensitive and all run in order, so when several
                // phrases match, the later one wins. If none matches, the method returns whatever
                // resultFinal held when the exception occurred, e.g. an empty string if the
                // failure came before the switch.
                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("username and/or password incorrect"))
                        resultFinal = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;

                    if (ex.Message.ToLower().Contains("password istance expired"))
                        resultFinal = VenetoMessage.MSG_SERV_PASSW_EXPIRED;

                    if (ex.Message.ToLower().Contains("user is disabled"))
                        resultFinal = VenetoMessage.MSG_SERV_USER_DISABLED;

                    if (ex.Message.ToLower().Contains("username and/or password non valide"))
                        resultFinal = VenetoMessage.MSG_SERV_CRED_NOT_VALID;

                    if (ex.Message.ToLower().Contains("user is expired"))
                        resultFinal = VenetoMessage.MSG_SERV_CRED_NOT_VALID;

                    if (ex.Message.ToLower().Contains("errore di autenticazione"))
                        resultFinal = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;

                    if (ex.Message.ToLower().Contains("errore generico"))
                        resultFinal = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                }
                return resultFinal;
            }
            #endregion
        }

        /// <summary>
        /// Resolves every argument of GetSamlAssertion_VENETO from the IMillewin instance. The
        /// current user and the professional for cfTitolare determine the effective credentials
        /// holder, whose fiscal code selects the OTP option and proxy credentials. The holder's
        /// region is passed, with no ASL code.
        /// </summary>
        public static SoapSecurityToken GetSamlAssertionByCF_VENETO(
        string urlToSpendToken
        , string cfTitolare, string cfAssistito
        , IMillewin millewin
        , LogExFunction delegateLog = null // delegata per il logging
        , LogFileFunction delegateLogFile = null // delegata per il logging su file
        , string serviceAudience = null) // audience del servizio di consenso
            {
                try
                {
                    string esito = "";
                    Beans.User profIstanza = (Beans.User)millewin.User;
                    Beans.User profIst = millewin.GetProfessionistaByCf(cfTitolare);

                    Beans.User profI = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.INTESTATARIO_CREDENZIALI_EFFETTIVO, profIstanza, profIst, esito, millewin); ;
                    string codiceOTP = millewin.GetOpzionePerAssociante(profI.CodiceFiscale, "ConsensoSegnalazioneCodiceOTP");
                    Beans.Credenziali credentialsWithProxy = DaoTools.GetCredenzialsWithProxyByMillewin(esito, profI.CodiceFiscale, false, millewin);

                    return GetSamlAssertion_VENETO(urlToSpendToken, credentialsWithProxy, profI.CodiceFiscale, profIstanza.CodiceFiscale, profIst.CodiceFiscale, cfAssistito, profI.CodiceRegione, null, codiceOTP, delegateLog, delegateLogFile, serviceAudience);
                }
                catch (Exception ex)
                {
                    // Failures are reported through delegateLog only when one was supplied, and
                    // are always rethrown to the caller.
                    if (delegateLog != null)
                    {
                        delegateLog("Errore durante l'ottenimento del token saml: " + ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                    }
                    throw ex;
                }
            }

            /// <summary>
            /// Requests the assertion with both cfUtenteCorrente and cfTitolareAssistito required
            /// non-null, since both are lowercased and trimmed. The latter only feeds the
            /// certificate-type comparison and is not forwarded.
            /// </summary>
            public static SoapSecurityToken GetSamlAssertion_VENETO(
        string urlToSpendToken
        , Eu.Teltaza.MilleCommons.Beans.ICredentials credentialsWithProxy
        , string cfIntestatarioCredenzialiSAML
        , string cfUtenteCorrente
        , string cfTitolareAssistito, string cfAssistito
        , string codiceRegioneForLoadConfiguration
        , string codiceAslForLoadConfiguration
        , string codiceOTP = null
        , LogExFunction delegateLog = null // delegata per il logging
        , LogFileFunction delegateLogFile = null // delegata per il logging su file
        , string serviceAudience = null) // audience del servizio di consenso
        {
            string certType = cfUtenteCorrente.ToLower().Trim() == (cfTitolareAssistito.ToLower().Trim())
                ? "SignT"
                : "SignT";

            // The fiscal codes are forwarded in the order current user, assisted person,
            // credentials holder, followed by credentials, ASL, region, audience and OTP.
            return SoapConfigurationManager.GetSamlAssertion(
                "0",
                certType,
                urlToSpendToken
                , cfUtenteCorrente
                , cfAssistito
                , cfIntestatarioCredenzialiSAML
                , credentialsWithProxy
                , codiceAslForLoadConfiguration
                , codiceRegioneForLoadConfiguration
                , serviceAudience
                , codiceOTP
                , delegateLog
                , delegateLogFile
            );
        }
    }
}
