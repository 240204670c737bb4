/*
 * Defines the JSON response types returned by the license web service and a client for its two
 * endpoints. Each call builds a RestClient, posts to the endpoint, and passes the response through
 * GestisciResponse. That method turns non-success HTTP results into exceptions, which the caller
 * catches and returns as a FAILURE object carrying the message. A successful body is deserialized
 * with Newtonsoft.Json into the matching response type.
 */
using System;
using System.Net;
using LicenseManager.Services.Rest;
using Newtonsoft.Json;
using System.Threading;


namespace LicenseManager.Services.License
{
    public enum status
    {
        SUCCESS = 0,
        FAILURE = 1
    }

    public class responseBase
    {
        /// <summary>
        /// Starts as FAILURE, so a JSON body without a status field still deserializes as a
        /// failure.
        /// </summary>
        status _status = status.FAILURE;
        String _errorMessage;
        public status status
        {
            get { return _status; }
            set { _status = value; }
        }
        public String errorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
    }
    public class configParam
    {
        private string _codice;
        private string _valore;

        public string codice
        {
            get { return _codice; }
            set { _codice = value; }
        }

        public string valore
        {
            get { return _valore; }
            set { _valore = value; }
        }
    }
    public class infoConfig : responseBase
    {
        configParam[] _parametri;

        public configParam[] parametri
        {
            get { return _parametri; }
            set { _parametri = value; }
        }
    }

    public class licenza
    {
        string _id;
        string _codice;
        DateTime _datascadenza;

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string codice
        {
            get { return _codice; }
            set { _codice = value; }
        }
        public DateTime datascadenza
        {
            get { return _datascadenza; }
            set { _datascadenza = value; }
        }
    }
    public class infoLicenza : responseBase
    {
        licenza _licenza;

        public licenza licenza
        {
            get { return _licenza; }
            set { _licenza = value; }
        }
    }

    public class LicenseManagerService
    {
        String _url;
        public String Url
        {
            get { return _url; }
            set { _url = value; }
        }
        WebProxy _proxy;
        public WebProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }
        /// <summary>
        /// Serialized as the JSON request body, so its property names codicefiscale and progetto
        /// are the field names the service receives.
        /// </summary>
        private class RestParams
        {
            public RestParams(string codicefiscale, string progetto)
            {
                _codicefiscale = codicefiscale;
                _progetto = progetto;
            }
            string _codicefiscale;
            string _progetto;
            public string codicefiscale
            {
                get { return _codicefiscale; }
                set { _codicefiscale = value; }
            }
            public string progetto
            {
                get { return _progetto; }
                set { _progetto = value; }
            }
        }
        /// <summary>
        /// Checks run in a fixed order: 401, then 503 (which RestClient also produces for
        /// timeouts), then 400 or 500, then OK. After those, 204 is accepted only when
        /// allowNoContent is true. Any other status throws with the transport error message if
        /// there is one, or the response body otherwise. Both callers pass false, so 204 throws.
        /// </summary>
        void GestisciResponse(RestResponse response, Boolean allowNoContent)
        {
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new Exception("Utente non autorizzato");
            }

            if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new Exception("service_unavailbale", new Exception("Server non disponibile. Timeout nella chiamata"));
            }

            if (response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.InternalServerError)
            {
                throw new Exception("server_error", new Exception(response.Content));
            }

            if (response.StatusCode == HttpStatusCode.OK)
                return;

            if (allowNoContent && response.StatusCode == HttpStatusCode.NoContent)
            {
                return;
            }
            if (!string.IsNullOrEmpty(response.ErrorMessage))
                throw new Exception(response.ErrorMessage);

            throw new Exception(response.Content);
        }

        public infoLicenza getLicenza(String codicefiscale, String progetto)
        {
            // No credentials are passed, so no Authorization header is sent, and no timeout is
            // given, so the request uses the default timeout.
            RestClient client = new RestClient(_url, "getlicenza.json", null, null, _proxy);
            RestParams paramsValRicObb = new RestParams(codicefiscale, progetto);
            RestResponse callRest = client.Execute(paramsValRicObb);
            try
            {
                GestisciResponse(callRest, false);
            }
            catch(Exception ex)
            {
                // Only the outer message is returned. For 503 and 400/500 that is the short text
                // "service_unavailbale" or "server_error", and the detail kept in the inner
                // exception is not copied.
                return new infoLicenza()
                {
                    status = status.FAILURE,
                    errorMessage = ex.Message
                };
            }
            // Deserialization is outside the try block, so a malformed body throws to the caller
            // instead of returning a FAILURE object.
            return JsonConvert.DeserializeObject<infoLicenza>(callRest.Content);
        }
        public void setLicenzaUpdated(String codicefiscale, String progetto)
        {
        }
        public infoConfig getAppConfig()
        {
            // Uses a 6000 ms timeout and sends no body, which makes RestClient set ContentLength
            // to 0.
            RestClient client = new RestClient(_url, "appconfig.json", null, null, _proxy, 6000);
            RestResponse callRest = client.Execute(null);
            try
            {
                GestisciResponse(callRest, false);
            }
            catch(Exception ex)
            {
                return new infoConfig()
                {
                    status = status.FAILURE,
                    errorMessage = ex.Message
                };
            }
            return JsonConvert.DeserializeObject<infoConfig>(callRest.Content);
        }
    }

}
