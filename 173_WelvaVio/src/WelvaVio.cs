/*
 * Exposes a COM component that builds fixed-width identifier strings for screening forms, opens a
 * dialog for extra diabetic supplies, and answers a GET_TOKEN notification with an OAuth
 * client-credentials access token. Notification keeps the last token in an instance field and
 * checks its expiry with ValidaToken. It calls the static GetToken only when no token is cached or
 * the cached one is about to expire. GetToken reads the endpoint, scope and secret from the
 * Millewin properties manager, each with a built-in fallback, posts the form request with
 * RestSharp and logs the request and the response status. The two identifier methods share one
 * year/month rule and differ only in the delimiter placed between fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elvetia.NORVATEC.Contract;
using App.Services.Export;
using DAO.Millewin;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;
using RestSharp;
using App.Screening;
using System.Net.Http;
using System.Text.Json;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;

namespace WelvaVio
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach the object,
    /// created through this ProgId, only via the two implemented interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("WelvaVio.1.0")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class WelvaVio : IIdentifierStringExporter, INorvatecNotification
    {

        /// <summary>
        /// Holds the cached access token for this instance; it is empty until the first GET_TOKEN
        /// and is replaced whenever ValidaToken rejects it.
        /// </summary>
        string _mcu_token = string.Empty;
        /// <summary>
        /// Decodes the JWT and accepts it only if ValidTo is more than one minute after UtcNow, so
        /// a token about to expire is renewed early; a malformed token or any exception gives
        /// false, which makes Notification fetch a new one.
        /// </summary>
        private static bool ValidaToken(string _tk)
        {
            try
            {
                JwtSecurityTokenHandler objTokenHandler = new JwtSecurityTokenHandler();
                SecurityToken oSecurityToken = objTokenHandler.ReadJwtToken(_tk);
                DateTime tokenExpiryDateTime = oSecurityToken.ValidTo;

                DateTime nowUTC = DateTime.UtcNow;
                bool isValidToken = tokenExpiryDateTime > nowUTC.AddMinutes(1.0);

                return isValidToken;
            }
            catch { return false; }
        }

        /// <summary>
        /// Builds a 20-character id from a four-digit year, a two-digit month, and the region code
        /// and form number, padded with spaces and cut to 6 and 8 characters. For ASL "098" the
        /// period is December of nAnno; any other code gives January of the next year. Example:
        /// nAnno 2023, ASL "123", region "AB12", form "55" gives "202401AB12  55      ". A null ASL
        /// code, region or form number throws NullReferenceException.
        /// </summary>
        public string GetStringaIdentificativaTXT(int nAnno, int nMese, string sCodiceRegionale, string sNumeroScheda, string sCodiceASLConvenzione)
        {
            string anno = "";
            string mese = "";

            if (sCodiceASLConvenzione.Equals("098"))
            {
                anno = nAnno.ToString("0000");
                mese = 12.ToString("00");
            }
            else
            {

                anno = (nAnno + 1).ToString("0000");
                mese = 1.ToString("00");
            }
            return anno + mese +
                    sCodiceRegionale.PadRight(6).Substring(0, 6) +
                    sNumeroScheda.PadRight(8).Substring(0, 8);
        }

        /// <summary>
        /// Uses the same fields and year/month rule as the TXT variant, with sDelimiter placed
        /// between period, region and form. With ";" and the inputs above, the result is
        /// "202401;AB12  ;55      ", and the padding keeps fixed widths inside the delimiters.
        /// </summary>
        public string GetStringaIdentificativaCSV(int nAnno, int nMese, string sCodiceRegionale, string sNumeroScheda, string sCodiceASLConvenzione, string sDelimiter)
        {
            string anno = "";
            string mese = "";

            if (sCodiceASLConvenzione.Equals("098"))
            {
                anno = nAnno.ToString("0000");
                mese = 12.ToString("00");
            }
            else
            {

                anno = (nAnno + 1).ToString("0000");
                mese = 1.ToString("00");
            }

            return anno + mese + sDelimiter +
                    sCodiceRegionale.PadRight(6).Substring(0, 6) + sDelimiter +
                    sNumeroScheda.PadRight(8).Substring(0, 8);
        }


        public void PresidiDiabeticiExtra(string codicePazienteMw, string codiceMedicoMw)
        {
            // ShowDialog blocks the caller until the user closes the form, and its result is
            // discarded.
            frmPresidiDiabeticiExtra frm = new frmPresidiDiabeticiExtra(codicePazienteMw, codiceMedicoMw);
            frm.ShowDialog();
        }

        public string Notification(string evento, string datiXml, string custom)
        {
            string returnValue = string.Empty;
            // Only GET_TOKEN is handled; datiXml and custom are not read, and every other event
            // gets an empty string.
            if (evento == "GET_TOKEN")
            {
                // If GetToken returned empty or null, the cache stays empty and the next GET_TOKEN
                // tries again.
                if (string.IsNullOrEmpty(_mcu_token) || !ValidaToken(_mcu_token))
                {
                    _mcu_token = WelvaVio.GetToken();
                }
                returnValue = _mcu_token;
            }
            else
            {
                returnValue = string.Empty;
            }

            return returnValue;
        }

        public static string GetToken()
        {
            // This protocol setting applies to the whole process, not just this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // The endpoint comes from the region-specific resource; a null or empty value falls
            // back to the built-in default.
            var url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("PRESCRIZIONE_GALVEVIA_STREAS_REST_URL_AUTENTICAZIONE", "SvilA|SvilB", "");
            if (String.IsNullOrEmpty(url))
            {
                url = "https://svilb.sole.galvevia.it/api/me/identity/connect/token";
            }


            // This scope value is sent as client_id below, and a non-empty configured SCOPE
            // overrides the default.
            var scope = "mcu";
            var scopeTemp = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("SCOPE", "<region>", "");
            if (!String.IsNullOrEmpty(scopeTemp))
            {
                scope = scopeTemp;
            }

            // A non-empty configured secret replaces the built-in value.
            var clientSecret = "<CLIENT_SECRET>";
            var clientSecretTemp = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("<client-secret-key>", "<region>", "");
            if (!String.IsNullOrEmpty(clientSecretTemp))
            {
                clientSecret = clientSecretTemp;
            }


            var options = new RestClientOptions(url);

            var client = new RestClient(options);

            var request = new RestRequest { Method = Method.Post };
            request.AddHeader("content-type", "application/x-www-form-urlencoded");
            request.AddHeader("header-name", "header-value");
            request.AddParameter("client_id", scope, true);
            request.AddParameter("client_secret", clientSecret, true);
            // Standard OAuth client-credentials fields, sent as form pairs in the POST body.
            request.AddParameter("grant_type", "client_credentials", true);

            RestResponse response = client.Execute(request);

            string risultato = response.Content;

            try
            {
                // Only the URL and the response status code are logged; the body and the token are
                // not.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "POST", "", "FIN-15.1", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString(), "",
                "", "FIN-15.1", false);
                // Throws if the body is null, is not a JSON object or lacks access_token, and the
                // catch turns all of these, logging errors included, into an empty string; an
                // empty token string is returned as null instead.
                var tk_value = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(risultato)["access_token"].ToString();
                return tk_value.Length > 0 ? tk_value : null;
            }
            catch (Exception)
            {
                return "";
            }
        }

    }




}
