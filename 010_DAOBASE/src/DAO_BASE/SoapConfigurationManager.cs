/*
 * Obtains SAML security tokens and changes SAML passwords through SOAP security services, using
 * per-project settings read under "mw_gate\<project>" for a region and ASL. GetSamlAssertion loads
 * those settings with LoadConfigurationForGetSamlAssertion and reads a time-server URL. It then
 * looks for a cached token in the shared TokenManager. Only when no valid token is found does it
 * pick a signing certificate through GetX509Certificate and call SamlClient, retrying on a second
 * security URL for certain error codes, and it caches the result. UpdatePassword follows a shorter
 * path: it resolves the renew URL and certificates, then calls SamlClient.UpdatePassword.
 * GetX509Certificate stores the chosen certificate's serial in a file, so the picker dialog is
 * skipped while that file holds a serial.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Utility.Model;
using Utility.SoapClient;
using CertificateManager = Elvetia.Security.CertificateManager;
using enTipoCertificato = Elvetia.Security.enTipoCertificato;

namespace DAO_BASE
{
    public class SoapConfigurationManager
    {
        /// <summary>
        /// Service identifiers handed to SamlClient calls so that their log entries can be told
        /// apart.
        /// </summary>
        public const string ID_SERVICE_FOR_LOG_INVIA_DEMAT = "DEMAT_INVIA";
        public const string ID_SERVICE_FOR_LOG_ANNULLA_DEMAT = "DEMAT_CANCELLA";
        public const string ID_SERVICE_FOR_LOG_VISUALIZZA_DEMAT = "DEMAT_VISALIZZA_PRESCRITTO";
        public const string ID_SERVICE_FOR_LOG_GET_ASSERTION = "SAML_ASSERTION";
        public const string ID_SERVICE_FOR_LOG_UPDATE_PASSWORD = "SAML_UPDATEPWD";

        /// <summary>
        /// Returns null without contacting any service when the project's use_saml_auth setting is
        /// not "1". Otherwise it returns either a cached token still valid at the synced time or a
        /// newly requested one. Any exception is logged through delegateLog, when given, and then
        /// rethrown.
        /// </summary>
        public static SoapSecurityToken GetSamlAssertion(
            string idProjectForLoadConfiguration,
            string requestContext,
            string urlToSpendToken,
            string cfUtenteCorrente,
            string patientId,
            string cfIntestatarioCredenzialiSAML,
            ICredentials credentialsWithProxy,
            string codiceAslForLoadConfiguration,
            string codiceRegioneForLoadConfiguration,
            string serviceAudience = null,
            String codiceOTP = null,
            LogExFunction delegateLog = null,
            LogFileFunction delegateLogFile = null)
        {
            SoapSecurityToken soapSecurityToken = null;
            try
            {
                // Both fiscal codes are logged at Debug level before any setting is read, so they
                // appear even when loading the configuration fails.
                if (delegateLog != null)
                {
                    delegateLog("CF utente mw loggato: " + cfUtenteCorrente, LogLevel.Debug, MethodBase.GetCurrentMethod().Name, null);
                }

                if (delegateLog != null)
                {
                    delegateLog("CF intestatario credenziali: " + cfIntestatarioCredenzialiSAML, LogLevel.Debug, MethodBase.GetCurrentMethod().Name, null);
                }

                // This throws when the configured password-encryption certificate cannot be found,
                // even if use_saml_auth is off.
                RegValuesForGetSamlAssertion regValuesForGetSamlAssertion = LoadConfigurationForGetSamlAssertion(idProjectForLoadConfiguration, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, delegateLog);

                // A configured request_context is read only when use_test_values is "1". It
                // replaces the caller's value, so it changes both the cache key and the validity
                // check below.
                if (!string.IsNullOrEmpty(regValuesForGetSamlAssertion.RequestContext))
                {
                    requestContext = regValuesForGetSamlAssertion.RequestContext;
                }

                if (regValuesForGetSamlAssertion.UseSAMLAuth)
                {
                    // syncUrl is null when no ntp_url is configured for the project and region.
                    string syncUrl = ReadSyncServer(idProjectForLoadConfiguration, codiceRegioneForLoadConfiguration);

                    // The returned time is the reference instant for the validity check below and
                    // is also passed on to the SAML request.
                    DateTime created = SoapBaseClient.time_sync2(syncUrl);

                    // For example, project "P1", context "CTX", patient "ABC" and OTP " 123 " give
                    // "secToken_P1_CTX_ABC_OTP-123". A blank patientId or OTP drops its part, and
                    // the OTP is trimmed.
                    string tokenKey = "secToken_" + idProjectForLoadConfiguration + "_" + requestContext + (!string.IsNullOrWhiteSpace(patientId) ? "_" + patientId : string.Empty) + (!string.IsNullOrWhiteSpace(codiceOTP) ? "_OTP-" + codiceOTP.Trim() : string.Empty);

                    if (!string.IsNullOrEmpty(urlToSpendToken))
                    {
                        string tokenKeyToSpend = tokenKey + "_" + string.Join("_", urlToSpendToken.Split(Path.GetInvalidFileNameChars()));
                        soapSecurityToken = ManagerProxy.getInstance().TokenManager.GetToken<SoapSecurityToken>(tokenKeyToSpend, cfIntestatarioCredenzialiSAML);
                    }

                    // Falls back to the token stored under the plain key. Tokens are kept per
                    // credential holder, so the same key with a different
                    // cfIntestatarioCredenzialiSAML finds nothing.
                    if (soapSecurityToken == null)
                    {
                        soapSecurityToken = ManagerProxy.getInstance().TokenManager.GetToken<SoapSecurityToken>(tokenKey, cfIntestatarioCredenzialiSAML);
                    }

                    // A new assertion is requested when no token was found or the cached one is
                    // not valid for this request context at the synced time.
                    if (soapSecurityToken == null || !soapSecurityToken.isValid(requestContext, created))
                    {
                        // The empty serviceId makes the serial file "_aut.tmp" in the project
                        // folder. The picker dialog may appear if that file holds no serial.
                        X509Certificate2 certWithPrivate = GetX509Certificate(idProjectForLoadConfiguration, "", delegateLog, regValuesForGetSamlAssertion.Cert_store_location_for_local_debug);

                        // The nonce is the current tick count. SPProvidedID is the Base64 of the
                        // UTF-8 bytes of the credential holder's code. The holder is the issuer,
                        // and the logged-in user is the subject.
                        AuthenticationData authenticationData = new AuthenticationData()
                        {
                            Nonce = DateTime.Now.Ticks.ToString(),
                            RequestContext = requestContext,
                            SPProvidedID = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(cfIntestatarioCredenzialiSAML)),
                            Issuer = cfIntestatarioCredenzialiSAML,
                            Subject = cfUtenteCorrente,
                            PatientId = patientId,
                            ApplicationId = regValuesForGetSamlAssertion.ApplicationId,
                            AudienceRestriction = "http://X-ServiceProvider",
                            codOTP = codiceOTP
                        };

                        // Audience precedence is: the test audience (loaded only with
                        // use_test_values), then the caller's serviceAudience, then the built-in
                        // default set just above.
                        if (!string.IsNullOrEmpty(regValuesForGetSamlAssertion.TestAudienceRestriction))
                        {
                            authenticationData.AudienceRestriction = regValuesForGetSamlAssertion.TestAudienceRestriction;
                        }
                        else if (!string.IsNullOrEmpty(serviceAudience))
                        {
                            authenticationData.AudienceRestriction = serviceAudience;
                        }

                        // Built-in defaults for the qualifier, client-authentication code and
                        // lifetime are each replaced by the matching setting when it is present.
                        authenticationData.SPNameQualifier = "Ambulatorio MMG";

                        if (!string.IsNullOrEmpty(regValuesForGetSamlAssertion.SPNameQualifier))
                        {
                            authenticationData.SPNameQualifier = regValuesForGetSamlAssertion.SPNameQualifier;
                        }

                        authenticationData.UserClientAuthentication = "A.1";

                        if (!string.IsNullOrEmpty(regValuesForGetSamlAssertion.UserClientAuthentication))
                        {
                            authenticationData.UserClientAuthentication = regValuesForGetSamlAssertion.UserClientAuthentication;
                        }

                        authenticationData.ValidMinutes = 240;

                        // A configured auth_valid_min of zero or less keeps 240 minutes. For
                        // example, 60 yields 60 and 0 yields 240.
                        if (regValuesForGetSamlAssertion.AuthenticationValidMinutes > 0)
                        {
                            authenticationData.ValidMinutes = regValuesForGetSamlAssertion.AuthenticationValidMinutes;
                        }

                        // WSUrl comes from the url setting. SecurityUrl is assigned inside the
                        // try, just before each attempt, so the retry can swap it.
                        WebServiceConfig webServiceConfig = new WebServiceConfig();
                        webServiceConfig.WSUrl = regValuesForGetSamlAssertion.Url;
                        webServiceConfig.SecurityVersion = SoapVersion.Ver1;

                        SamlClient client = new SamlClient(webServiceConfig, delegateLog, delegateLogFile);

                        // credentialsWithProxy is dereferenced here and below, so it must not be
                        // null whenever a new assertion is needed, even with the proxy disabled.
                        if (credentialsWithProxy.ProxyEnabled)
                        {
                            client.ProxyServer = credentialsWithProxy.ProxyServer;
                            client.ProxyUsername = credentialsWithProxy.ProxyUsername;
                            client.ProxyPassword = credentialsWithProxy.ProxyPassword;
                        }

                        X509Certificate2 certificateToEncryptPwD;

                        try
                        {
                            webServiceConfig.SecurityUrl = regValuesForGetSamlAssertion.SecurityUrl;
                            certificateToEncryptPwD = regValuesForGetSamlAssertion.CertificateToEncryptPassword;
                            soapSecurityToken = client.GetSamlAssertion(credentialsWithProxy.Username, credentialsWithProxy.Password, authenticationData, certificateToEncryptPwD, certWithPrivate, syncUrl, ID_SERVICE_FOR_LOG_GET_ASSERTION);
                        }
                        catch (SoapClientException ex)
                        {
                            // The retry happens only for these three error codes and only when
                            // security_url_2 is configured, and it uses the second encryption
                            // certificate. Any other SoapClientException, or a failure of the
                            // retry, reaches the outer catch.
                            if (new string[] { "ERR_00052", "ERR_00054", "ERR_00063" }.Contains(ex.Code) && !string.IsNullOrWhiteSpace(regValuesForGetSamlAssertion.SecurityUrl_2))
                            {
                                if (delegateLog != null)
                                {
                                    delegateLog("Autenticazione su: \n\n   " + regValuesForGetSamlAssertion.SecurityUrl + " \n\nfallita. Tento autenticazione su: \n\n   " + regValuesForGetSamlAssertion.SecurityUrl_2, LogLevel.Info, MethodBase.GetCurrentMethod().Name, ex);
                                }
                                webServiceConfig.SecurityUrl = regValuesForGetSamlAssertion.SecurityUrl_2;
                                certificateToEncryptPwD = regValuesForGetSamlAssertion.CertificateToEncryptPassword_2;
                                soapSecurityToken = client.GetSamlAssertion(credentialsWithProxy.Username, credentialsWithProxy.Password, authenticationData, certificateToEncryptPwD, certWithPrivate, syncUrl, ID_SERVICE_FOR_LOG_GET_ASSERTION);
                            }
                            else
                            {
                                throw ex;
                            }
                        }

                        // The cache key is extended by the sanitized audience when one is given.
                        // Such a token is found by a later call whose urlToSpendToken is the same
                        // string, through the first lookup above.
                        if (!string.IsNullOrEmpty(serviceAudience))
                        {
                            tokenKey = tokenKey + "_" + string.Join("_", serviceAudience.Split(Path.GetInvalidFileNameChars()));
                        }

                        // The token's own Expires value is used as the cache expiry.
                        ManagerProxy.getInstance().TokenManager.PutToken<SoapSecurityToken>(soapSecurityToken, tokenKey, cfIntestatarioCredenzialiSAML, soapSecurityToken.Expires);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs every failure, including the configuration and certificate errors above,
                // and then rethrows it to the caller.
                if (delegateLog != null)
                {
                    delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                }
                throw ex;
            }

            return soapSecurityToken;
        }

        /// <summary>
        /// Updates a password through the SAML service. Empty username or passwords are rejected
        /// with a plain Exception before any setting, certificate or network is touched.
        /// </summary>
        public static void UpdatePassword(
            string idProjectForLoadConfiguration,
            string url,
            string certificateToEncryptPwd_filename,
            string username,
            string oldPassword,
            string newPassword,
            string codiceRegioneIntestatarioCredenziali,
            string codiceAslIntestatarioCredenziali,
            string proxyServer,
            string proxyUsername,
            string proxyPassword,
            LogExFunction delegateLog = null,
            LogFileFunction delegateLogFile = null)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new Exception("Utente Vuoto!");
            }
            if (string.IsNullOrEmpty(oldPassword))
            {
                throw new Exception("Vecchia Password Vuota!");
            }
            if (string.IsNullOrEmpty(newPassword))
            {
                throw new Exception("Nuova Password Vuota!");
            }

            try
            {
                // A configured password_renew_url replaces the url argument. When it is empty, the
                // argument is used as is.
                string lUrl = LoadConfigurationForUpdatePassword(idProjectForLoadConfiguration, codiceRegioneIntestatarioCredenziali, codiceAslIntestatarioCredenziali);

                // The store-location flag is read from the "DOGE" project's settings. The serial
                // file is still chosen by idProjectForLoadConfiguration.
                bool Cert_store_location_for_local_debug = LoadConfigurationForGetCertificate("DOGE", codiceRegioneIntestatarioCredenziali, codiceAslIntestatarioCredenziali, delegateLog);

                X509Certificate2 certWithPrivate = GetX509Certificate(idProjectForLoadConfiguration, "", delegateLog, Cert_store_location_for_local_debug);

                if (!string.IsNullOrEmpty(lUrl))
                {
                    url = lUrl;
                }

                // When no file name is given, the default encryption certificate path used by
                // LoadConfigurationForGetSamlAssertion is applied.
                if (string.IsNullOrEmpty(certificateToEncryptPwd_filename))
                {
                    certificateToEncryptPwd_filename = @"SOGEI\cert.cer";
                }

                // The certificate is looked up for the credential holder's region and ASL.
                X509Certificate2 certificateToEncryptPwD = ManagerProxy.getInstance().CertManager.getResourceForAsl(certificateToEncryptPwd_filename, codiceRegioneIntestatarioCredenziali, codiceAslIntestatarioCredenziali);

                // The same URL serves as both the service and the security endpoint.
                WebServiceConfig webServiceConfig = new WebServiceConfig() { WSUrl = url, SecurityUrl = url, SecurityVersion = SoapVersion.Ver1 };

                SamlClient client = new SamlClient(webServiceConfig, delegateLog, delegateLogFile);

                // Unlike GetSamlAssertion, the proxy is used whenever proxyServer is non-empty.
                if (!string.IsNullOrEmpty(proxyServer))
                {
                    client.ProxyServer = proxyServer;
                    client.ProxyUsername = proxyUsername;
                    client.ProxyPassword = proxyPassword;
                }

                string nonce = DateTime.Now.Ticks.ToString();
                // An empty URL is passed to time_sync2; no ntp_url setting is read on this path.
                DateTime created = SoapBaseClient.time_sync2("");

                client.UpdatePassword(certificateToEncryptPwD, certWithPrivate, username, nonce, oldPassword, newPassword, created, ID_SERVICE_FOR_LOG_UPDATE_PASSWORD);
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown, so a failed update always reaches the caller.
                if (delegateLog != null)
                {
                    delegateLog(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Starts from built-in defaults and overrides each one with a non-empty setting from the
        /// project's dictionary. A null dictionary returns the defaults, with UseSAMLAuth false and
        /// no certificates. Values are cast to string, so a non-string entry throws
        /// InvalidCastException.
        /// </summary>
        public static RegValuesForGetSamlAssertion LoadConfigurationForGetSamlAssertion(
            string projectId,
            string codiceRegioneForLoadConfiguration,
            string codiceAslForLoadConfiguration,
            LogExFunction delegateLog = null)
        {
            RegValuesForGetSamlAssertion ret = new RegValuesForGetSamlAssertion();

            // Built-in endpoints used when url or security_url is missing or empty.
            ret.Url = "https://access.bit4id.org:8006/ws";
            ret.SecurityUrl = "https://access.bit4id.org:8006/ws";
            ret.UseSAMLAuth = false;
            ret.UseTestValues = false;

            Dictionary<string, object> d = ManagerProxy.getInstance().PropertiesManager.getResource(@"mw_gate\" + projectId, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
            String str = null;

            if (d != null)
            {
                if (d.ContainsKey("url"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["url"]))
                    {
                        ret.Url = str;
                    }
                }
                if (d.ContainsKey("security_url"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["security_url"]))
                    {
                        ret.SecurityUrl = str;
                    }
                }
                // Uses cert_file when set, otherwise the default path. A certificate that is not
                // found throws at once, before use_saml_auth is even read.
                string nomeCert = d.ContainsKey("cert_file") && !string.IsNullOrEmpty(str = (string)d["cert_file"]) ? str : @"SOGEI\cert.cer";
                ret.CertificateToEncryptPassword = ManagerProxy.getInstance().CertManager.getResourceForAsl(nomeCert, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                if (ret.CertificateToEncryptPassword == null)
                {
                    throw new Exception("AUTENTICAZIONE FALLITA: certificato non trovato (\"" + nomeCert + "\"), impossibile effettuare la richiesta del token SAML");
                }
                if (delegateLog != null)
                {
                    delegateLog("Cert Serial number " + ret.CertificateToEncryptPassword.SerialNumber, LogLevel.Debug, MethodBase.GetCurrentMethod().Name, null);
                }

                if (d.ContainsKey("security_url_2"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["security_url_2"]))
                    {
                        ret.SecurityUrl_2 = str;
                    }
                }
                // The second certificate is required only when security_url_2 is set. It defaults
                // to the "_2" file and throws when that file is not found.
                if (!string.IsNullOrWhiteSpace(ret.SecurityUrl_2))
                {
                    string nomeCert_2 = d.ContainsKey("cert_file_2") && !string.IsNullOrEmpty(str = (string)d["cert_file_2"]) ? str : @"SOGEI\cert_2.cer";
                    ret.CertificateToEncryptPassword_2 = ManagerProxy.getInstance().CertManager.getResourceForAsl(nomeCert_2, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                    if (ret.CertificateToEncryptPassword_2 == null)
                    {
                        throw new Exception("AUTENTICAZIONE FALLITA: certificato per security_url_2 non trovato (\"" + nomeCert_2 + "\"), impossibile effettuare la richiesta del token SAML");
                    }
                    if (delegateLog != null)
                    {
                        delegateLog("Cert_2 Serial number " + ret.CertificateToEncryptPassword_2.SerialNumber, LogLevel.Debug, MethodBase.GetCurrentMethod().Name, null);
                    }
                }

                if (d.ContainsKey("application_id"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["application_id"]))
                    {
                        ret.ApplicationId = str;
                    }
                }

                if (d.ContainsKey("user_cli_auth"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["user_cli_auth"]))
                    {
                        ret.UserClientAuthentication = str;
                    }
                }

                if (d.ContainsKey("use_saml_auth"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["use_saml_auth"]))
                    {
                        // Only the exact string "1" enables SAML; "true" or "yes" leave it
                        // disabled.
                        ret.UseSAMLAuth = "1".Equals(str);
                    }
                }

                if (d.ContainsKey("sp_name_qual"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["sp_name_qual"]))
                    {
                        ret.SPNameQualifier = str;
                    }
                }

                if (d.ContainsKey("auth_valid_min"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["auth_valid_min"]))
                    {
                        // A non-numeric value makes Convert.ToInt32 throw. The error is logged
                        // with the certificate's serial and rethrown, so the whole load fails.
                        try
                        {
                            ret.AuthenticationValidMinutes = Convert.ToInt32(str);
                        }
                        catch (Exception exp)
                        {
                            if (delegateLog != null)
                            {
                                delegateLog("parameter fail " + exp.Message + ret.CertificateToEncryptPassword.SerialNumber, LogLevel.Error, MethodBase.GetCurrentMethod().Name, exp);
                            }
                            throw;
                        }
                    }
                }

                // Defaults to false, and only "1" selects the alternate store location passed to
                // the certificate lookup.
                ret.Cert_store_location_for_local_debug = false;
                if (d.ContainsKey("Cert_store_location_for_local_debug"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["Cert_store_location_for_local_debug"]))
                    {
                        ret.Cert_store_location_for_local_debug = "1".Equals(str);
                    }
                }

                if (d.ContainsKey("use_test_values"))
                {
                    if (!string.IsNullOrEmpty(str = (string)d["use_test_values"]))
                    {
                        ret.UseTestValues = "1".Equals(str);
                    }
                }

                // The test values and request_context are read only when use_test_values is "1".
                // With it off, they stay unset even if present.
                if (ret.UseTestValues)
                {
                    if (d.ContainsKey("test_issuer"))
                    {
                        if (!string.IsNullOrEmpty(str = (string)d["test_issuer"]))
                        {
                            ret.TestIssuer = str;
                        }
                    }

                    if (d.ContainsKey("test_patientid"))
                    {
                        if (!string.IsNullOrEmpty(str = (string)d["test_patientid"]))
                        {
                            ret.TestPatientId = str;
                        }
                    }

                    if (d.ContainsKey("test_subject"))
                    {
                        if (!string.IsNullOrEmpty(str = (string)d["test_subject"]))
                        {
                            ret.TestSubject = str;
                        }
                    }

                    if (d.ContainsKey("test_audiencerestriction"))
                    {
                        if (!string.IsNullOrEmpty(str = (string)d["test_audiencerestriction"]))
                        {
                            ret.TestAudienceRestriction = str;
                        }
                    }

                    if (d.ContainsKey("request_context"))
                    {
                        if (!string.IsNullOrEmpty(str = (string)d["request_context"]))
                        {
                            ret.RequestContext = str;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the password_renew_url setting, or an empty string when the dictionary, key or
        /// value is missing. An empty result makes UpdatePassword keep its own url.
        /// </summary>
        public static string LoadConfigurationForUpdatePassword(string projectIdForLoadConfiguration, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, LogFunction delegateLog = null)
        {
            string url = string.Empty;

            Dictionary<string, object> d = ManagerProxy.getInstance().PropertiesManager.getResource(@"mw_gate\" + projectIdForLoadConfiguration, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
            String str = null;

            if (d != null)
            {
                string pwdRenewUrlKey = "password_renew_url";
                if (d.ContainsKey(pwdRenewUrlKey))
                {
                    if (!string.IsNullOrEmpty(str = (string)d[pwdRenewUrlKey]))
                    {
                        url = str;

                        if (delegateLog != null)
                        {
                            delegateLog("Url for update password from registry: mw_gate\\" + projectIdForLoadConfiguration + "\\" + pwdRenewUrlKey + " = " + url, LogLevel.Info, MethodBase.GetCurrentMethod().Name);
                        }
                    }
                }
            }

            return url;
        }

        /// <summary>
        /// Returns true only when the project's Cert_store_location_for_local_debug setting is
        /// exactly "1". A missing dictionary, key or value gives false.
        /// </summary>
        public static bool LoadConfigurationForGetCertificate(string projectIdForLoadConfiguration, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, LogExFunction delegateLog = null)
        {
            bool ret = false;

            Dictionary<string, object> d = ManagerProxy.getInstance().PropertiesManager.getResource(@"mw_gate\" + projectIdForLoadConfiguration, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
            String str = null;

            if (d != null)
            {
                string key = "Cert_store_location_for_local_debug";
                if (d.ContainsKey(key))
                {
                    if (!string.IsNullOrEmpty(str = (string)d[key]))
                    {
                        ret = "1".Equals(str);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// The chosen certificate's serial number is remembered in
        /// "NORVATEC\&lt;projectId&gt;\&lt;_serviceId&gt;_aut.tmp". With an empty serviceId the file is
        /// "_aut.tmp". When the file holds a serial, the certificate is looked up in the store
        /// without asking. Otherwise the user picks one in a dialog, and its serial is saved for
        /// next time.
        /// </summary>
        public static X509Certificate2 GetX509Certificate(string projectId, string serviceId, LogExFunction delegateLog = null, bool Cert_store_location_for_local_debug = false)
        {
            X509Certificate2 cert = null;
            string certificateSerialNumber = string.Empty;

            // For example, serviceId "S" gives "_S_aut.tmp", and a blank serviceId gives
            // "_aut.tmp".
            string fileSer = (string.IsNullOrWhiteSpace(serviceId) ? "" : "_" + serviceId) + "_aut.tmp";

            try
            {
                // A read failure is only logged. The serial then stays empty, and the dialog below
                // is shown.
                string pathVariabiliUtente = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(@"NORVATEC\" + projectId, fileSer));
                FileInfo fiPathVariabiliUtente = new FileInfo(pathVariabiliUtente);
                if (fiPathVariabiliUtente.Exists)
                {
                    certificateSerialNumber = File.ReadAllText(pathVariabiliUtente);
                }
            }
            catch (Exception exp)
            {
                if (delegateLog != null)
                {
                    delegateLog("Failed to read Serial Number: " + exp.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, exp);
                }
            }

            try
            {
                if (!string.IsNullOrEmpty(certificateSerialNumber))
                {
                    // The flag is passed to the store lookup. The result is not checked for null
                    // before it is returned.
                    cert = ManagerProxy.getInstance().CertManager.getResourceFromStore(certificateSerialNumber, Cert_store_location_for_local_debug);
                }
                else
                {
                    // If the dialog yields null or a certificate without a serial, nothing is
                    // saved and that value is returned.
                    cert = CertificateManager.GetCertificateWithGui(enTipoCertificato.CFValido);

                    if (cert != null && !string.IsNullOrEmpty(cert.SerialNumber))
                    {
                        Directory.CreateDirectory(@"NORVATEC\" + projectId + "\\");
                        File.WriteAllText(@"NORVATEC\" + projectId + "\\" + fileSer, cert.SerialNumber);
                    }
                }

                // Logs the serial and whether a certificate was loaded, including the null case.
                delegateLog?.Invoke("Serial number is " + cert?.SerialNumber + " and certificate was " + (cert != null) + " loaded", LogLevel.Debug, MethodBase.GetCurrentMethod().Name, null);
            }
            catch (Exception exp)
            {
                // Store and dialog failures are logged and rethrown to the caller.
                if (delegateLog != null)
                {
                    delegateLog("Failed to read certificate: " + exp.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, exp);
                }
                throw exp;
            }

            return cert;
        }

        /// <summary>
        /// Returns the region-level ntp_url for the project. An empty value is turned into null, so
        /// callers see only null or a non-empty URL.
        /// </summary>
        public static string ReadSyncServer(string projectId, string codiceRegione)
        {
            string url = null;
            String ntpUrl = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(@"mw_gate\" + projectId, "ntp_url", codiceRegione);
            if (!string.IsNullOrEmpty(ntpUrl))
            {
                url = ntpUrl;
            }
            return url;
        }
    }
}
