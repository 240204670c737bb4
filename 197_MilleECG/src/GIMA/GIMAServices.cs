using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using MilleECG.GIMA;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MilleECG
{
    /// <summary>
    /// Client of the GIMA telecardiology service (JSON over HTTP). Its address is the setting
    /// mw_gate\GIMA_url. Reports made by a device are read per patient (GET reports), reports and
    /// errors from the reporting centre per user (GET notifications), and a report is asked of a
    /// reporting centre with POST reporting-requests.
    /// </summary>
    public class GIMAServices
    {
        private readonly DelegateLogHelper _logHelper;

        public GIMAServices(DelegateLogHelper logHelper)
        {
            _logHelper = logHelper;
        }

        private static string BaseUrl
        {
            get
            {
                string url = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "GIMA_url") as string;
                if (string.IsNullOrEmpty(url))
                    throw new InvalidOperationException("Indirizzo del servizio GIMA non impostato (mw_gate\\GIMA_url)");
                return url.TrimEnd('/');
            }
        }

        /// <summary>The device reports of the patient, as the service lists them.</summary>
        public List<RefertoDaDispositivo> GetReferti(string gimaPatientId, WebProxy proxy)
        {
            string json = Send("GET", BaseUrl + "/reports?patient_id=" + Uri.EscapeDataString(gimaPatientId ?? ""), null, proxy);
            return JsonConvert.DeserializeObject<List<RefertoDaDispositivo>>(json) ?? new List<RefertoDaDispositivo>();
        }

        /// <summary>The reporting centre's answers for the user: reports, or errors (those carrying "error").</summary>
        public List<object> GetNotifiche(string gimaUserId, WebProxy proxy)
        {
            string json = Send("GET", BaseUrl + "/notifications?user_id=" + Uri.EscapeDataString(gimaUserId ?? ""), null, proxy);
            return JArray.Parse(string.IsNullOrWhiteSpace(json) ? "[]" : json).OfType<JObject>()
                .Select(o => o["error"] != null ? (object)o.ToObject<RefertoDaCentraleConErrore>() : o.ToObject<RefertoDaCentraleDiRefertazione>())
                .ToList();
        }

        /// <summary>Asks the reporting centre named in the request to report on the measurement.</summary>
        public void CallCentraleDiRefertazione(RichiestaRefertazioneDaCentrale richiesta, WebProxy proxy)
        {
            Send("POST", BaseUrl + "/reporting-requests", JsonConvert.SerializeObject(richiesta), proxy);
        }

        private string Send(string method, string url, string body, WebProxy proxy)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            if (proxy != null)
                request.Proxy = proxy;
            _logHelper?.LogDebug("GIMA " + method + " " + url);
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/json";
                using (Stream s = request.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
