/*
 * Fetches an NRE batch from Cyvinia's regional service. PrendiLotto installs the server
 * certificate callback and reads the endpoint from regional mw_gate properties, with a built-in
 * fallback. It attaches the region's certificate as client certificate, sets credentials and
 * proxy, and sends the request. An outcome other than "00" becomes an exception, known credential
 * failures are rewritten to a fixed message, and the traced SOAP request and response are logged
 * in finally. GetSSLCertificateName supplies the same certificate both to the request and to
 * ValidateServerCertificate.
 */
namespace Elvetia.LottiNre.regionalizzazioni {
    using System;
    using DAO.Millewin;
    using log4net;
    using Elvetia.LottiNre.RichiestaLottoServiceReference;
    using System.Net.Security;
    using System.Net;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Policy;
    using System.Management;
    using System.Security.Principal;


    public class GetLottoCyvinia : AbstractGetLotto {
        /// <summary>
        /// Instance field that hides the base class's static loggerRequest, so the trace logging in
        /// PrendiLotto goes to the Cyvinia logger.
        /// </summary>
        private ILog loggerRequest = LogManager.GetLogger("LottiNRE", "LottiCyviniaLogger");   // log specifico per la regione
        /// <summary>
        /// Thrown in place of the service's message when that message mentions an expired password,
        /// invalid credentials or an invalid user.
        /// </summary>
        private string MSG_SERV_CRED_NOT_VALID = "Credenziali non valide (utente errato, password errata)" + Environment.NewLine + "Controllare e rinnovare la password collegandosi al portale regionale.";

        public GetLottoCyvinia() :base() {
        }
        
               
        /// <summary>
        /// Trusted server e utente, restituisce il valore corretto
        /// </summary>
        /// <returns></returns>
        public override LottoRicevutaNRE PrendiLotto(String cfMedico, String codRegione, String identificativoLotto, String user, String pwd, string ProxyServer = "", string ProxyUser = "", string ProxyPassword = "") {
            // Replaces the process-wide callback, so it also governs every later HTTPS call in the
            // AppDomain, not just Cyvinia's.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                   new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
            // Also process-wide: it decides which protocols every later connection in the process
            // may negotiate.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            nreRichiestaLottoPort  service = new nreRichiestaLottoPort();
            // A missing or empty property falls back to the fixed Cyvinia address below.
            string url = UrlFromRegistry("SIRPE_url_lotti_nre");
            if (string.IsNullOrEmpty(url)) {
                url = "https://svc-sanita-internet.reteunitaria.cyvinia.it/REL/service/richiestaLotto";
            }
            service.Url = url;

            // The certificate used as reference in ValidateServerCertificate is also offered as
            // client certificate; when it is null, none is sent.
            X509Certificate2 clientCert = GetSSLCertificateName();
            if (clientCert != null) { service.ClientCertificates.Add(clientCert); }
            // Credentials go both to the HTTP layer and to the proxy class's Username and Password
            // properties.
            NetworkCredential cred = new NetworkCredential(user, pwd);
            service.Credentials = cred;
            service.Username = user;
            service.Password = pwd;
            logger.Debug("Cyvinia Lotti Username: " + service.Username);
            // Only a mask is logged, and an empty password logs as an empty string.
            logger.Debug("Cyvinia Lotti Password: " + (string.IsNullOrEmpty(service.Password) ? "" : "********"));
            // The timeout is in milliseconds, so 30000 is 30 seconds.
            service.Timeout = 30000;

            // SetWebProxy returns null for an empty ProxyServer, which clears any process-wide
            // proxy that an earlier call set.
            System.Net.WebRequest.DefaultWebProxy = SetWebProxy(ProxyServer, ProxyUser, ProxyPassword);

            try {
                LottoRichiestaNRE richiestaLotto = new LottoRichiestaNRE();

                richiestaLotto.CFMedico = cfMedico;
                richiestaLotto.CodRegione = codRegione;
                richiestaLotto.IdentificativoLotto = identificativoLotto;

                LottoRicevutaNRE result = service.richiestaLotto(richiestaLotto);

                // The Esito text becomes the exception message, which the catch below then
                // inspects.
                if (result.CodEsito != "00")
                    throw new Exception(result.Esito);

                // il Cyvinia non prevede gestione lotti come le altre regioni:
                // si evita di ripetere il recupero lotti
                result.IdentificativoLotto = "1";

                return result;
            } catch (Exception ex) {
                logger.Error(ex);
                // Matching is case-insensitive, so "Password Scaduta" also matches. A blocked
                // account is rethrown as a new exception with the same text.
                if (ex.Message != null) {
                    if (ex.Message.ToLower().Contains("password scaduta") ||
                        ex.Message.ToLower().Contains("credenziali invalide") ||
                        ex.Message.ToLower().Contains("utente non valido")) {
                        throw new Exception(MSG_SERV_CRED_NOT_VALID);
                    }
                    else if (ex.Message.ToLower().Contains("utenza bloccata")) {
                        throw new Exception(ex.Message);
                    }
                }
                // Otherwise any inner exception, such as an error beneath the SOAP wrapper, is
                // thrown in place of the outer one.
                if (ex.InnerException != null) {
                    throw ex.InnerException;
                }
                throw ex;
            }
            finally {
                // The request and response are read from TraceExtension's static properties and
                // logged on success and on failure alike.
                if (TraceExtension.TraceExtension.XmlRequest != null) {
                    Elvetia.Log.LoggerObject log = new Elvetia.Log.LoggerObject(TraceExtension.TraceExtension.XmlRequest.InnerXml, cfMedico, codRegione);
                    loggerRequest.Info(log);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null) {
                    Elvetia.Log.LoggerObject log = new Elvetia.Log.LoggerObject(TraceExtension.TraceExtension.XmlResponse.InnerXml, cfMedico, codRegione);
                    loggerRequest.Info(log);
                }
            }
        }

        /// <summary>
        /// Accepts a certificate with no policy errors. When the only error is a chain error, it
        /// accepts the certificate if its thumbprint equals the reference certificate's, or if a
        /// chain built with that reference certificate ends at a root with the same thumbprint.
        /// Combined error flags, a null certificate or a missing reference certificate return
        /// false.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;
            if (sslPolicyErrors != SslPolicyErrors.RemoteCertificateChainErrors || certificate == null)
                return false;

            X509Certificate2 known = GetSSLCertificateName();
            if (known == null)
                return false;

            X509Certificate2 server = new X509Certificate2(certificate);
            if (string.Equals(server.Thumbprint, known.Thumbprint, StringComparison.OrdinalIgnoreCase))
                return true;

            using (X509Chain regionChain = new X509Chain()) {
                // With no revocation check and unknown authorities allowed, Build can succeed even
                // when the reference certificate is not in the machine store. The root thumbprint
                // comparison below then makes the decision.
                regionChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                regionChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
                regionChain.ChainPolicy.ExtraStore.Add(known);
                if (!regionChain.Build(server))
                    return false;
                // The last chain element is the root. For example, server, intermediate, reference
                // CA passes only if that CA's thumbprint equals the reference thumbprint.
                X509Certificate2 root = regionChain.ChainElements[regionChain.ChainElements.Count - 1].Certificate;
                return string.Equals(root.Thumbprint, known.Thumbprint, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Prefers the CA certificate file. When the certificate manager returns null for it, the
        /// server certificate file is tried instead. Both are looked up for region CYVINIA.
        /// </summary>
        private static X509Certificate2 GetSSLCertificateName() {
            X509Certificate2 ca = (X509Certificate2)ManagerProxy.getInstance().
                CertManager.getResourceForRegion
                ("cert\\SIRPE\\CASistemaCyvinia.cer", GetLottoFactory.CYVINIA);

            if (ca != null)
                return ca;

            return (X509Certificate2)ManagerProxy.getInstance().
                CertManager.getResourceForRegion
                ("cert\\SIRPE\\svc-sanita-internet.reteunitaria.cyvinia.it.crt", GetLottoFactory.CYVINIA);
        }

        /// <summary>
        /// Metodo per ottenere l'url dal registro
        /// </summary>
        /// <param name="RegStr">Chiave per ottenere l'url</param>
        /// <returns>Url cercato</returns>
        private static string UrlFromRegistry(string RegStr) {
            object url;
            url = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                "mw_gate",
                RegStr,
                GetLottoFactory.CYVINIA);

            // A missing property gives an empty string and a non-string value gives null; the
            // caller treats both as "use the default url".
            if (url == null)
                return String.Empty;

            return url as string;
        }

        private static WebProxy SetWebProxy(string ProxyServer, string ProxyUsername, string ProxyPassword) {
            WebProxy myProxy = null;
            // An empty server gives null, meaning no proxy. When both username and password are
            // set they are used, otherwise the proxy gets the default credentials. The true
            // argument bypasses the proxy for local addresses.
            if (!string.IsNullOrEmpty(ProxyServer)) {
                myProxy = new WebProxy(ProxyServer, true);

                if (!string.IsNullOrEmpty(ProxyUsername) && !string.IsNullOrEmpty(ProxyPassword)) {
                    myProxy.Credentials = new NetworkCredential(ProxyUsername, ProxyPassword);
                } else {
                    myProxy.UseDefaultCredentials = true;
                }
            }
            return myProxy;
        }
    }
}
