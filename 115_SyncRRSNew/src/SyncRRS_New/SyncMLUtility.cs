/*
 * Talks to a cloud SyncML service over JSON to check user credentials and obtain JWT access
 * tokens, and reads claim values from those tokens. Both remote calls build the same request: a
 * header from CreateHeader, placeholder connection parameters and the current time. The request is
 * serialized and posted through BReq.HttpPost with a Basic Authorization header, with the host and
 * timeout read from HKLM by getValueFromReg. A reply with ErrorCode or ErrorMessage set becomes an
 * exception whose text DecodeErrorResonse chooses. VerifyAndRenewToken checks a token's validity
 * window locally; once it has lapsed, a new token comes from a local single sign-on service via
 * restCaller or from the cloud service using username and password.
 */
using System;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Claims;
using static SyncRRS_New.SyncMLBeans;
namespace SyncRRS_New
{
    public class SyncMLUtility
    {
        public const string VER_PROTOCOL_10 = "1.1";
        public const string VER_DTD_1302 = "13.02";
        private const string SYNC_ROOT = "/SyncML";
        /// <summary>
        /// Passed to HttpPost as its content-type argument; because it is not text/xml, the JSON
        /// body is sent without XML wrapping.
        /// </summary>
        private static string CONTENT_TYPE = "application/json";
        /// <summary>
        /// Target holds only the host name, not the full URL; Credential and SessionID stay null
        /// unless the caller sets them.
        /// </summary>
        private static SyncMLHdr CreateHeader(string baseUrl)
        {
            SyncMLBeans.SyncMLHdr syncmlHeader = new SyncMLBeans.SyncMLHdr();
            syncmlHeader.Source = "localhost";
            syncmlHeader.Target = baseUrl;
            syncmlHeader.VerProt = VER_PROTOCOL_10;
            syncmlHeader.VerDTD = VER_DTD_1302;
            return syncmlHeader;
        }

        /// <summary>
        /// Only the user name is filled in. Callers store the object's ToString() output, so the
        /// request carries it as an escaped JSON string inside the outer JSON.
        /// </summary>
        private static JObject CreateEmptyConnectionParameters(string usernameMMG)
        {
            JObject obj = new JObject();
            obj.Add("FindOnMillenet", true);
            obj.Add("UserName", usernameMMG);
            obj.Add("CodiceFiscale", String.Empty);
            obj.Add("HostName", String.Empty);
            obj.Add("DataBaseName", String.Empty);
            obj.Add("UserPassword", String.Empty);
            obj.Add("PortNumber", 0);
            return obj;
        }

        /// <summary>
        /// Returns true or throws; it never returns false. The credential appears twice: as plain
        /// "user:password" in the body's header and Base64-encoded in the Authorization header. For
        /// example, "u" and "p" give "Basic dTpw".
        /// </summary>
        public static bool VerificaCredenziali(String sync_user_name, String sync_user_password, string usernameMMG_BackendOwner, WebProxy _proxy = null)
        {
            bool authorized = false;
            string baseUrl = getValueFromReg("", "CLOUD_Endpoint") ?? "api.cloud.example";
            String url = "https://" + baseUrl + "/SyncML/password/VerifyRrsNetAuthorization.do";
            SyncMLBeans.SyncMLHdr header = CreateHeader(baseUrl);
            SyncMLBeans.SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLBeans.SyncMLHCredType.Basic;
            cred.Data = sync_user_name + ":" + sync_user_password;
            header.Credential = cred;
            try
            {

                SyncMLBeans.SyncMLPassword request = new SyncMLBeans.SyncMLPassword();
                request.Header = header;
                request.JsonConnectionParameters = CreateEmptyConnectionParameters(usernameMMG_BackendOwner).ToString();
                request.CurrentTime = DateTime.Now;
                JsonSerializerSettings requestParams = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
                String postData = JsonConvert.SerializeObject(request, requestParams);
                string auth = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(cred.Data), Base64FormattingOptions.None);
                // The registry value is in milliseconds and defaults to 150000 when absent; a
                // non-numeric value makes int.Parse throw, and the catch below rethrows it.
                int syncMLTimeOut = int.Parse(getValueFromReg("", "SyncMLTimeOut") ?? "150000");
                BReq br = new BReq();
                var response = br.HttpPost(url, postData, SyncMLUtility.CONTENT_TYPE, auth, null, syncMLTimeOut, _proxy);
                // JObject.Parse throws if the reply is not a JSON object.
                JObject json = JObject.Parse(response);
                string ErrorCode = (string)json["ErrorCode"];
                string ErrorMessage = (string)json["ErrorMessage"];

                // Either field alone counts as failure, even when the other is empty.
                if (!string.IsNullOrEmpty(ErrorCode) || !string.IsNullOrEmpty(ErrorMessage))
                {
                    throw new Exception(DecodeErrorResonse(ErrorCode, ErrorMessage));
                }

                authorized = true;
            }
            catch (Exception Ex)
            {
                //Mi occupo solo dell'unauthozied
                if (Ex.Message.Contains("401"))
                {
                    // Only messages containing "401" are replaced by this fixed text; every other
                    // exception is rethrown.
                    throw new Exception("Utente non autorizzato.");
                }
                throw Ex;
            }

            return authorized;
        }

        /// <summary>
        /// Credentials go only in the Authorization header, not in Header.Credential. The host and
        /// the timeout come from the registry, as in VerificaCredenziali. Returns null when
        /// TokenJwt is absent and no error field is set.
        /// </summary>
        public static String GetTokenJWT(String sync_user_name, String sync_user_password, string usernameMMG_BackendOwner, WebProxy _proxy = null)
        {
            String token = String.Empty;
            try
            {
                 
                string baseUrl = getValueFromReg("", "CLOUD_Endpoint") ?? "api.cloud.example";
                String url = "https://" + baseUrl + "/SyncML/tokenjwt/GetJwtToken.do";
                SyncMLBeans.SyncMLPassword request = new SyncMLBeans.SyncMLPassword();
                request.Header = CreateHeader(baseUrl);
                request.JsonConnectionParameters = CreateEmptyConnectionParameters(usernameMMG_BackendOwner).ToString();
                request.CurrentTime = DateTime.Now;
                JsonSerializerSettings requestParams = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
                String postData = JsonConvert.SerializeObject(request, requestParams);
                string auth = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(sync_user_name + ":" + sync_user_password), Base64FormattingOptions.None);
                int syncMLTimeOut = int.Parse(getValueFromReg("", "SyncMLTimeOut") ?? "150000");
                    
                BReq br = new BReq();
                string response = string.Empty;
                try
                {
                    response = br.HttpPost(url, postData, SyncMLUtility.CONTENT_TYPE, auth, null, syncMLTimeOut, _proxy);
                }
                catch (Exception browserEx)
                {
                    throw browserEx;
                }
	            JObject json = JObject.Parse(response);
                string ErrorCode = (string)json["ErrorCode"];
                string ErrorMessage = (string)json["ErrorMessage"];
                string tokenJWT = (string)json["TokenJwt"];
	            if (!string.IsNullOrEmpty(ErrorCode) || !string.IsNullOrEmpty(ErrorMessage))
	            {
	                throw new Exception(DecodeErrorResonse(ErrorCode, ErrorMessage));
	            }
	
                token = tokenJWT;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            return token;
        }

        /// <summary>
        /// A token that passes IsValidJwt is returned unchanged. Otherwise, on Windows with the
        /// SSO_attiva registry flag equal to "yes", a new token comes from GetSyncMLTokenSSO. On
        /// other platforms, or when the flag is off, both username and password are required, and
        /// GetTokenJWT is called without a proxy; its exceptions reach the caller.
        /// </summary>
        public static string VerifyAndRenewToken(string token, string usernameMMG_BackendOwner, string sync_user_name, string sync_user_password, string ut_cf)
        {
            if (!IsValidJwt(token))
            {
                bool iSSO = false;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    iSSO = "yes".Equals(Tools.getValueFromReg(string.Empty, "SSO_attiva", "no"));
                }
                    
                if (iSSO)
                {
                    if (string.IsNullOrEmpty(ut_cf))
                        throw new Exception("Codice Fiscale not set.");

                    // Retries for about 20 seconds. A connection failure waits 2 s and tries
                    // again, an empty reply retries at once, and a timeout or any other exception
                    // stops the loop. The returned token may still be the lapsed one, or an empty
                    // string if the last reply was empty.
                    var sw = Stopwatch.StartNew();
                    while (sw.Elapsed.TotalSeconds < 20)
                    {
                        try
                        {
                            token = GetSyncMLTokenSSO(false, ut_cf);
                            if (!string.IsNullOrEmpty(token))
                                break;
                        }
                        catch (TimeoutException) // Aggiunta per gestire esplicitamente il timeout
                        {
                            break; // Esci dal ciclo e mantieni il token scaduto
                        }
                        catch (WebException webEx) when (webEx.Status == WebExceptionStatus.ConnectFailure)
                        {
                            Thread.Sleep(2000);
                        }
                        catch (Exception ex)
                        {
                            break; // Esci dal ciclo se c'è un altro errore generico
                        }
                    }
                }
                else
                {
                    if(string.IsNullOrEmpty(sync_user_name)|| string.IsNullOrEmpty(sync_user_password))
                        throw new Exception("Invalid JWT and user credential not valid, cannot renew!");
                    token = GetTokenJWT(sync_user_name, sync_user_password, usernameMMG_BackendOwner, null);
                }
            }
            return token;
        }

        /// <summary>
        /// Decodes the token and checks only its time window, with 5 minutes of leeway on each
        /// side; a missing nbf or exp (DateTime.MinValue) counts as unbounded. Example: a token
        /// with exp 12:00 UTC is still valid at 12:04 and invalid at 12:06. Null or malformed input
        /// makes the constructor throw, giving false.
        /// </summary>
        public static bool IsValidJwt(string token)
        {
            try
            {
                var jwtToken = new JwtSecurityToken(token);

                // Ottieni l'ora corrente come UTC per il confronto consistente con il token
                var now = DateTime.UtcNow;
                var leeway = TimeSpan.FromMinutes(5);

                bool notBeforeValid = jwtToken.ValidFrom == DateTime.MinValue ||
                                      now >= jwtToken.ValidFrom.Add(-leeway);

                bool expirationValid = jwtToken.ValidTo == DateTime.MinValue ||
                                       now <= jwtToken.ValidTo.Add(leeway);

                return notBeforeValid && expirationValid;
            }
            catch
            {
                // In caso di qualsiasi errore (es. token malformato), lo consideriamo scaduto
                return false;
            }
        }

        /// <summary>
        /// Takes the first claim of the dns claim type and passes its value to
        /// Utility.CompressionExtensions.UncompressedString. If the token cannot be parsed or the
        /// claim is absent, the null .Value access throws, the error is written to the console, and
        /// an empty string is returned.
        /// </summary>
        public static string getBackEndFromToken(String token)
        {
            string fcbackend = string.Empty;
            try
            {
                var jwtToken = new JwtSecurityToken(token);
                var Auth0Id1 = jwtToken.Claims?.FirstOrDefault(c => c.Type.Equals("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/dns")).Value;
                fcbackend =Utility.CompressionExtensions.UncompressedString( Auth0Id1);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errore imprevisto: " + ex.Message);
            }
            return fcbackend;
        }

        /// <summary>
        /// Returns the first certserialnumber claim's value unchanged; any failure, including a
        /// missing claim, is printed to the console and gives an empty string.
        /// </summary>
        public static string getUt_CFFromToken(string token)
        {
            string fcbackend = string.Empty;
            try
            {
                var jwtToken = new JwtSecurityToken(token);
                var Auth0Id1 = jwtToken.Claims?.FirstOrDefault(c => c.Type.Equals("certserialnumber")).Value;
                fcbackend = Auth0Id1 ;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errore imprevisto: " + ex.Message);
            }
            return fcbackend;
        }

        /// <summary>
        /// Codes 2 and 3 append the server's message; -1, null and unknown codes give the generic
        /// text and drop the message. Example: code null with message "x" returns "Errore
        /// Generico".
        /// </summary>
        private static String DecodeErrorResonse(String ErrorCode, String ErrorMessage)
        {
            switch (ErrorCode)
            {
                case "4":
                    return "Password scaduta o provvisoria. Provvedere a rinnovare la password.";
                case "-1":
                    return "Errore Generico";
                case "1":
                    return "Idati dell'utente non sono validi. Contattare Help Desk per segnalare il problema.";
                case "2":
                    return "Impossibile utilizzare i servizi cloud: " + ErrorMessage;
                case "3":
                    return "Impossibile utilizzare i servizi cloud: " + ErrorMessage;
                default:
                    return "Errore Generico";
            }
        }
        /// <summary>
        /// Reads the 32-bit view of HKLM. The key is opened read-only. Returns null when the key
        /// or value is missing.
        /// </summary>
        public static String getValueFromReg(String key, String val)
        {
            var registrykey = @"SOFTWARE\ElsaVel\" + key;
            // The cast requires a string-typed value; a DWORD or other non-string value makes it
            // throw InvalidCastException.
            return (String)RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(registrykey, false)?.GetValue(val);
        }

        /// <summary>
        /// Wraps the request in the envelope the local service expects: method name, empty token,
        /// Loop false, null Timeout, Version 1, and a one-element parameter array holding the inner
        /// JSON text. SILENT is sent as the string "True" or "False", and the call waits up to 10
        /// s.
        /// </summary>
        public static string GetSyncMLTokenSSO(bool silent, string cfBackendOwner)
        {
            string tokenSM = string.Empty;
            try
            {
                string meth = "GET_SYNCML_TOKEN_SSO";
                bool loop = false;
                JObject obj = new JObject();
                obj.Add("SILENT", silent.ToString());
                obj.Add("CF_BACKEND_OWNER", cfBackendOwner); 
                string v = obj.ToString();
                tokenSM = restCaller(JsonConvert.SerializeObject(new { @Methode = meth, @Token = string.Empty, @Loop = loop, @Timeout = (object)null, @Version = 1, @Parame = new string[]{v} }, Formatting.Indented), 10000);

                JToken jtoken;
                // A JSON object reply with RetValue yields that value's text; a blank reply, or a
                // JSON reply without RetValue, is returned unchanged. A non-JSON reply makes
                // JObject.Parse throw.
                if (!string.IsNullOrWhiteSpace(tokenSM) && JObject.Parse(tokenSM).TryGetValue("RetValue", out jtoken))
                {
                    tokenSM = jtoken.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tokenSM;
        }

        // Metodo per effettuare una chiamata REST
        private static string restCaller(string param, int iTimeout)
        {
            string ret = string.Empty;

            try
            {
                // Posts to a fixed local loopback endpoint over plain HTTP; the caller supplies
                // the full JSON body and the timeout in milliseconds.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:10101/bs/osm/Func.do?");
                request.Timeout = iTimeout;
                request.Method = "POST";
                request.ContentType = "application/json";
                request.KeepAlive = false;
                request.ServicePoint.Expect100Continue = false;
                // This setting is process-wide, so it also applies to later HTTPS connections
                // elsewhere in the process.
                ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
                using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
                {
                    sw.WriteLine(param);
                }
       
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // 4xx and 5xx statuses already throw WebException from GetResponse, so this
                    // check only sees other non-200 replies such as 204.
                    if (!response.StatusCode.Equals(HttpStatusCode.OK))
                        throw new Exception(response.StatusDescription);

                    ret = new StreamReader(response.GetResponseStream()).ReadToEnd();
                }
            }
            catch (TimeoutException ex)
            {
                // Rilancia la TimeoutException originale per una gestione più precisa
                throw ex;
            }
            catch (Exception ex)
            {
                // Rilancia l'eccezione originale per una gestione più precisa
                throw ex;
            }

            return ret;
        }
    }
}
