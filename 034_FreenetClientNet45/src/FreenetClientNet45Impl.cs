/*
 * Wraps a REST service through RestSharp. GetToken posts client-credentials form fields and
 * returns a bearer token. Get, Search and Update post a FreenetData message as JSON to a path
 * under a base URL and send that token as JWT authentication. GetGruppo reads a list of Medico
 * with a GET request. Every call builds its own RestClient from the proxy settings and timeout
 * stored by the constructor, so the caller gets the token first and passes it into each later
 * call. A non-200 status becomes a plain Exception that carries the status and, when present,
 * RestSharp's error message.
 */
using Freenet.Commons;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace FreenetClient.Net45
{
    /// <summary>
    /// JSON body sent by Send: it holds the five FreenetData fields copied one-for-one, and
    /// Newtonsoft writes these lowercase property names as the JSON field names.
    /// </summary>
    public class FD
    {
        public string appid
        {
            get;
            set;
        }

        public string applicant
        {
            get;
            set;
        }

        public string owner
        {
            get;
            set;
        }

        public string data
        {
            get;
            set;
        }

        public string organizationid
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Target for deserializing the token endpoint reply; GetToken reads only access_token from it.
    /// </summary>
    public class TokenResponse
    {
        public string access_token
        {
            get;
            set;
        }

        public int expires_in
        {
            get;
            set;
        }

        public string token_type
        {
            get;
            set;
        }

        public string scope
        {
            get;
            set;
        }
    }

    public class FreenetClientNet45Impl : IFreenetClient, FreenetClient.Commons.IFreenetPractitioner
    {
        /// <summary>
        /// Milliseconds, given as MaxTimeout to every RestClient built here; the constructor
        /// default is 60000.
        /// </summary>
        private int timeout;

        private const string SEARCH_PATH = "freenet/Search.do";

        private const string GET_PATH = "freenet/Get.do";

        private const string UPDATE_PATH = "freenet/Update.do";

        /// <summary>
        /// Optional settings; when null, GetProxy returns null and clients get no explicit proxy.
        /// </summary>
        private FreenetClient.Net45.Proxy proxy;

        /// <param name="timeout">Time (in ms) within which application is expected to receive a response for freenet update or retrieve requestmessage.</param>
        public FreenetClientNet45Impl(FreenetClient.Net45.Proxy proxy = null, int timeout = 60000)
        {
            this.proxy = proxy;
            this.timeout = timeout;
        }

        /// <summary>
        /// Crea la webproxy se specificta una.
        /// </summary>
        /// <returns>Se non impostata una proxy restituisce null.</returns>
        private IWebProxy GetProxy()
        {
            if (proxy == null)
            {
                return null;
            }

            WebProxy webProxy = new WebProxy();
            // Requests to local addresses skip the proxy.
            webProxy.BypassProxyOnLocal = true;

            // An empty Address leaves the WebProxy without an address, though credentials are
            // still attached if both are given.
            if (!string.IsNullOrEmpty(proxy.Address))
            {
                webProxy.Address = new Uri(proxy.Address);
            }

            // Credentials are set only when username and password are both non-empty; either one
            // alone is ignored.
            if (!string.IsNullOrEmpty(proxy.Username) && !string.IsNullOrEmpty(proxy.Password))
            {
                webProxy.Credentials = (ICredentials)new NetworkCredential(proxy.Username, proxy.Password);
            }

            return webProxy;
        }

        private string AppendToURL(string baseURL, params string[] segments)
        {
            return string.Join("/", new string[]
            {baseURL.TrimEnd(new char[]
                {'/'})}.Concat(((IEnumerable<string>)segments).Select(delegate(string s)
            { return s.Trim(new char[]
                {
                    '/'
                }); })));
        }

        private FreenetData Send(string url, string path, string token, FreenetData message)
        {
            FD fd = new FD
            {
                appid = message.Appid,
                applicant = message.Applicant,
                owner = message.Owner,
                data = message.Data,
                organizationid = message.Organizationid
            };

            // A new client points at the full base+path URL, and the request carries no resource
            // of its own, so the POST goes to that URL.
            RestClient restClient = new RestClient(new RestClientOptions(AppendToURL(url, new string[] { path }))
            {
                Proxy = GetProxy(),
                Authenticator = new JwtAuthenticator(token),
                MaxTimeout = timeout
            });

            RestRequest restRequest = new RestRequest
            {
                Method = Method.Post,
                RequestFormat = DataFormat.Json
            };

            // With RequestFormat set to Json, the body is fd serialized as JSON.
            restRequest.AddBody(fd);

            RestResponse restResponse = restClient.Execute(restRequest);

            // Only 200 counts as success, so any other 2xx status also throws; when no response
            // arrives the status is not OK either, and ErrorMessage then explains why.
            if (restResponse.StatusCode != HttpStatusCode.OK)
            {
                string message2 = $"Invio fallito ({restResponse.StatusCode})";
                if (!string.IsNullOrEmpty(restResponse.ErrorMessage))
                {
                    message2 = message2 + Environment.NewLine + restResponse.ErrorMessage;
                }

                throw new Exception(message2);
            }

            // The reply body is read back as FreenetData using Newtonsoft's default property
            // matching.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FreenetData>(restResponse.Content);
        }

        public string GetToken(string url, string clientId, string clientSecret, string scope, string applicant, string owner)
        {
            // The token URL is used as given, without AppendToURL and without an authenticator,
            // because the credentials travel in the form body.
            RestClient restClient = new RestClient(new RestClientOptions(url)
            {
                Proxy = GetProxy(),
                MaxTimeout = timeout
            });

            RestRequest restRequest = new RestRequest
            {
                Method = Method.Post
            };

            // On a POST, RestSharp sends the parameters added below as url-encoded body fields.
            restRequest.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            restRequest.AddOrUpdateParameter("applicant", applicant);
            // owner is sent only when non-empty; applicant is always added.
            if (!string.IsNullOrEmpty(owner))
            {
                restRequest.AddOrUpdateParameter("owner", owner);
            }

            restRequest.AddOrUpdateParameter("client_id", clientId);
            restRequest.AddOrUpdateParameter("client_secret", clientSecret);
            restRequest.AddOrUpdateParameter("scope", scope);
            // The grant type is fixed to client_credentials.
            restRequest.AddOrUpdateParameter("grant_type", "client_credentials");
            RestResponse restResponse = restClient.Execute(restRequest);
            if (restResponse.StatusCode != HttpStatusCode.OK)
            {
                string message = $"Recupero Token fallito ({restResponse.StatusCode})";
                if (!string.IsNullOrEmpty(restResponse.ErrorMessage))
                {
                    message = message + Environment.NewLine + restResponse.ErrorMessage;
                }

                throw new Exception(message);
            }
            // Only access_token is returned and expires_in is dropped, so reusing or renewing the
            // token is left to the caller.
            return JsonConvert.DeserializeObject<TokenResponse>(restResponse.Content).access_token;
        }

        public FreenetData Get(string baseUrl, string token, FreenetData message)
        {
            // Get, Search and Update differ only in the path appended to baseUrl before Send.
            return Send(baseUrl, "freenet/Get.do", token, message);
        }

        public FreenetData Search(string baseUrl, string token, FreenetData message)
        {
            return Send(baseUrl, "freenet/Search.do", token, message);
        }

        public FreenetData Update(string baseUrl, string token, FreenetData message)
        {
            return Send(baseUrl, "freenet/Update.do", token, message);
        }

        public List<Medico> GetGruppo(string url, string token)
        {
            // A GET to url/practitioner/group that uses the same proxy, JWT and timeout handling
            // as Send but has no body.
            RestClient restClient = new RestClient(new RestClientOptions(AppendToURL(url, new string[] { "practitioner/group" }))
            {
                Proxy = GetProxy(),
                Authenticator = new JwtAuthenticator(token),
                MaxTimeout = timeout
            });

            RestRequest restRequest = new RestRequest
            {
                Method = Method.Get,
                RequestFormat = DataFormat.Json
            };

            RestResponse restResponse = restClient.Execute(restRequest);

            if (restResponse.StatusCode != HttpStatusCode.OK)
            {
                string text = $"GetGruppo fallito ({restResponse.StatusCode})";
                if (!string.IsNullOrEmpty(restResponse.ErrorMessage))
                {
                    text = text + Environment.NewLine + restResponse.ErrorMessage;
                }

                throw new Exception(text);
            }

            // The reply is read as a JSON array of Medico.
            return JsonConvert.DeserializeObject<List<Medico>>(restResponse.Content);
        }
    }

    /// <summary>
    /// Holds settings read by GetProxy; a non-empty Address must be an absolute URI string, or new
    /// Uri throws.
    /// </summary>
    public class Proxy
    {
        public string Address
        {
            get;
            set;
        }

        public string Username
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }
    }
}
