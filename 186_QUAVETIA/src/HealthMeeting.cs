/*
 * Opens a meeting link for a doctor and patient pair. It first builds a signed token, then reads
 * optional overrides for both codes and for the endpoint from region resources. It posts the two
 * codes as JSON with the token as a Bearer header. On success it opens the returned http or https
 * URL with the system shell; otherwise it shows an error box.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Basic;
using Eu.Teltaza.MilleCommons.Utility;
using Newtonsoft.Json;

namespace QUAVETIA
{
    /// <summary>
    /// These attributes expose the class to COM under this ProgId, with no generated class
    /// interface, so COM clients reach it only through IComPlugin.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IComPlugin))]
    [ProgId("QUAVETIA.Com")]
    public class HealthMeeting : IComPlugin
    {
        /// <summary>
        /// A public parameterless constructor is needed so COM can create the object.
        /// </summary>
        public HealthMeeting()
        {
        }

        public void OpenHealthMeeting(string cfMedico, string cfPaziente)
        {
            // Any exception below, including network or JSON failures, is reported in a message
            // box and never reaches the caller.
            try
            {
                var jwt = CreateJwtForClinicalNoteApi();

                // Read configuration from Resources
                var medicoResource = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                    "QUAVETIA_DATI_MEDICO", "CODICE_FISCALE", "");
                // A non-empty resource value replaces the argument; an empty or missing resource
                // keeps the caller's value. The patient code follows the same rule.
                cfMedico = string.IsNullOrEmpty(medicoResource) ? cfMedico : medicoResource;

                var pazienteResource = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                    "QUAVETIA_DATI_PAZIENTE", "CODICE_FISCALE", "");
                cfPaziente = string.IsNullOrEmpty(pazienteResource) ? cfPaziente : pazienteResource;

                var apiUrlResource = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                    "QUAVETIA_API_URL", "URL", "");
                // The endpoint follows the same override rule, with a built-in default.
                var health_meeting_URL = string.IsNullOrEmpty(apiUrlResource) ? "https://clinical-tracing-api.healthcare.example/api/auth/connection-token" : apiUrlResource;

                using (var httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Authorization =
                        new AuthenticationHeaderValue("Bearer", jwt);

                    var requestBody = new { cf_medico = cfMedico, cf_paziente = cfPaziente };
                    var jsonBody = JsonConvert.SerializeObject(requestBody);
                    var content = new StringContent(jsonBody, Encoding.UTF8, "application/json");

                    // The call blocks until the response arrives. A non-success status does not
                    // throw here; it is handled below from the parsed body.
                    var response = httpClient.PostAsync(health_meeting_URL, content).Result;
                    var responseJson = response.Content.ReadAsStringAsync().Result;

                    // Logging failures are swallowed so they cannot stop the meeting from opening.
                    try
                    {
                        ManagerProxy.getInstance().DebugLogManager.LogRequest(health_meeting_URL + " - " + jsonBody, "HTTP_REQUEST", "QuadraPVT", "HealthMeeting", false);
                        ManagerProxy.getInstance().DebugLogManager.LogResponse(responseJson, "HTTP_REQUEST", "QuadraPVT", "HealthMeeting", false);
                    }
                    catch (Exception) { }

                    // Only the url and error fields are read. A body that is not JSON throws here
                    // and ends in the outer catch.
                    var responseObj = JsonConvert.DeserializeAnonymousType(responseJson,
                        new { url = string.Empty, error = string.Empty });

                    if (response.IsSuccessStatusCode)
                    {
                        Uri meetingUri;
                        // Only absolute http or https URLs are accepted, so shell execution opens
                        // a web page rather than some other kind of target.
                        if (Uri.TryCreate(responseObj.url, UriKind.Absolute, out meetingUri)
                            && (meetingUri.Scheme == Uri.UriSchemeHttps || meetingUri.Scheme == Uri.UriSchemeHttp))
                        {
                            // UseShellExecute hands the URL to the program registered for its
                            // scheme.
                            Process.Start(new ProcessStartInfo(meetingUri.AbsoluteUri) { UseShellExecute = true });
                        }
                        else
                        {
                            TopMostMessageBox.Show("Invalid meeting link: " + responseObj.url, "API Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        TopMostMessageBox.Show(responseObj.error, "API Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show("Error: " + ex.Message + " - ", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns an HS256 JWT string signed with the secret from the resource, or with a fixed
        /// literal when that resource is empty.
        /// </summary>
        private static string CreateJwtForClinicalNoteApi()
        {
            var defaultExpirationTimeOutJwt = 10;
            var jwtSecret = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                "QUAVETIA_API_CONFIGURATION", "JWT_SECRET", "");

            jwtSecret = string.IsNullOrEmpty(jwtSecret)
                ? "YOUR_JWT_SECRET"
                : jwtSecret;

            // The numeric claim argument is 10 − 5 = 5; how it is used depends on
            // GetJwtDefaultReservedClaims.
            return MilleUtils.CreateJwtString(
                MilleUtils.GetJwtDefaultReservedClaims(
                    "Millewin",
                    string.Empty,
                    string.Empty,
                    defaultExpirationTimeOutJwt - 5,
                    DateTime.Now,
                    default(DateTime)
                ),
                null,
                null,
                jwtSecret,
                "HS256",
                "JWT",
                null);
        }
    }
}
