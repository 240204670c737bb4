/*
 * Obtains a launch URL for the remote PCS system through three chained steps. The public entry
 * method first posts the user's identity to a login endpoint to get a session token. It then sends
 * that token and the case JSON in a PUT to a context-switch endpoint, which answers with a desktop
 * URL. Finally it builds a URL that joins the configured address, the session token and a
 * base64-encoded JSON context. Each endpoint address comes from region configuration with a
 * built-in fallback, and a failure at any step ends in an empty string rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PCS.Data;
using PcsIntegration;
using RestSharp;

namespace PCS
{
	public partial class CorePCS : IPcsGateway
	{
		/// <summary>
		/// Loads connection parameters parsed from the application database connection string and
		/// starts with an empty catalog item list, so later code using either field finds it
		/// already set.
		/// </summary>
		public CorePCS()
		{
			connectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());

			catalogItems = new List<Data.CatalogoItem>();

		}

        /// <summary>
        /// Returns the "Token" value from the login response. It yields null when that value is
        /// empty, and an empty string when the content cannot be parsed or lacks the key; the
        /// caller treats both cases the same way.
        /// </summary>
        private string FetchSessionToken(string userCF, string nomeUtente, string cognomeUtente, string ruoloUtente)
        {


            // Region setting for the login address; the fallback below is used when the setting is
            // missing or empty.
            string url = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("/remote_PCS/apilogin" + "/", "url", ""));
            if (string.IsNullOrEmpty(url))
            {
                // URL di default
                url = "http://203.0.113.10/FE_PCS_APP/api/LoginGate/apiloginfromfse";
            }

            RestClient client = new RestClient(url);
            RestRequest requesttest = new RestRequest { Method = Method.Post };

            requesttest.Resource = "";
            requesttest.AddHeader("Content-type", "application/json");

            // The user's fiscal code travels as a query parameter named "undefined", and it also
            // appears in the body.
            requesttest.AddParameter("undefined", userCF, ParameterType.QueryString);

            System.Text.StringBuilder sbBody = new System.Text.StringBuilder();
            sbBody.AppendLine("{");

            // JsonConvert.ToString quotes and escapes each string value, so names containing
            // quotes or backslashes still give valid JSON. Numeric fields are appended without
            // quotes.
            sbBody.AppendLine("\"Nome\": " + JsonConvert.ToString(nomeUtente) + ",");
            sbBody.AppendLine("\"Expire\":" + DateTimeOffset.Now.ToUnixTimeSeconds() + ",");
            sbBody.AppendLine("\"Published\":" + DateTimeOffset.Now.ToUnixTimeSeconds()+",");
            // Hostname joins the fiscal code and the current Unix seconds, so "ABC" at second 1000
            // gives "ABC-1000". Expire, Published and SctId read the same clock, each in its own
            // call.
            sbBody.AppendLine("\"Hostname\":" + JsonConvert.ToString(userCF + "-" + DateTimeOffset.Now.ToUnixTimeSeconds()) + ",");
            sbBody.AppendLine("\"Roles\": " + JsonConvert.ToString(ruoloUtente) + ",");
            sbBody.AppendLine("\"SctDescription\": " + JsonConvert.ToString(ruoloUtente) + ",");
            sbBody.AppendLine("\"SctId\": " + DateTimeOffset.Now.ToUnixTimeSeconds() + ",");
            sbBody.AppendLine("\"UserId\": " + JsonConvert.ToString(userCF) + ",");
            sbBody.AppendLine("\"UserName\": " + JsonConvert.ToString(userCF));

            sbBody.AppendLine("}");

            requesttest.AddParameter("application/json", sbBody.ToString(), ParameterType.RequestBody);
            RestResponse responsetest = client.Execute(requesttest);

            string v = responsetest.Content;
            try
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "POST", "application/json", "id_operatore", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(responsetest.StatusCode.ToString(), "POST", "application/json", "id_operatore", false);

                // A response without "Token" throws KeyNotFoundException on the next line, which
                // lands in the catch.
                Dictionary<string, object> json = JsonConvert.DeserializeObject<Dictionary<string, object>>(v);

                string actualValue = json["Token"].ToString();
                return actualValue.Length > 0 ? actualValue : null;
            }
            catch (Exception ex)
            {
                log?.Error(ex);
              
                return "";
            }
        }

        /// <summary>
        /// Builds the final URL without any network call. It takes the configured switch address, a
        /// plus sign, the login jwt, another plus sign, and the base64 of a UTF-8 JSON context. In
        /// that context the user fiscal code is the original and service reference, the patient
        /// fiscal code is the reference, and token fills ServiceAccessJwt.
        /// </summary>
        private string EncodeContextPayload(string token, string userCF, string nomeUtente, string cognomeUtente, string pazCF, string jwt)
        {
            string url = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("/remote_PCS/apiswitch" + "/", "url", ""));
            if (string.IsNullOrEmpty(url))
            {
                // URL di default
                url = "http://203.0.113.10/FE_PCS_APP" + "/MmgCareAPI/SwitchContextJson/";
            }

            System.Text.StringBuilder sbBody = new System.Text.StringBuilder();
            sbBody.AppendLine("{");
            sbBody.AppendLine("\"AdministrativeEpisodeCode\":\"" + "" + "\",");
            sbBody.AppendLine("\"Lang\":\"" + "it-IT" + "\",");
            sbBody.AppendLine("\"Method\":\"" + "POST" + "\",");
            sbBody.AppendLine("\"OriginalReferenceCode\":" + JsonConvert.ToString(userCF) + ",");
            sbBody.AppendLine("\"PathId\":" + 0 + ",");
            sbBody.AppendLine("\"ReferenceCode\":" + JsonConvert.ToString(pazCF) + ",");
            sbBody.AppendLine("\"ServiceAccessInfos\":[],");
            sbBody.AppendLine("\"ServiceAccessJwt\":" + JsonConvert.ToString(token) + ",");
            sbBody.AppendLine("\"ServiceReferenceCode\":" + JsonConvert.ToString(userCF) + ",");
            sbBody.AppendLine("\"WOListId\":" + "\"\"");

            sbBody.AppendLine("}");
            try
            {
                string baseUrl = url;
                // For example, address "A/", jwt "J" and a body whose base64 is "e30K" give
                // "A/+J+e30K". Base64 text can itself contain '+' characters.
                url = url + "+" + jwt + "+" + Convert.ToBase64String(Encoding.UTF8.GetBytes(sbBody.ToString()));
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(baseUrl, "POST", "application/json", "id_operatore", false);
                return url;
            }
            catch (Exception ex)
            {
             
                return "";
            }
        }

        /// <summary>
        /// Sends the case JSON in a PUT, with the session token as query parameter "undefined". It
        /// returns the response's switchContextUrlDesktop value, or an empty string when the
        /// content is not JSON or lacks that field. It reads the same configuration key as
        /// EncodeContextPayload; only the fallback path differs.
        /// </summary>
        private string RequestCaseToken(string token, string jsonAperturaPratica)
        {
            string url = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("/remote_PCS/apiswitch" + "/", "url", ""));
            if (string.IsNullOrEmpty(url))
            {
                // URL di default
                url = "http://203.0.113.10/FE_PCS_APP/MmgCareAPI/SwitchContextJsonDesktop";
            }
            RestClient client = new RestClient(url);
            RestRequest requesttest = new RestRequest { Method = Method.Put };

            requesttest.Resource = "";
            requesttest.AddHeader("Content-type", "application/json");

            requesttest.AddParameter("undefined", token, ParameterType.QueryString);

            requesttest.AddParameter("application/json", jsonAperturaPratica, ParameterType.RequestBody);
            RestResponse responsetest = client.Execute(requesttest);

            string v = responsetest.Content;
            try
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(url + "\n"+ jsonAperturaPratica, "POST", "application/json", "id_operatore", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(responsetest.StatusCode.ToString(), "POST", "application/json", "id_operatore", false);

                // SelectToken yields null for a missing field, so ToString then throws and the
                // catch leads to the empty return.
                return JObject
				.Parse(v)
				.SelectToken("switchContextUrlDesktop")
				.ToString();
            }
            catch (Exception ex)
            {
                log?.Error(ex);
               
            }


            return "";
        }

        /// <summary>
        /// Richiama le API del modulo PCS e ottiene una url per invocare il sistema PCS
        /// </summary>
        /// <param name="cfUtente">cf utente</param>
        /// <param name="cfPaziente">cf Paziente</param>
        /// <param name="nomeUtente">nome utente</param>
        /// <param name="cognomeUtente">cognome</param>
        /// <param name="ruoloUtente">ruolo</param>
        /// <param name="jsonAperturaPratica">oggetto json relativo al case (opzionale e nullable)</param>
        /// <returns></returns>
		public string CO4C_SwitchContextUrl(string cfUtente, string cfPaziente, string nomeUtente, string cognomeUtente, string ruoloUtente, string jsonAperturaPratica)
		{
            // An empty string is the failure result at every step; callers receive no exception
            // from this chain.
            string retValue = string.Empty;


            
            // 1) richiamare la chiamata di login
            
            string jwt = FetchSessionToken(cfUtente, nomeUtente, cognomeUtente, ruoloUtente);
            // Stops before the case call when login produced null or an empty string.
            if (string.IsNullOrEmpty(jwt))
            {
                return retValue;
            }
            
            // 2) richiamare l api che riceve il jwt e il json del case

            string switchUrlhh = RequestCaseToken(jwt, jsonAperturaPratica);

            // 3) in caso di success , dalla risposta prendo il jwt di btoken e lo concateno in base64 all url
            if (!string.IsNullOrEmpty(switchUrlhh))
            {
                // The desktop URL from the case call is passed as the token argument, so it
                // becomes ServiceAccessJwt inside the encoded context. The login jwt sits between
                // the plus signs in the URL.
                retValue = EncodeContextPayload(switchUrlhh, cfUtente, nomeUtente, cognomeUtente, cfPaziente, jwt);
            }

            return retValue;
		}
	}

}
