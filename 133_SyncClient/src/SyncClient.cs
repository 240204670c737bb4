/*
 * Sends JSON requests to the sync server over HTTP and turns the replies into SyncML responses,
 * with an "RRSNETU" authorization header on every call. ExecuteSyncCall takes the fullest path: it
 * builds the URL from class and command, reads the timeout from the nation properties, builds the
 * header, serializes with type names, and logs the request and reply. It also honours the
 * fault-simulation property, counts matching alerts in the "RRSNetAlertsSent" property and wipes
 * stored credentials on connection-type errors. The other post methods skip parts of that path,
 * and BsRestApiCaller returns errors as text instead of throwing. The methods share the _header
 * credential, which the CredentAuth branches refresh and the error paths clear.
 */
using System;
using System.Linq;
using System.Text;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DAO.Millewin;
using MilleBridge;

namespace SyncClient
{
    public partial class Sync : AbstractSync
    {
        /// <summary>
        /// Posts a request to the sync server. The URL is Target + "/SERVICE_PATH" + service +
        /// command. Example: class Mk, command Sync, CredentAuth gives
        /// Target/SERVICE_PATH/MssMk2.api/Sync; class PATIENT, command GET gives
        /// Target/SERVICE_PATH/PATIENT/GET. Only a connection failure clears the stored
        /// credentials. Every exception is rethrown.
        /// </summary>
        private SyncMLContract.SyncMLResponse ExecuteSyncCall(SyncMLContract.MethodClass bmcCategory, SyncMLContract.MethodCommand methodCmd, SyncMLContract.SyncMLBaseRequest req, int timeout = 60000)
        {
            string[] alerts = null;

            //Fix CredentAuth old format: "username:base64(password)"
            bool isCredentAuth = _header.Credential.Type == SyncMLContract.SyncMLHCredType.CredentAuth;

            // Every URL starts from the request's own Target, so that value must already hold
            // scheme and host.
            string url = req.Header.Target;
            url += "/SERVICE_PATH";
            switch (bmcCategory)
            {
                // CredentAuth selects the ".api" endpoint whose name ends in "2". The sync classes
                // (PATIENT, USER, TOKENS, ...) and commands (GET, PUT) go by their own names.
                case SyncMLContract.MethodClass.Mk: url += "/MssMk" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.RegistrazioneMedico: url += "/MssMedionline" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.Rustatus: url += "/MssRstatus" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.AssistenzaSanitariaTemporanea: url += "/MssAtech" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.AssistenzaSocioEducativa: url += "/MssAtmin" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.CittadiniTimbrati: url += "/MssAtiveg" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.CittadiniUe: url += "/MssAtue" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.AssistenzaFarmaceutica: url += "/MssAtfarm" + (isCredentAuth ? "2" : "") + ".api"; break;
                // Any other class goes in by its enum name, e.g. MethodClass.PATIENT adds
                // "/PATIENT".
                default: url += "/" + bmcCategory; break;
            }

            switch (methodCmd)
            {
                case SyncMLContract.MethodCommand.GetCredential: url += "/GetCredential"; break;
                case SyncMLContract.MethodCommand.SetCredential: url += "/SetCredential"; break;
                case SyncMLContract.MethodCommand.Sync: url += "/Sync"; break;
                default: url += "/" + methodCmd; break;
            }

            //Lettura del Timeout differenziabile tramite la property resource specifica per nation
            //  e utilizzabile esclusivamente con la regione sa
            string timeoutSetting = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncTimeoutSA") + "";
            // A non-empty value replaces the caller's timeout; text that is not a number makes
            // int.Parse throw here, before the try block, so nothing is logged.
            if (timeoutSetting.Length > 0 && timeoutSetting != "") timeout = int.Parse(timeoutSetting);

            // Headers sent to SYNC are different from Bridge credentials
            // Bridge was built to temporarily save RRSNet credentials
            //   and preload them in following requests
            //if user requests Sync Get/Set Credential BridgeCredentials will be overridden by provided values
            // For CredentAuth type the Sync server will provide to encode the credentials

            string authHeader = string.Empty;

            if (isCredentAuth)
            {
                // The token must be renewed before it is copied, because the header and the body
                // both take _header's credential after this call.
                RenewCredentialToken();

                req.Header.Credential.Data = _header.Credential.Data;

                authHeader = "RRSNETU " + req.Header.Credential.Data;
            }
            else
            {
                // Other credential types send UTF-8 Base64 of the raw data: "user:pw" becomes
                // "RRSNETU dXNlcjpwdw==".
                authHeader = "RRSNETU " + System.Convert.ToBase64String(new UTF8Encoding().GetBytes(req.Header.Credential.Data));
            }

            if (!string.IsNullOrEmpty(JwtToken_PatientOwner))
            {
                // This runs after authHeader is built, so a patient-owner JWT reaches only the
                // serialized body while the HTTP header keeps the earlier credential.
                req.Header.Credential.Data = JwtToken_PatientOwner;
            }


            JsonSerializerSettings settings = new JsonSerializerSettings();
            // TypeNameHandling.All writes .NET type names into the JSON, so the receiving side can
            // rebuild the derived request types.
            settings.TypeNameHandling = TypeNameHandling.All;
            string json = JsonConvert.SerializeObject(req, settings);


            //- ALERT
            string alertsSetting = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "RRSNetAlerts");
            // The property holds alert codes separated by '|', e.g. "A|B" gives {"A","B"}; a
            // missing property leaves alerts null and turns off all alert counting below.
            alerts = alertsSetting?.Split(new char[] { '|' });


            var timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The test is a plain substring search of the whole JSON for the command name, so any
            // field holding "GetCredential" sets the flag.
            var isCredentialRequest = json.Contains(SyncMLContract.MethodCommand.GetCredential.ToString()) ? true : false;

            string responseText = string.Empty;
            SyncMLContract.SyncMLResponse response;

            try
            {
                // Only the path part is logged, since the Target prefix is removed from the URL;
                // request and reply share one timestamp so the two entries pair up.
                SyncUtils.logCall(url.Replace(req.Header.Target, string.Empty), json, timestamp, false, isCredentialRequest);

                string faultSimulation = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("SimulateRRSNetFault", "RepeatSync");
                // With the simulation property set to "true", the reply comes from a prepared
                // exchange file instead of the network.
                if (!string.IsNullOrWhiteSpace(faultSimulation) && faultSimulation.ToLower() == "true")
                {
                    responseText = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("AssistenzaFarmaceutica", "", true);
                }
                else if (!string.IsNullOrWhiteSpace(faultSimulation) && faultSimulation.ToLower().StartsWith("simulateerror"))
                {
                    // A value such as "SimulateError connection" is thrown as an exception, so it
                    // runs through the catch block; its text contains "connection", so the stored
                    // credentials are wiped.
                    throw new Exception(faultSimulation);
                }

                // The real HTTP post is made only when no simulated reply was loaded, so an empty
                // simulated file still goes to the server.
                if (string.IsNullOrWhiteSpace(responseText))
                {
                    responseText = HttpRequester.HttpPost(url, json, UserAgent, authHeader, null, timeout, mproxy);
                }

                SyncUtils.logCall(url.Replace(req.Header.Target, string.Empty), responseText, timestamp, true, isCredentialRequest);

                response = JsonConvert.DeserializeObject<SyncMLContract.SyncMLResponse>(responseText);

                if (alerts != null)
                {
                    // Reply alerts must match a configured code exactly; with codes "A|B" and
                    // reply alerts ["B"], one matches and the counter goes up. A null Alerts list
                    // makes the comparison false.
                    if (response.Alerts?.Where(b => alerts.Contains(b)).ToList().Count > 0)
                    {
                        IncrementAlertsSent();
                    }
                    else
                    {
                        // A reply with no configured alert resets the sent counter to empty, which
                        // IncrementAlertsSent reads as zero.
                        ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "RRSNetAlertsSent", "");
                    }
                }
            }
            catch (Exception err)
            {
                SyncUtils.logCall(url.Replace(req.Header.Target, string.Empty), err.Message, timestamp, true, isCredentialRequest);


                if (alerts != null)
                {
                    // On failure a code only has to appear inside the exception message, unlike
                    // the exact match used for replies, and the counter is never reset here.
                    if (alerts.Any(b => err.Message.Contains(b)))
                    {
                        IncrementAlertsSent();
                    }
                }
                // Messages containing "connessione", "connection" or "attiva" count as a failed
                // RRSNet call; any other error is rethrown with the stored credentials untouched.
                if (err.Message.ToLower().Contains("connessione") || err.Message.ToLower().Contains("connection") || err.Message.ToLower().Contains("attiva")) //chiamata RRSNet fallita
                {
                    // Only the part before the first ':' (the username in "username:secret" data)
                    // is kept; the in-memory credential and the stored secret fields are emptied.
                    string[] credentialParts = _header.Credential.Data.Split(new char[] { ':' });
                    _header.Credential.Data = string.Empty;
                    if (credentialParts.Length > 0)
                    {
                        using (var storage = new MilleDbStorage(ConnectionParams))
                        {
                            storage.SetCredenzialiRRSNet(string.Empty, credentialParts[0], string.Empty);
                        }
                    }
                }

                // Every failure reaches the caller after logging, so callers must handle the
                // exception themselves.
                throw err;
            }
            return response;
        }

        /// <summary>
        /// Raises the "RRSNetAlertsSent" counter by one until it reaches "RRSNetAlertsCount"; with
        /// sent 2 and count 3 it stores 3, and the next call leaves it at 3.
        /// </summary>
        private void IncrementAlertsSent()
        {
            // TryParse leaves zero for a missing or non-numeric value, so with no count configured
            // maxCount is 0 and the counter never rises.
            int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "RRSNetAlertsSent"), out int sent);
            int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "RRSNetAlertsCount"), out int maxCount);

            if (sent < maxCount)
            {
                sent += 1;
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "RRSNetAlertsSent", sent.ToString());
            }
        }

        /// <summary>
        /// Builds the same URL and header as ExecuteSyncCall, but takes the credential type from
        /// the request rather than _header and sends the credential as the request holds it; no
        /// token renewal, logging, alert counting or credential wiping happens.
        /// </summary>
        private SyncMLContract.SyncMLResponse SendPlainRequest(string url, SyncMLContract.MethodClass bmcCategory, SyncMLContract.MethodCommand methodCmd, SyncMLContract.SyncMLBaseRequest req, int timeout = 60000)
        {
            //Fix CredentAuth old format: "username:base64(password)"
            bool isCredentAuth = req.Header.Credential.Type == SyncMLContract.SyncMLHCredType.CredentAuth;

            // The url argument is replaced here by the one built from Target, class and command.
            url = req.Header.Target;
            url += "/SERVICE_PATH";
            switch (bmcCategory)
            {
                case SyncMLContract.MethodClass.Mk: url += "/MssMk" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.RegistrazioneMedico: url += "/MssMedionline" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.Rustatus: url += "/MssRstatus" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.AssistenzaSanitariaTemporanea: url += "/MssAtech" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.AssistenzaSocioEducativa: url += "/MssAtmin" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.CittadiniTimbrati: url += "/MssAtiveg" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.CittadiniUe: url += "/MssAtue" + (isCredentAuth ? "2" : "") + ".api"; break;
                case SyncMLContract.MethodClass.AssistenzaFarmaceutica: url += "/MssAtfarm" + (isCredentAuth ? "2" : "") + ".api"; break;
                default: url += "/" + bmcCategory; break;
            }

            switch (methodCmd)
            {
                case SyncMLContract.MethodCommand.GetCredential: url += "/GetCredential"; break;
                case SyncMLContract.MethodCommand.SetCredential: url += "/SetCredential"; break;
                case SyncMLContract.MethodCommand.Sync: url += "/Sync"; break;
                default: url += "/" + methodCmd; break;
            }

            //Lettura del Timeout differenziabile tramite la property resource specifica per nation
            //  e utilizzabile esclusivamente con la regione sa
            string timeoutSetting = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncTimeoutSA") + "";
            if (timeoutSetting.Length > 0 && timeoutSetting != "") timeout = int.Parse(timeoutSetting);


            // Headers sent to SYNC are different from Bridge credentials
            // Bridge was built to temporarily save RRSNet credentials
            //   and preload them in following requests
            //if user requests Sync Get/Set Credential BridgeCredentials will be overridden by provided values
            // For CredentAuth type the Sync server will provide to encode the credentials

            string authHeader = string.Empty;

            if (isCredentAuth)
            {
                // Under CredentAuth the request's credential data goes into the header unchanged,
                // with no Base64 step.
                authHeader = "RRSNETU " + req.Header.Credential.Data;
            }
            else
            {
                authHeader = "RRSNETU " + System.Convert.ToBase64String(new UTF8Encoding().GetBytes(req.Header.Credential.Data));
            }

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.TypeNameHandling = TypeNameHandling.All;
            string json = JsonConvert.SerializeObject(req, settings);

            string responseText = HttpRequester.HttpPost(url, json, UserAgent, authHeader, null, timeout, mproxy);
            // HTTP and JSON exceptions are not caught and reach the caller directly.
            return JsonConvert.DeserializeObject<SyncMLContract.SyncMLResponse>(responseText);
        }

        /// <summary>
        /// Posts any object to a URL supplied by the caller; the header is always Base64 of the
        /// UTF-8 bytes of Credenza, whatever its format, and nothing is logged or caught.
        /// </summary>
        private SyncMLContract.SyncMLResponse PostObjectPayload(string url, string Credenza, object obj, int timeout = 60000)
        {
            //Lettura del Timeout differenziabile tramite la property resource specifica per nation
            //  e utilizzabile esclusivamente con la regione sa
            string timeoutSetting = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncTimeoutSA") + "";
            if (timeoutSetting.Length > 0 && timeoutSetting != "") timeout = int.Parse(timeoutSetting);

            string authHeader = "RRSNETU " + System.Convert.ToBase64String(new UTF8Encoding().GetBytes(Credenza));

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.TypeNameHandling = TypeNameHandling.All;

            string json = JsonConvert.SerializeObject(obj, settings);

            string responseText = HttpRequester.HttpPost(url, json, UserAgent, authHeader, null, timeout, mproxy);
            return JsonConvert.DeserializeObject<SyncMLContract.SyncMLResponse>(responseText);
        }

        /// <summary>
        /// Posts an object to a given URL; the header comes from the given credential, as in
        /// ExecuteSyncCall, and calls are logged against _header's Target.
        /// </summary>
        private SyncMLContract.SyncMLResponse PostWithCredential(string url, SyncMLContract.SyncMLHCred credential, object obj, int timeout = 60000)
        {
            //Lettura del Timeout differenziabile tramite la property resource specifica per nation
            //  e utilizzabile esclusivamente con la regione sa
            string timeoutSetting = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncTimeoutSA") + "";
            if (timeoutSetting.Length > 0 && timeoutSetting != "") timeout = int.Parse(timeoutSetting);


            string authHeader = string.Empty;

            //Fix CredentAuth old format: "username:base64(password)"
            if (credential.Type == SyncMLContract.SyncMLHCredType.CredentAuth)
            {
                RenewCredentialToken();
                // The renewed token is written into the caller's credential object, so the caller
                // sees the new data once the call returns.
                credential.Data = _header.Credential.Data;
                authHeader = "RRSNETU " + credential.Data;
            }
            else
            {
                authHeader = "RRSNETU " + System.Convert.ToBase64String(new UTF8Encoding().GetBytes(credential.Data));
            }

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.TypeNameHandling = TypeNameHandling.All;

            string json = JsonConvert.SerializeObject(obj, settings);

            string responseText = string.Empty;
            var timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The request is logged before the post, so a failed call still leaves its request and
            // error under the same timestamp.
            SyncUtils.logCall(url.Replace(_header.Target, string.Empty), json, timestamp, false, false);

            try
            {
                responseText = HttpRequester.HttpPost(url, json, UserAgent, authHeader, null, timeout, mproxy);
            }
            catch (Exception err)
            {
                SyncUtils.logCall(url.Replace(_header.Target, string.Empty), err.Message, timestamp, true, false);

                if (err.Message.ToLower().Contains("connessione") || err.Message.ToLower().Contains("connection") || err.Message.ToLower().Contains("attiva")) //chiamata RRSNet fallita
                {
                    string[] credentialParts = _header.Credential.Data.Split(new char[] { ':' });
                    if (credentialParts.Length > 0)
                    {
                        using (var storage = new MilleDbStorage(ConnectionParams))
                        {
                            storage.SetCredenzialiRRSNet(string.Empty, credentialParts[0], string.Empty);
                        }
                        // Here the in-memory credential is emptied after the stored one is
                        // updated, and only inside the parts check.
                        _header.Credential.Data = string.Empty;
                    }
                }

                throw err;
            }

            SyncUtils.logCall(url.Replace(_header.Target, string.Empty), responseText, timestamp, true, false);

            return JsonConvert.DeserializeObject<SyncMLContract.SyncMLResponse>(responseText);
        }

        /// <summary>
        /// Posts a JSON object to the base service and always returns a string: the reply body,
        /// "Error: Timeout" for connection-type errors, or the exception message otherwise. Callers
        /// must check the text, because no exception escapes.
        /// </summary>
        protected string BsRestApiCaller(string funcName, JObject param, int timeout = 60000)
        {
            string result = string.Empty;

            // The function name is appended right after "/api": "/X" gives BaseUrl +
            // "/api/X?sessionId=", and the sessionId parameter is left empty.
            string url = BaseUrl + "/api" + funcName + "?sessionId=";

            var timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            SyncUtils.logCall(url.Replace(_header.Target, string.Empty), JsonConvert.SerializeObject(param), timestamp, false, false);

            // The URL itself is logged as a reply entry before the request is sent.
            SyncUtils.logCall(url.Replace(_header.Target, string.Empty), url, timestamp, true, false);

            try
            {
                string timeoutSetting = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncTimeoutSA") + "";
                // Only emptiness is checked here; a non-numeric value throws inside the try and
                // comes back as the returned error text.
                if (timeoutSetting.Length > 0) timeout = int.Parse(timeoutSetting);

                SyncUtils.logCall(url.Replace(_header.Target, string.Empty), "[credential hidden]", timestamp, true, false);
                // The stored credential goes into the header without Base64 encoding, so _header
                // must already hold the encoded form.
                string authHeader = "RRSNETU " + _header.Credential.Data;

                result = HttpRequester.HttpPost(url, JsonConvert.SerializeObject(param), UserAgent, authHeader, null, timeout, mproxy);

                SyncUtils.logCall(url.Replace(_header.Target, string.Empty), result, timestamp, true, false);
            }
            catch (Exception err)
            {
                SyncUtils.logCall(url.Replace(_header.Target, string.Empty), err.Message, timestamp, true, false);

                errorLog.Error(this, new Exception("BsbridgeApiCaller - " + url + " - ERROR: " + err));
                errorLog.Error(this, new Exception("BsRestApiCaller: " + JsonConvert.SerializeObject(param)));

                if (err.Message.ToLower().Contains("connessione") || err.Message.ToLower().Contains("connection"))
                {
                    // Unlike the other callers, "attiva" is not matched here, and the stored
                    // credentials are left as they are.
                    result = "Error: Timeout"; //chiamata RRSNet fallita
                }
                else
                {
                    result = err.Message;
                }
            }

            return result;
        }


        /// <summary>
        /// Esporta per le chiamate al BS
        /// </summary>
        private JObject BuildConnectionParameters(bool isLogged = true, string paramString = "", string paramString1 = "", string paramDate = "", int intVal = 0)
        {
            // The RRSNet username is the login id when set; otherwise the user's CodiceFiscale
            // takes its place, while the initiator is always the CodiceFiscale.
            string loginId = this._user_info.RrsnetUsername;

            // The cast throws InvalidCastException if _user_info does not implement
            // Beans.INorvatecUser.
            if (string.IsNullOrEmpty(loginId)) loginId = ((Beans.INorvatecUser)this._user_info).CodiceFiscale;

            return GetJsonConnectionParameters(isLogged, loginId, ((Beans.INorvatecUser)this._user_info).CodiceFiscale, paramString, paramString1, paramDate, intVal);
        }

        private JObject BuildLoginConnectionParameters(string loginId, string initiator, bool isLogged = true, string codiceId = "", string stringVal = "", string stringVal1 = "", int intVal = 0)
        {

            // The arguments are passed on in order, so codiceId, stringVal and stringVal1 take the
            // places that BuildConnectionParameters fills with paramString, paramString1 and
            // paramDate.
            return GetJsonConnectionParameters(isLogged, loginId, initiator, codiceId, stringVal, stringVal1, intVal);
        }

    }

}
