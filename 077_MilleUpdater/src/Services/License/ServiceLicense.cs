/*
 * Client for a remote license service plus the classes its JSON replies map to.
 * LicenseManagerService builds a RestClient for each call from Url, a resource name and Proxy, so
 * both properties must be set before calling. GestisciResponse turns every HTTP outcome except OK
 * into an exception. The public methods catch that exception and return a response object with
 * status FAILURE and the exception message. On OK the body is deserialized with Json.NET into
 * infoLicenza or infoConfig.
 */
using System;
using System.Threading;

using System.Net;

using RestSharp;
using System.Web.Services.Description;
using MilleUpdater.Services;
using MilleUpdater.Services.Rest;
using Newtonsoft.Json;

namespace MilleUpdater.Services.License
{
    /// <summary>
    /// The lowercase property names are the JSON field names that JsonConvert fills in.
    /// </summary>
    public class configParam {
        private string _codice;
        private string _valore;

        public string codice
        {
            get
            {
                return _codice;
            }
            set
            {
                _codice = value;
            }
        }

        public string valore
        {
            get
            {
                return _valore;
            }
            set
            {
                _valore = value;
            }
        }
    } 
    
    public class responseBase
    {
        /// <summary>
        /// Starts as FAILURE, so a reply whose JSON has no status field is read as a failure.
        /// </summary>
        private status _status = status.FAILURE;
        private string _errorMessage;

        public status status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }            
        }

        public string errorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
            }
        }
    }
    
    /// <summary>
    /// parametri stays null when the reply carries no parametri field.
    /// </summary>
    public class infoConfig : responseBase {
        private configParam[] _parametri;

        public configParam[] parametri {
            get
            {
                return _parametri;
            }
            set
            {
                _parametri = value;
            }
        }
    }
    
    public class licenza {
        private string _id;
        private string _codice;
        /// <summary>
        /// Filled by Json.NET from the reply's datascadenza field; it stays DateTime.MinValue when
        /// that field is missing.
        /// </summary>
        private DateTime _datascadenza;

        public string id {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public string codice {
            get
            {
                return _codice; 
            }
            set
            {
                _codice = value;
            }
        }
        public DateTime datascadenza {
            get
            {
                return _datascadenza;
            }
            set
            {
                _datascadenza = value;
            }
        }
    }

    public class infoLicenza : responseBase {
        private licenza _licenza;
        
        public licenza licenza {
            get
            {
                return _licenza;
            }
            set
            {
                _licenza = value;
            }
        }
    }
    
    public class LicenseManagerService
    {
        private string _url;
        private WebProxy _proxy;

        /// <summary>
        /// Sent as the JSON POST body of getLicenza, with the fields codicefiscale and progetto.
        /// </summary>
        private class RestParams
        {
            public RestParams(string codicefiscale, string progetto)
            {
                _codicefiscale = codicefiscale;
                _progetto = progetto;
            }

            private string _codicefiscale;
            private string _progetto;

            public string codicefiscale
            {
                get
                {
                    return _codicefiscale;
                }
                set
                {
                    _codicefiscale = value;
                }
            }
            
            public string progetto
            {
                get
                {
                    return _progetto;
                }
                set
                {
                    _progetto = value;
                }
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        public WebProxy Proxy
        {
            get
            {
                return _proxy;
            }
            set
            {
                _proxy = value;
            }
        }        
        
        /// <summary>
        /// Checks run in a fixed order: 401, then 503, then 400 or 500, then success. RestClient
        /// reports timeouts as 503 and other transport failures as 500. For example, a timeout
        /// produces the message "service_unavailbale", which getLicenza returns as errorMessage.
        /// 204 counts as success only when allowNoContent is true. Any other code throws the
        /// transport error message if there is one, else the body.
        /// </summary>
        private void GestisciResponse(RestResponse response, bool allowNoContent)
        {
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                throw new Exception("Utente non autorizzato");
            
            if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                throw new Exception("service_unavailbale", new Exception("Server non disponibile. Timeout nella chiamata"));

            if (response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.InternalServerError)
                throw new Exception("server_error", new Exception(response.Content));

            if (response.StatusCode == HttpStatusCode.OK) 
                return;

            if (allowNoContent)
            {
                if (response.StatusCode == HttpStatusCode.NoContent)
                    return;
            }

            // hasErrorMsg is true when ErrorMessage is empty, so the throw below uses ErrorMessage
            // only when one exists.
            bool hasErrorMsg = string.IsNullOrEmpty(response.ErrorMessage);
            if (!hasErrorMsg)
                throw new Exception(response.ErrorMessage);

            string errorMsg = response.Content;
            throw new Exception(errorMsg);
        }
       
        /// <summary>
        /// Passes false for allowNoContent, so a 204 reply becomes a FAILURE result rather than an
        /// empty success.
        /// </summary>
        public infoLicenza getLicenza(string codicefiscale, string progetto)
        {            
            RestClient rest = new RestClient(_url, "getlicenza.json", null, null, _proxy);
            
            LicenseManagerService.RestParams param = new RestParams(codicefiscale, progetto);
            RestResponse resp = rest.Execute(param);
            try
            {
                this.GestisciResponse(resp, false);
            }
            catch (Exception e)
            {
                return new infoLicenza { status = status.FAILURE, errorMessage = e.Message };
            }
            
            string content = resp.Content;
            // Deserialization is outside the try, so malformed JSON throws to the caller instead
            // of becoming a FAILURE result.
            infoLicenza ret = JsonConvert.DeserializeObject<infoLicenza>(content);
            return ret;
        }

        public void setLicenzaUpdated(string codicefiscale, string progetto)
        {

        }

        public infoConfig getAppConfig() {            
            RestClient rest = new RestClient(_url, "appconfig.json", null, null, _proxy);

            // A null body makes RestClient send a POST with ContentLength 0.
            RestResponse resp = rest.Execute(null);
            try
            {
                this.GestisciResponse(resp, false);
            }
            catch (Exception e)
            {
                return new infoConfig { status = status.FAILURE, errorMessage = e.Message };
            }

            string content = resp.Content;
            infoConfig ret = JsonConvert.DeserializeObject<infoConfig>(content);
            return ret;
        }        
    }
}
