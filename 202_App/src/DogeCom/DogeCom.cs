/*
 * Exposes a COM object whose methods get a SAML assertion for the "VENETO" project and use it to
 * call SOAP services, a FHIR search or patient-list services, or to change a stored password. The
 * caller sets the three proxy properties first, and every later call reads them: they go into the
 * credentials built by GetCredentialsWithProxy and into each SoapBaseClient that sends a message.
 * Each *_Auth2F method runs the same loop: build the credentials, get a fresh assertion from
 * MilleAuthHelper, then hand the assertion to a private sender. If a pass fails, the method logs
 * the error and asks MwinAuth2F.VerifyNotValidAuth2F whether to try the whole pass again. All
 * logging goes through the static delegates, which write to the ManagerProxy singleton's log and
 * debug-message managers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Text;
using System.Xml;

using System.Security.Cryptography.X509Certificates;

using System.Reflection;
using Utility.SoapClient;

using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.NORVATEC.PatientsClient;
using Eu.Teltaza.MilleCommons.FhirManager;
using DAO.Millewin;

namespace DogeCom
{
    /// <summary>
    /// An IDispatch interface lets late-bound COM clients call members by name. The array
    /// parameters are typed object, so a COM array arrives as a managed Array, which
    /// GetListFromObject then reads through reflection.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    interface IDogeCom
    {
        /// <summary>
        /// The proxy settings stay on the instance and are applied to every later call. A null or
        /// empty ProxyServer means no proxy is configured.
        /// </summary>
        string ProxyServer { get; set; }
        string ProxyUsername { get; set; }
        string ProxyPassword { get; set; }
        /// <summary>
        /// Changes the password for the given project and credential holder. It returns nothing and
        /// reports failure only by throwing.
        /// </summary>
        void UpdatePassword(string projectIdForLoadConfiguration, string url, string certificateToEncryptPwd_filename, string username, string oldPassword, string newPassword, string codiceRegioneIntestatarioCredenziali, string codiceAslIntestatarioCredenziali);

        /// <summary>
        /// Returns only the assertion text of the token obtained with the OTP code, not the token
        /// object.
        /// </summary>
        string GetSamlAssertion_OTP(string projectIdForLoadConfiguration, string requestContext, string urlToSpendToken, string username, string password, string cfIntestatarioCredenziali,
           string idIntestatarioCredenziali, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration,
           string cfUtenteCorrente, string patientId, string serviceAudience, string codiceOTP);

        // ---auth
        string SendSoapMessage_Auth2F(string service, string urlToSpendToken, string requestContext, string username, string password, string cfIntestatarioCredenziali,
             string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience, string action, string soapVersion, string message, int timeout);

        /// <summary>
        /// Same flow as SendSoapMessage_Auth2F. attachmentArray must be a one-dimensional array of
        /// strings, and each string becomes one attachment.
        /// </summary>
        string SendSoapMessageWithAttachmentArray_Auth2F(string service, string urlToSpendToken, string requestContext, string username, string password, string cfIntestatarioCredenziali,
               string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience, string action, string soapVersion, string message, int timeout, object attachmentArray, bool mtomMode);
        
        /// <summary>
        /// resource and criteriaArray describe a FHIR search. Each criteria element is a name=value
        /// query string, and a null array means no criteria.
        /// </summary>
        string FhirServiceSearch_Auth2F(string service, string urlToSpendToken, string requestContext, string username, string password, string cfIntestatarioCredenziali,
            string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience, string resource, object criteriaArray, int timeout);

        /// <summary>
        /// The service name is fixed inside the implementation, so this method has no service
        /// parameter. A non-empty forcedResponseForDebug is passed on to the patients client.
        /// </summary>
        string VenetoGetPatientList_Auth2F(string urlToSpendToken, string requestContext, string username, string password, string cfIntestatarioCredenziali,
            string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience,
            string forcedResponseForDebug, int timeout);

        /// <summary>
        /// Same shape as VenetoGetPatientList_Auth2F, but it requests the list of new choices,
        /// revocations and absences instead.
        /// </summary>
        string VenetoGetNewPatientList_Auth2F(string urlToSpendToken, string requestContext, string username, string password, string cfIntestatarioCredenziali,
            string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience,
            string forcedResponseForDebug, int timeout);
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM sees only IDogeCom. The ProgId is the name a late-bound
    /// client uses to create the object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DogeCom.1.0")]
    [ComVisible(true)]
    public class DogeCom : IDogeCom
    {
        /// <summary>
        /// Instance fields, so each COM object keeps its own proxy settings. They are read at the
        /// moment of each call and not copied earlier.
        /// </summary>
        private string _proxyServer;
        private string _proxyUsername;
        private string _proxyPassword;

        #region semplificazione delegate di log

        /// <summary>
        /// Writes the same text to two sinks: the debug log under the fixed category "DogeCom", and
        /// the debug message manager, both keyed by loggerName. The ex argument reaches neither
        /// sink; only logString, the level and loggerName are recorded.
        /// </summary>
        private static void _delegateLog(string logString, LogLevel logLevel, string loggerName, Exception ex)
        {
            ManagerProxy
                .getInstance()
                .DebugLogManager
                .Log(logString, logLevel, "DogeCom", loggerName);

            ManagerProxy
            .getInstance()
            .DebugMessageManager
            .MsgDbg(loggerName, logString, logLevel);
        }
        /// <summary>
        /// This has the same body as _delegateLog. It is passed to FhirManager wrapped as its
        /// three-argument LogFunction.
        /// </summary>
        private static void _delegateExLog(string logString, LogLevel logLevel, string loggerName, Exception ex)
        {
            ManagerProxy
                .getInstance()
                .DebugLogManager
                .Log(logString, logLevel, "DogeCom", loggerName);

            ManagerProxy
            .getInstance()
            .DebugMessageManager
            .MsgDbg(loggerName, logString, logLevel);
        }
        /// <summary>
        /// The relative file name is always resolved under the "VENETO" project folder by
        /// LogCommon.GetProjectFilename, whatever project the current call belongs to.
        /// bOverwriteMode is passed through unchanged.
        /// </summary>
        private static void _delegateLogFile(string logString, string relFileName, bool bOverwriteMode)
        {
            ManagerProxy
                .getInstance()
                .DebugLogManager
                .LogFile(logString, LogCommon.GetProjectFilename("VENETO", relFileName), bOverwriteMode);
        }

        #endregion

        /// <summary>
        /// Plain pass-throughs to the backing fields, with no checking. An empty ProxyServer turns
        /// proxy use off in both GetCredentialsWithProxy and the SOAP senders, even if a username
        /// and password are set.
        /// </summary>
        public string ProxyServer { get => _proxyServer; set => _proxyServer = value; }
        public string ProxyUsername { get => _proxyUsername; set => _proxyUsername = value; }
        public string ProxyPassword { get => _proxyPassword; set => _proxyPassword = value; }

        /// <summary>
        /// Hands every argument, plus the current proxy fields and both log delegates, to
        /// SoapConfigurationManager.UpdatePassword, which does all the work. This method adds only
        /// error logging.
        /// </summary>
        public void UpdatePassword(string projectIdForLoadConfiguration, string url, string certificateToEncryptPwd_filename, string username, string oldPassword, string newPassword, 
            string codiceRegioneIntestatarioCredenziali, string codiceAslIntestatarioCredenziali)
        {
            try
            {
                
                DAO_BASE.SoapConfigurationManager.UpdatePassword(projectIdForLoadConfiguration, url, certificateToEncryptPwd_filename, username, oldPassword, newPassword, codiceRegioneIntestatarioCredenziali, codiceAslIntestatarioCredenziali,
                    this._proxyServer, this._proxyUsername, this._proxyPassword,
                    _delegateLog, _delegateLogFile);
            }
            catch (Exception ex)
            {
                // GetCurrentMethod().Name yields "UpdatePassword", so each error entry is keyed by
                // the method that caught it. The same pattern is used throughout.
                _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
           
        }

        // GET SAML OTP 
        public string GetSamlAssertion_OTP(string projectIdForLoadConfiguration, string requestContext,string urlToSpendToken, string username, string password, string cfIntestatarioCredenziali, 
            string idIntestatarioCredenziali, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration,
            string cfUtenteCorrente, string patientId, string serviceAudience,string codiceOTP = null)
        {
            SoapSecurityToken securityToken = null;
            try
            {
                // The credentials carry the username, the password and, when ProxyServer is set,
                // the proxy settings. They are then converted for the "VENETO" project together
                // with the credential holder's fiscal code.
                Beans.Credenziali cred = this.GetCredentialsWithProxy(username, password);
                securityToken = GarroRex.GarroRex.GetSamlAssertion_VENETO(urlToSpendToken, requestContext, Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(cred, "VENETO", cfIntestatarioCredenziali), cfIntestatarioCredenziali, cfUtenteCorrente, 
                    patientId, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, _delegateLog, _delegateLogFile, serviceAudience); 

                // A null token counts as a cancelled operation: the exception is logged by the
                // catch below and reaches the COM caller. A token whose Assertion is empty is not
                // caught by this check.
                if(securityToken == null ) {
					throw new Exception("Operazione annullata.");
                }

            }
            catch (Exception ex)
            {
                _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
            // The null check above means a token always exists here. The returned assertion string
            // itself may still be null or empty.
            return securityToken?.Assertion;
        }


        // ----- Soap service with authentication with 2F - OTP


        public string SendSoapMessage_Auth2F (string service, string urlToSpendToken, string requestContext, string username, string password,
            string cfIntestatarioCredenziali, string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience,
               string action, string soapVersion, string message, int timeout)
        {
            // res keeps its empty value only if the sender returns empty. Every other way out of
            // the loop either assigns res or throws.
            string res = string.Empty;
            bool retry;
            do
            {
                // Reset at the top of every pass so that a successful pass ends the loop. No pass
                // count is kept, so looping stops only on success or when VerifyNotValidAuth2F
                // returns false.
                retry = false;
                try
                {
                    // Credentials and the assertion are fetched again on every pass, so a retry
                    // works with a new token and not the one that failed.
                    var credenziali = GetCredentialsWithProxy(username, password);
                    Credentials credenzialiDemat= Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(credenziali, "VENETO", cfIntestatarioCredenziali);
                    SoapSecurityToken samlResult = MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO(service, urlToSpendToken, requestContext,
                        credenzialiDemat, cfIntestatarioCredenziali, cfUtenteCorrente, patientId,
                        codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, _delegateLog, _delegateLogFile, serviceAudience);

                    // A null token and a blank assertion are both turned into an exception. That
                    // sends them through the same catch and retry decision as a transport failure.
                    if (!string.IsNullOrWhiteSpace(samlResult?.Assertion))
                    {
                        // The caller's body XML is wrapped in a SOAP envelope with a WS-Addressing
                        // header first. InsertAuthentication then places the assertion into that
                        // envelope, so the order of these two steps matters.
                        string envelope = BuildSoapEnvelope(urlToSpendToken, action, soapVersion, message);
                        string envelopeWithSecurity = this.InsertAuthentication(envelope, samlResult?.Assertion);
                        // The fixed project id "VENETO" chooses the signing certificate inside
                        // SendSoapMessage_2. The URL used to spend the token is also the endpoint
                        // the message is sent to.
                        res = this.SendSoapMessage_2("VENETO", urlToSpendToken, action, soapVersion,
                         envelopeWithSecurity, timeout);
                    }
                    else
                    {
                        throw new Exception("recupero token fallito");
                    }
                }
                catch (Exception ex)
                {
                     _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);

					// The decision to retry rests only on the exception message together with the
					// project, service, region and current user. For example, if
					// VerifyNotValidAuth2F returns true for a message about an invalid second
					// factor, the next pass fetches a new token; if it returns false, the
					// exception propagates.
					MilleAuth.IAuth auth2F = new MilleAuth.MwinAuth2F();
					retry = auth2F.VerifyNotValidAuth2F(ex.Message, "VENETO", service, codiceRegioneForLoadConfiguration, cfUtenteCorrente);

					if (!retry)
					{
						throw ex;
					}
				}
            } while (retry);
            return res;
        }


        /// <summary>
        /// Identical to SendSoapMessage_Auth2F, except that the signed envelope goes to
        /// SendSoapMessageWithAttachmentArray together with the attachments and the MTOM flag.
        /// </summary>
        public string SendSoapMessageWithAttachmentArray_Auth2F(string service, string urlToSpendToken, string requestContext, string username, string password, 
            string cfIntestatarioCredenziali, string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience,
            string action, string soapVersion, string message, int timeout, object attachmentArray, bool mtomMode)
        {
            string res = string.Empty;
            bool retry;
            do
            {
                retry = false;
                try
                {
                    var credenziali = GetCredentialsWithProxy(username, password);
                    Credentials credenzialiDemat = Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(credenziali, "VENETO", cfIntestatarioCredenziali);
                    SoapSecurityToken samlResult = MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO(service, urlToSpendToken, requestContext,
                        credenzialiDemat, cfIntestatarioCredenziali, cfUtenteCorrente, patientId,
                        codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, _delegateLog, _delegateLogFile, serviceAudience);

                    // A blank or missing assertion is rejected here before any attachment is
                    // encoded.
                    if (!string.IsNullOrWhiteSpace(samlResult?.Assertion))
                    {
                        string envelope = BuildSoapEnvelope(urlToSpendToken, action, soapVersion, message);
                        string envelopeWithSecurity = this.InsertAuthentication(envelope, samlResult?.Assertion);
                        res = this.SendSoapMessageWithAttachmentArray("VENETO", urlToSpendToken, action, soapVersion,
                      envelopeWithSecurity, attachmentArray, mtomMode, timeout);
                    }
                    else
                    {
                        throw new Exception("recupero token fallito");
                    }
                }
                catch (Exception ex)
                {
                    _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);

                    // The retry check uses the service argument, as in SendSoapMessage_Auth2F, so
                    // both methods judge failures the same way.
                    MilleAuth.IAuth auth2F = new MilleAuth.MwinAuth2F();
                    retry = auth2F.VerifyNotValidAuth2F(ex.Message,  "VENETO", service,  codiceRegioneForLoadConfiguration,  cfUtenteCorrente);

                    if (!retry)
                    {
                        throw ex;
                    }
                }
            } while (retry);
            return res;
        }


        // service FHIR - Auth2F - OTP
        // Example:
        //<service_url>?<query_parameters>
        //service url: %URL_DOGE%/fhir/Patient
        //query_paratmeters: the query parameters from a search are always a form of one or more name/value pairs 
        //Examples:
        //GET [baseUrl]/Patient + 
        //      Patient?name=peter(family or given) 
        //      Patient?identifier=http://acme.org/Tax_ID|12345 
        //      Patient?name=peter&identifier=http://acme.org/Tax_ID|12345 (and relation) 
        public string FhirServiceSearch_Auth2F(string service, string urlToSpendToken, string requestContext, string username, string password, 
            string cfIntestatarioCredenziali, string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience,
            string resource, object criteriaArray, int timeout)
        {
            // Same retry loop as the SOAP methods, but no envelope is built: the assertion goes
            // straight to FhirServiceSearch, which sends it with the search.
            string res = string.Empty;
            bool retry;
            do
            {
                retry = false;
                try
                {
                    var credenziali = GetCredentialsWithProxy(username, password);
                    Credentials credenzialiDemat = Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(credenziali, "VENETO", cfIntestatarioCredenziali);
                    SoapSecurityToken samlResult = MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO(service, urlToSpendToken, requestContext,
                        credenzialiDemat, cfIntestatarioCredenziali, cfUtenteCorrente, patientId, 
                        codiceRegioneForLoadConfiguration,codiceAslForLoadConfiguration, _delegateLog, _delegateLogFile, serviceAudience);

                    if (!string.IsNullOrWhiteSpace(samlResult?.Assertion))
                    {
                        // urlToSpendToken doubles as the FHIR base URL to which the resource name
                        // and criteria are appended.
                        res =  this.FhirServiceSearch("VENETO", urlToSpendToken, resource, criteriaArray, samlResult?.Assertion, timeout); 
                    }
                    else
                    {
                        throw new Exception("recupero token fallito");
                    }
                }
                catch (Exception ex)
                {
                    _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);

                    MilleAuth.IAuth auth2F = new MilleAuth.MwinAuth2F();
                    retry = auth2F.VerifyNotValidAuth2F(ex.Message,  "VENETO", service,  codiceRegioneForLoadConfiguration,  cfUtenteCorrente);

                    if (!retry)
                    {
                        throw ex;
                    }
                }
            } while (retry);
            return res;
        }


       

        /// <summary>
        /// The token is requested for the fixed service name "GetMyPatients", and the retry check
        /// uses the same name. The endpoint is urlToSpendToken, passed on as the forced endpoint.
        /// </summary>
        public string VenetoGetPatientList_Auth2F( string urlToSpendToken, string requestContext, string username, string password,
            string cfIntestatarioCredenziali, string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience,
            string forcedResponseForDebug, int timeout)
        {
            string res = string.Empty;
            bool retry;
            do
            {
                retry = false;
                try
                {
                    var credenziali = GetCredentialsWithProxy(username, password);
                    Credentials credenzialiDemat = Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(credenziali, "VENETO", cfIntestatarioCredenziali);
                    SoapSecurityToken samlResult = MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("GetMyPatients", urlToSpendToken, requestContext,
                        credenzialiDemat, cfIntestatarioCredenziali, cfUtenteCorrente, patientId,
                        codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration,  _delegateLog, _delegateLogFile, serviceAudience);

                    if (!string.IsNullOrWhiteSpace(samlResult?.Assertion))
                    {
                        // The credential holder's fiscal code becomes the owner whose patient list
                        // is requested.
                        res = this.VenetoGetPatientList_2("VENETO", cfIntestatarioCredenziali, timeout, samlResult?.Assertion, urlToSpendToken, forcedResponseForDebug);                    
                    }
                    else
                    {
                        throw new Exception("recupero token fallito");
                    }
                }
                catch (Exception ex)
                {
                    _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);

                    MilleAuth.IAuth auth2F = new MilleAuth.MwinAuth2F();
                    retry = auth2F.VerifyNotValidAuth2F(ex.Message,  "VENETO", "GetMyPatients", codiceRegioneForLoadConfiguration,  cfUtenteCorrente);

                    if (!retry)
                    {
                        throw ex;
                    }
                }
            } while (retry);
            return res;
        }

        /// <summary>
        /// Mirrors VenetoGetPatientList_Auth2F, with the fixed service name "GetMyNewPatients" used
        /// for both the token and the retry check.
        /// </summary>
        public string VenetoGetNewPatientList_Auth2F(string urlToSpendToken, string requestContext, string username, string password, string cfIntestatarioCredenziali, string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string serviceAudience, string forcedResponseForDebug, int timeout)
        {

            string res = string.Empty;
            bool retry;
            do
            {
                retry = false;
                try
                {
                    var credenziali = GetCredentialsWithProxy(username, password);
                    Credentials credenzialiDemat = Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(credenziali, "VENETO", cfIntestatarioCredenziali);
                    SoapSecurityToken samlResult = MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("GetMyNewPatients", urlToSpendToken, requestContext,
                        credenzialiDemat, cfIntestatarioCredenziali, cfUtenteCorrente, patientId,
                        codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration,  _delegateLog, _delegateLogFile, serviceAudience);

                    if (!string.IsNullOrWhiteSpace(samlResult?.Assertion))
                    {
                        // Calls the list of choices, revocations and absences rather than the
                        // plain patient list.
                        res = this.VenetoGetNewPatientList_2("VENETO", cfIntestatarioCredenziali, timeout, samlResult?.Assertion, urlToSpendToken, forcedResponseForDebug);
                    }
                    else
                    {
                        throw new Exception("recupero token fallito");
                    }
                }
                catch (Exception ex)
                {
                    _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);

                    MilleAuth.IAuth auth2F = new MilleAuth.MwinAuth2F();
                    retry = auth2F.VerifyNotValidAuth2F(ex.Message,  "VENETO", "GetMyNewPatients", codiceRegioneForLoadConfiguration,  cfUtenteCorrente);

                    if (!retry)
                    {
                        throw ex;
                    }
                }
            } while (retry);
            return res;
        }

        


        /// <summary>
        /// Creates a short-lived SoapBaseClient only to use its InsertAuthentication on the
        /// envelope text. No proxy settings are applied to this instance.
        /// </summary>
        private string InsertAuthentication(string soapMessage, string authentication)
        {
            string soapMessageWithSecurity = string.Empty;
            try
            {
                soapMessageWithSecurity = new Utility.SoapClient.SoapBaseClient(_delegateLog, _delegateLogFile).InsertAuthentication(soapMessage, authentication);
            }
            catch (Exception ex)
            {
                _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
            return soapMessageWithSecurity;

        }

        /// <summary>
        /// Sends one complete, already authenticated envelope and returns the raw response text.
        /// Any failure, including a SOAP fault found in the response, is logged and rethrown.
        /// </summary>
        private string SendSoapMessage_2(string projectIdForLoadConfiguration, string url, string action, string soapVersion,
         string message, int timeout)
        {
            string messageResponse = string.Empty;
            try
            {
                SoapBaseClient soapClient = new SoapBaseClient(_delegateLog, _delegateLogFile);

                // The proxy username and password are copied only when a server is set. They are
                // copied as they stand, even if null.
                if (!String.IsNullOrEmpty(this._proxyServer))
                {
                    soapClient.ProxyServer = this._proxyServer;
                    soapClient.ProxyUsername = this._proxyUsername;
                    soapClient.ProxyPassword = this._proxyPassword;
                }

                X509Certificate2 certificateToSign;
                // The signing certificate is loaded from the project configuration with an empty
                // second argument and false.
                certificateToSign = DAO_BASE.SoapConfigurationManager.GetX509Certificate(projectIdForLoadConfiguration, "", _delegateLog, false);

                // Enum.IsDefined with a string matches member names exactly and case-sensitively.
                // For example, "SOAP11" parses, while "soap11" or an unknown name falls back to
                // SoapVersion.SOAP11. A null soapVersion makes IsDefined throw, which is logged
                // and rethrown below.
                SoapVersion soapVersionTyped = Enum.IsDefined(typeof(SoapVersion), soapVersion) ? (SoapVersion)(Enum.Parse(typeof(SoapVersion), soapVersion)) : SoapVersion.SOAP11;

                // Here MTOM is always true and the attachment list is null. action is passed in
                // two argument positions.
                messageResponse = soapClient.SendSoapMessageAndEmbedReferencedResponseAttachment(message, action, url, soapVersionTyped, timeout, true, null, action, null, certificateToSign);
                // Inspects the response text, so a fault reply becomes an exception that the
                // caller's retry loop then examines.
                SoapBaseClient.ThrowSoapFaultException(messageResponse, _delegateLog);
            }
            catch (Exception ex)
            {
                _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
            return messageResponse;
        }

        private string SendSoapMessageWithAttachmentArray(string projectIdForLoadConfiguration, string url, string action, string soapVersion,
          string message, object attachmentArray, bool mtomMode, int timeout)
        {
            string messageResponse = string.Empty;
            try
            {
                // Each string is encoded as UTF-8 bytes, giving one attachment per array element,
                // in order. For example, "abc" becomes 3 bytes and "è" becomes 2.
                List<String> listMidTextForAttachment = GetListFromObject(attachmentArray);
                List<Byte[]> attachment = new List<Byte[]>();
                // Elements that were not strings come back from GetListFromObject as null.
                // GetBytes on a null string throws, so the whole call fails.
                foreach (string midTextForAttachment in listMidTextForAttachment)
                {
                    attachment.Add(new UTF8Encoding().GetBytes(midTextForAttachment));
                }

                SoapBaseClient soapClient = new SoapBaseClient(_delegateLog, _delegateLogFile);

                if (!String.IsNullOrEmpty(this._proxyServer))
                {
                    soapClient.ProxyServer = this._proxyServer;
                    soapClient.ProxyUsername = this._proxyUsername;
                    soapClient.ProxyPassword = this._proxyPassword;
                }

                X509Certificate2 certificateToSign;
                certificateToSign = DAO_BASE.SoapConfigurationManager.GetX509Certificate(projectIdForLoadConfiguration, "", _delegateLog, false);

                SoapVersion soapVersionTyped = Enum.IsDefined(typeof(SoapVersion), soapVersion) ? (SoapVersion)(Enum.Parse(typeof(SoapVersion), soapVersion)) : SoapVersion.SOAP11;

                // Unlike SendSoapMessage_2, the caller's mtomMode and the encoded attachment list
                // are used here. The proxy, certificate and version handling are the same.
                messageResponse = soapClient.SendSoapMessageAndEmbedReferencedResponseAttachment(message, action, url, soapVersionTyped, timeout, mtomMode, attachment, action, null, certificateToSign);
                SoapBaseClient.ThrowSoapFaultException(messageResponse, _delegateLog);
            }
            catch (Exception ex)
            {
                _delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
            return messageResponse;
        }


        /// <summary>
        /// Turns the COM criteria array into strings and runs the FHIR search with the assertion.
        /// It returns the JSON response text.
        /// </summary>
        private string FhirServiceSearch(string projectId, string baseUrl, string resource, object criteriaArray, string tokenSAML, int timeout)
        {
            try
            {
                List<string> criteria = null;
                if (criteriaArray != null)
                {
                    // A null criteriaArray is allowed and becomes an empty criteria array below.
                    // Any other value must be a one-dimensional array.
                    criteria = GetListFromObject(criteriaArray);
                }


                // The FHIR signing certificate is always looked up under the fixed project id
                // "DOGE".
                var certificateToSignFhir = DAO_BASE.SoapConfigurationManager.GetX509Certificate( "DOGE", "", _delegateLog, false);
                // The lambda adapts the three-argument logger expected by FhirManager to
                // _delegateExLog by passing a null exception.
                var jsonFhirResponse = Eu.Teltaza.MilleCommons.FhirManager.FhirManager.FhirServiceSearch( baseUrl, resource, (criteria ?? new List<string>()).ToArray(), tokenSAML, certificateToSignFhir, timeout, (s, l, n) => _delegateExLog(s, l, n, null), _delegateLogFile);

                return jsonFhirResponse;
            }

            catch (Exception ex)
            {
                // This catch only rethrows without logging. The error is logged once, by the
                // Auth2F caller.
                throw ex;
            }
        }

        // service Patients client GetXmlInFormatoMw_ListaAnagrafiche
        private string VenetoGetPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug)
        {
            // The owner is built from the fiscal code alone, and the credentials are passed as
            // null. The patients client receives tokenSAML and the signing certificate instead.
            Beans.IUser titolare = new Beans.User { CodiceFiscale = cfTitolare };
            Beans.Credenziali cred = null;
            // The certificate comes from projectIdForLoadConfiguration, while the client call
            // itself is given the fixed project "VENETO"; both callers pass "VENETO" here.
            X509Certificate2 certificateToSignFhir = DAO_BASE.SoapConfigurationManager.GetX509Certificate(projectIdForLoadConfiguration, "", _delegateLog, false);
            return PATIENTS_client.GetXmlInFormatoMw_ListaAnagrafiche( "VENETO", titolare, cred, certificateToSignFhir, timeout, forcedEndpoint, forcedResponseForDebug, tokenSAML);
        }

        // service Patients client GetXmlInFormatoMw_ListaScelteERevocheEAssenti
        private string VenetoGetNewPatientList_2(string projectIdForLoadConfiguration, string cfTitolare, int timeout, string tokenSAML, string forcedEndpoint, string forcedResponseForDebug)
        {
            // Same construction as VenetoGetPatientList_2, calling the choices, revocations and
            // absences list instead.
            Beans.IUser titolare = new Beans.User { CodiceFiscale = cfTitolare };
            Beans.Credenziali cred = null;
            X509Certificate2 certificateToSignFhir = DAO_BASE.SoapConfigurationManager.GetX509Certificate(projectIdForLoadConfiguration, "", _delegateLog, false);
            return PATIENTS_client.GetXmlInFormatoMw_ListaScelteERevocheEAssenti( "VENETO", titolare, cred, certificateToSignFhir, timeout, forcedEndpoint, forcedResponseForDebug, tokenSAML);
        }



        /// <summary>
        /// Reads any one-dimensional Array through late-bound Length and GetValue(int), so both
        /// object[] and string[] coming from COM work. A null argument fails at GetType. For
        /// example, {"a", 5} gives ["a", null], because "as" yields null for elements that are not
        /// strings.
        /// </summary>
        static private List<string> GetListFromObject(object varArray)
        {
            Type arrayType = varArray.GetType();
            // Length is the total element count. For a multi-dimensional array, the GetValue(int)
            // call below would throw.
            int length = (int)arrayType.InvokeMember("Length", System.Reflection.BindingFlags.GetProperty, null, varArray, null);

            List<string> list = new List<string>();

            for (int i = 0; i < length; i++)
            {
                object objectInArray = arrayType.InvokeMember("GetValue", BindingFlags.InvokeMethod, null, varArray, new object[] { i });
                list.Add(objectInArray as string);
            }

            return list;
        }

        /// <summary>
        /// Builds new credentials on every call from the arguments and the current proxy fields.
        /// For example, with ProxyServer "host:8080", ProxyEnabled is true and all three proxy
        /// values are copied; with ProxyServer empty, ProxyEnabled is false and no proxy value is
        /// set.
        /// </summary>
        private Beans.Credenziali GetCredentialsWithProxy(string username, string password)
        {
            Beans.Credenziali cred = new Beans.Credenziali();
            cred.Username = username;
            cred.Password = password;
            if (!String.IsNullOrEmpty(this._proxyServer))
            {   
                cred.ProxyEnabled = true;
                cred.ProxyServer = this._proxyServer;
                cred.ProxyUsername = this._proxyUsername;
                cred.ProxyPassword = this._proxyPassword;
            }
            else {
                cred.ProxyEnabled = false;
            }
            return cred;
        }

        /// <summary>
        /// Wraps the caller's body XML in a SOAP envelope whose header carries WS-Addressing
        /// Action, MessageID, ReplyTo and To. It returns null if the body cannot be parsed.
        /// </summary>
        private static string BuildSoapEnvelope(string s_url, string s_action, string s_soap_version, string s_msg)
        {
            string s_env;

            try
            {
                // Parsing first ensures the body is well-formed XML. Only DocumentElement.OuterXml
                // is copied into the body, so nodes outside the root element are left out.
                XmlDocument d_env = new XmlDocument(); d_env.LoadXml(s_msg);
                if (d_env.FirstChild is XmlProcessingInstruction) d_env.RemoveChild(d_env.FirstChild);

                // Only the exact string "SOAP11" selects the SOAP 1.1 envelope namespace. Any
                // other value, including null or "soap11", gets the SOAP 1.2 namespace.
                string s_soap_ns = s_soap_version == "SOAP11" ? "xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"" : "xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"";
                s_env = ""; s_env += "<soap:Envelope " + s_soap_ns + " xmlns:add=\"http://www.w3.org/2005/08/addressing\" xmlns:urn=\"urn:hl7-org:v2xml\">" + Environment.NewLine; s_env += "<soap:Header>" + Environment.NewLine; s_env += "<add:Action>" + s_action + "</add:Action>" + Environment.NewLine; s_env += "<add:MessageID>urn:uuid:" + Guid.NewGuid().ToString() + "</add:MessageID>" + Environment.NewLine; s_env += "<add:ReplyTo><add:Address>http://www.w3.org/2005/08/addressing/anonymous</add:Address></add:ReplyTo>" + Environment.NewLine; s_env += "<add:To>" + s_url + "</add:To>" + Environment.NewLine; s_env += "</soap:Header>" + Environment.NewLine; s_env += "<soap:Body>" + Environment.NewLine; s_env += d_env.DocumentElement.OuterXml + Environment.NewLine; s_env += "</soap:Body>" + Environment.NewLine; s_env += "</soap:Envelope>" + Environment.NewLine;
            }

            catch (Exception ex)
            {
                // Parse errors go only to the console, not to the debug log. The null return is
                // then handed on to InsertAuthentication by the callers.
                Console.WriteLine("errore nella preparazione SOAP: " + ex.Message);
                return null;
            }
            return s_env;
        }

    }



}
