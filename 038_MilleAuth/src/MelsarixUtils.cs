using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace MilleAuth
{
    /// <summary>
    /// Request of the national (MELSARIX / Sistema TS) second factor, service "A_2F_ASPS": the
    /// service mails the doctor the session code that GetAuth2F then asks for. JSON over HTTPS
    /// POST to the endpoint of the mw_gate setting AUTH_2F_..._endpoint (forcedEndpoint), basic
    /// authentication with the demat credentials, the demat certificate as client certificate:
    /// {codiceFiscale, codiceRegione, codiceAsl, idDevice, codiceStrutturaSanitaria, contesto}
    /// -> {Esito ("0000" = sent), Descrizione}.
    /// </summary>
    internal static class MelsarixUtils
    {
        /// <summary>Class-C services: the device id (the structure's code) is required.</summary>
        internal static bool InvokeServiceAuth2F(string codiceFiscale, string codiceRegione, string codiceAsl, string codiceStrutturaSanitaria, Credentials credentials, X509Certificate2 certificate, out string errorMessage, out string comunicationMessage, string forcedEndpoint = "", int forcedTimeout = 8000, DelegateLogHelper logHelper = null)
        {
            return Invoke(codiceFiscale, codiceRegione, codiceAsl, codiceStrutturaSanitaria, codiceStrutturaSanitaria, null, credentials, certificate, out errorMessage, out comunicationMessage, forcedEndpoint, forcedTimeout, logHelper);
        }

        /// <summary>SSN services: device id optional, with the service context (e.g. RICETTA-DEM).</summary>
        internal static bool InvokeServiceAuth2F_AllServices(string codiceFiscale, string codiceRegione, string codiceAsl, string idDevice, string codiceStrutturaSanitaria, string contesto, Credentials credentials, X509Certificate2 certificate, out string errorMessage, out string comunicationMessage, string forcedEndpoint = "", int forcedTimeout = 8000, DelegateLogHelper logHelper = null)
        {
            return Invoke(codiceFiscale, codiceRegione, codiceAsl, idDevice, codiceStrutturaSanitaria, contesto, credentials, certificate, out errorMessage, out comunicationMessage, forcedEndpoint, forcedTimeout, logHelper);
        }

        private static bool Invoke(string codiceFiscale, string codiceRegione, string codiceAsl, string idDevice, string codiceStrutturaSanitaria, string contesto, Credentials credentials, X509Certificate2 certificate, out string errorMessage, out string comunicationMessage, string endpoint, int timeout, DelegateLogHelper logHelper)
        {
            errorMessage = string.Empty;
            comunicationMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(endpoint))
            {
                errorMessage = "Indirizzo del servizio di autenticazione a due fattori non configurato.";
                return false;
            }
            var body = new JObject
            {
                ["codiceFiscale"] = codiceFiscale,
                ["codiceRegione"] = codiceRegione,
                ["codiceAsl"] = codiceAsl,
                ["idDevice"] = idDevice ?? string.Empty,
                ["codiceStrutturaSanitaria"] = codiceStrutturaSanitaria ?? string.Empty,
                ["contesto"] = contesto ?? string.Empty
            }.ToString(Formatting.None);
            logHelper?.LogRequest(body, "A_2F_ASPS", ".json");
            var request = new HttpRequestMessage(HttpMethod.Post, endpoint) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.Username + ":" + credentials.Password)));
            HttpResponseMessage response = Task.Run(async () =>
            {
                using (var handler = new HttpClientHandler())
                {
                    if (certificate != null) handler.ClientCertificates.Add(certificate);
                    using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromMilliseconds(timeout > 0 ? timeout : 8000) })
                    {
                        return await client.SendAsync(request).ConfigureAwait(false);
                    }
                }
            }).GetAwaiter().GetResult();
            string content = response.Content.ReadAsStringAsync().Result;
            logHelper?.LogResponse(content, "A_2F_ASPS", ".json");
            if (!response.IsSuccessStatusCode)
            {
                errorMessage = string.IsNullOrWhiteSpace(response.ReasonPhrase) ? "Problemi nel servizio di autenticazione a due fattori." : response.ReasonPhrase;
                return false;
            }
            var reply = JObject.Parse(content);
            if ("0000".Equals((string)reply["Esito"]))
            {
                comunicationMessage = (string)reply["Descrizione"] ?? string.Empty;
                return true;
            }
            errorMessage = (string)reply["Descrizione"] ?? string.Empty;
            return false;
        }
    }
}
