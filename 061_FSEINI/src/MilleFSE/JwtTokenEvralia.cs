/*
 * Gets a bearer token from a REST endpoint using HTTP Basic credentials plus a TLS client
 * certificate, and keeps it on the instance so later calls can reuse it. The constructor only
 * stores the connection settings. Get calls the static CallJwtService only when the stored token
 * is blank or GenericUtils.IsValidJwt rejects it. CallJwtService can also be called on its own: it
 * posts to the token path, reads the JSON reply and returns its access_token field. It rewrites
 * the process-wide ServicePointManager TLS settings, which SoapManager.HttpPost also sets.
 */
using Eu.Teltaza.MilleCommons.Utility;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Utility;

namespace MilleFSE
{
    public class JwtTokenEvralia
    {
        /// <summary>
        /// Cached token. It is null until the first Get and is replaced whenever Get finds it blank
        /// or invalid.
        /// </summary>
        private string Token { get; set; }
        private string Endpoint { get; }
        private string Username { get; }
        private string Password { get; }
        private X509Certificate2 Certificate { get; }
        private DelegateLogHelper LogHelper { get; }
        /// <summary>
        /// Timeout in milliseconds, passed to HttpWebRequest.Timeout; the default of 5000 is five
        /// seconds.
        /// </summary>
        private int Timeout { get; }
           
        /// <summary>
        /// Only stores the arguments, and no request is made until Get runs. If logHelper is null,
        /// nothing is logged.
        /// </summary>
        public JwtTokenEvralia(string endpoint,string username,string password,X509Certificate2 certificate, DelegateLogHelper logHelper = null, int timeout = 5000)
        {
            Endpoint = endpoint;
            Username = username;
            Password = password;
            Certificate = certificate;
            LogHelper = logHelper;
            Timeout = timeout;
        }

        /// <summary>
        /// Dato che il token di evralia ha un tempo di vita di 24 ore, questo metodo riutilizza lo stesso token finché è presente e valido, altrimenti ne richiede uno nuovo
        /// </summary>
        /// <returns></returns>
        public string Get()
        {
            // A whitespace-only token counts as missing. Anything that IsValidJwt rejects also
            // triggers a new request.
            if (string.IsNullOrWhiteSpace(Token) || !GenericUtils.IsValidJwt(Token))
            {
                // If CallJwtService throws, the assignment never happens, so Token keeps its
                // previous value and the exception reaches the caller.
                Token = CallJwtService(Endpoint, Username, Password, Certificate, Timeout, LogHelper);
            }
            return Token;
        }

        /// <summary>
        /// In un ambiente di lavoro full produzione, l’onere della verifica di validità del certificato (firmatario/CA, date scadenza, CRL/OCSP) è del server, e chiamare la convalida in sandbox con X509ConvalidaCertificato.Convalida(...) aggiunge soltanto latenza senza alcun beneficio operativo.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="certificate"></param>
        /// <param name="timeout"></param>
        /// <param name="logHelper"></param>
        /// <returns></returns>
        public static string CallJwtService(string endpoint,string username,string password,X509Certificate2 certificate, int timeout = 5000, DelegateLogHelper logHelper = null)
        {
            string oToken = string.Empty;

            // These assignments are global to the process and affect every later request. The
            // callback accepts a server certificate only when SslPolicyErrors is None.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 |
                                                   SecurityProtocolType.Tls13;
            ServicePointManager.ServerCertificateValidationCallback = (c, d, e, g) => { return g == SslPolicyErrors.None; };

            try
            {
                // A null or empty endpoint falls back to the built-in host. A whitespace-only
                // endpoint is not caught here.
                if (string.IsNullOrEmpty(endpoint))
                {
                    endpoint = "https://demo-fse-sisaccess.sis.bz.it";
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endpoint + "/rest/jwt/getTokenByCredentials?client_id=YOUR_CLIENT_ID");

                request.Timeout = timeout;
                // Basic scheme: the UTF-8 bytes of "username:password" in base64. For example,
                // user "a" and password "b" give "a:b", which becomes "YTpi".
                var credentials = "Basic " + Convert.ToBase64String(
                    new UTF8Encoding().GetBytes(username + ":" + password),
                    Base64FormattingOptions.None
                );
                request.Headers.Add("Authorization", credentials);
                request.Method = "POST";
                request.ClientCertificates =
                    new X509CertificateCollection() { certificate };
                // The logged line shows the header value as asterisks, so the credentials are not
                // written to the request log.
                logHelper?.LogRequest(
                    $"{endpoint}/rest/jwt/getTokenByCredentials?client_id=YOUR_CLIENT_ID\n\rAuthorization: Basic ***",
                    "EVRALIA", "Token_JWT");
                // GetResponse throws WebException for non-success status codes, so those replies
                // take the catch path and are never parsed.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            string msgResponse = sr.ReadToEnd();
                            logHelper?.LogResponse(msgResponse, "EVRALIA", "Token_JWT_full");
                            // A missing access_token makes the cast yield null, and the method
                            // then returns null. A body that is not JSON makes JObject.Parse
                            // throw.
                            oToken = (string)JObject.Parse(msgResponse)["access_token"];
                        }
                    }

                    logHelper?.LogResponse(oToken, "EVRALIA", "Token_JWT");
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. The bare throw then rethrows with the original stack
                // trace.
                logHelper?.LogResponse(ex.Message, "EVRALIA", "Token_JWT");
                throw;
            }

            return oToken;
        }


        /// <summary>
        /// Pads with '=' to a length that is a multiple of four. For example, a length of 10 gets
        /// two '=' and a length of 8 is left unchanged.
        /// </summary>
        private string AtoB(string str)
        {
            int mod4 = str.Length % 4;
            if (mod4 > 0)
            {
                str += new string('=', 4 - mod4);
            }
            return str;
        }
    }
}
