/*
 * Sends one JSON HTTP request per Execute call and reports the outcome as an HbRestResponse. A
 * constructor fixes the target URL parts, query parameters, proxy, timeout and optional Basic or
 * Bearer credentials. Execute builds the URL, serializes the body, sends it, and copies the
 * status, description and body text into the result. Failures raised while sending or reading are
 * turned into status codes rather than thrown. A log4net logger in a named repository is looked
 * up, or created from a config file, when an instance is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using log4net;
using log4net.Config;
using log4net.Repository;
using Newtonsoft.Json;

namespace MyHealthBook.Client
{
    public partial class HbRestClient
    {
        /// <summary>
        /// Static, so all instances share one logger; each constructor call reassigns it.
        /// </summary>
        private static ILog log;
        private string baseUrl;
        private string resource;
        private IDictionary<string, string> parameters;
        private string username;
        private string password;
        private string token;
        private WebProxy proxy;
        private int timeout;

        public HbRestClient(string baseUrl, string resource, IDictionary<string, string> parameters, WebProxy proxy,
            int timeout = 0)
        {
            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }

            this.baseUrl = baseUrl;
            this.resource = resource;
            this.parameters = parameters;
            this.timeout = timeout;
            this.proxy = proxy;

            try
            {
                // If this lookup throws, for instance because the repository has not been created
                // yet, Log4NetSetup builds it from the config file and fetches the logger again.
                log = LogManager.GetLogger("Log4NetSharedServicesRepository", "SharedServicesLogger");
            }
            catch (Exception)
            {
                Log4NetSetup();
            }
        }

        /// <summary>
        /// Stores credentials that Execute sends as a Basic Authorization header.
        /// </summary>
        public HbRestClient(string baseUrl, string resource, IDictionary<string, string> parameters, string username,
            string password, WebProxy proxy, int timeout = 0) : this(baseUrl, resource, parameters, proxy, timeout)
        {
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// Stores a token that Execute sends as a Bearer Authorization header.
        /// </summary>
        public HbRestClient(string baseUrl, string resource, IDictionary<string, string> parameters, string token,
            WebProxy proxy, int timeout = 0) : this(baseUrl, resource, parameters, proxy, timeout)
        {
            this.token = token;
        }

        private void Log4NetSetup()
        {
            // The config file is expected in a "config" folder under the application's base
            // directory.
            var log4NetConfigFileName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config"),
                "log4net4SharedServices.config");
            SetupLoggerRepository("Log4NetSharedServicesRepository", new FileInfo(log4NetConfigFileName));
            log = LogManager.GetLogger("Log4NetSharedServicesRepository", "SharedServicesLogger");
        }

        /// <summary>
        /// Reuses a repository with this name if one already exists, otherwise creates it; either
        /// way ConfigureAndWatch loads the file and reloads it when the file changes.
        /// </summary>
        private void SetupLoggerRepository(string loggerRepositoryName, FileInfo log4NetConfig)
        {
            var repo = default(ILoggerRepository);
            foreach (var iRepos in LogManager.GetAllRepositories())
            {
                if (iRepos.Name == loggerRepositoryName)
                {
                    repo = iRepos;
                    break;
                }
            }

            if (repo == null)
            {
                repo = LogManager.CreateRepository(loggerRepositoryName);
                XmlConfigurator.ConfigureAndWatch(repo, log4NetConfig);
                return;
            }

            XmlConfigurator.ConfigureAndWatch(repo, log4NetConfig);
        }


        /// <summary>
        /// Parameters are written into the query string in dictionary order, and the body, if any,
        /// is sent as JSON.
        /// </summary>
        public HbRestResponse Execute(object body = null, string method = "POST")
        {
            // build url
            var url = baseUrl + resource;
            // Each pair adds "key=value&" and the final '&' is removed, e.g. {a=1, b=2} gives
            // "a=1&b=2&" and then "?a=1&b=2".
            if (parameters != null && parameters.Count > 0)
            {
                var parse = "";
                foreach (var parsurkkaa in parameters)
                {
                    parse += string.Format("{0}={1}&", parsurkkaa.Key, parsurkkaa.Value);
                }

                parse = parse.Remove(parse.Length - 1);
                url = url + "?" + parse;
            }

            // create web request
            var request = (HttpWebRequest) WebRequest.Create(url);
            log.Debug("URI: " + url);
            request.Proxy = proxy;
            request.Method = method;
            request.KeepAlive = false;
            // Makes the client send the body at once instead of waiting for a 100-Continue reply.
            request.ServicePoint.Expect100Continue = false;
            if (timeout > 0)
            {
                request.Timeout = timeout;
            }

            var ctype = "application/json";
            request.ContentType = ctype;

            if (!string.IsNullOrEmpty(username))
            {
                var authInfo = username + ":" + password;
                // The header value is "Basic " followed by the Base64 of the UTF-8 bytes of
                // "username:password".
                authInfo = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                request.Headers.Add("Authorization", authInfo);
            }

            if (!string.IsNullOrEmpty(token))
            {
                var authInfo = "Bearer " + token;
                request.Headers.Add("Authorization", authInfo);
            }

            var response = new HbRestResponse();

            // write to request
            try
            {
                if (body != null)
                {
                    var m = default(string);
                    m = JsonConvert.SerializeObject(body);

                    log.Debug("REQUEST BODY: " + m);
                    using (var sw = new StreamWriter(request.GetRequestStream()))
                    {
                        // WriteLine adds a line terminator after the JSON text; disposing the
                        // writer closes the request stream before the response is requested.
                        sw.WriteLine(m);
                    }
                }
                else
                {
                    log.Debug("REQUEST BODY: <empty>");
                    // With no body, a zero Content-Length is declared so the request does not wait
                    // on an unwritten stream.
                    request.ContentLength = 0;
                }

                // get response
                using (var respons = GetResponse(request))
                {
                    var reader = new StreamReader(respons.GetResponseStream());
                    var content = reader.ReadToEnd();
                    log.Debug("RESPONSE BODY: " + content);
                    response.Content = content;
                    response.StatusCode = respons.StatusCode;
                    response.StatusDescription = respons.StatusDescription;
                }
            }
            catch (WebException e)
            {
                // Reaching this point means no HTTP response was received; a timeout maps to 408
                // and any other failure maps to 500.
                log.Error("EXCEPTION when invoking REST-method: " + resource, e);
                response.ErrorMessage = e.Message;
                if (e.Status == WebExceptionStatus.Timeout)
                {
                    response.StatusCode = HttpStatusCode.RequestTimeout;
                }
                else
                {
                    response.StatusCode = HttpStatusCode.InternalServerError;
                }
            }
            catch (Exception e)
            {
                log.Error("EXCEPTION when invoking REST-method", e);
                response.ErrorMessage = e.Message;
                response.StatusCode = HttpStatusCode.InternalServerError;
            }

            return response;
        }

        /// <summary>
        /// Hands back the server's response even for error status codes; only failures with no HTTP
        /// response propagate.
        /// </summary>
        private HttpWebResponse GetResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse) request.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response is HttpWebResponse)
                {
                    return ex.Response as HttpWebResponse;
                }

                // A bare throw keeps the original stack trace for the callers' catch blocks.
                throw;
            }
        }
    }
}
