/*
 * Wraps REST calls to a remote service for calendar user info, organization aliases and locations,
 * using RestSharp for transport and Newtonsoft.Json for parsing. Each public method builds a new
 * RestClient through GetRestClient from the current Url, Proxy and Timeout. GetCalendarUserInfo
 * sends no credentials; every other call adds a JwtAuthenticator built from the caller's token.
 * Before each request the methods set process-wide ServicePointManager settings.
 * ChangeOrganizationAlias throws on failure; all the other methods log the error and return null,
 * false or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using RestSharp;
using RestSharp.Authenticators;
using HealthBook;
using log4net;
using Newtonsoft.Json;


namespace HealthBook
{
    public class MMGCalendarInfo
    {
        /// <summary>
        /// Static, so every instance writes to the same "MilleHealthBook" logger.
        /// </summary>
        private static ILog Logger = LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");

        /// <summary>
        /// The properties are read on each call, so changing Url, Proxy or Timeout after
        /// construction affects the next request.
        /// </summary>
        public WebProxy Proxy { get; set; }
        public String Url { get; set; }
        /// <summary>
        /// Milliseconds: GetRestClient passes it to TimeSpan.FromMilliseconds, so 15000 gives a 15
        /// second limit.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Stores the three values as given; none of them is checked here.
        /// </summary>
        public MMGCalendarInfo(string url, int timeout, WebProxy proxy)
        {
            Url = url;
            Timeout = timeout;
            Proxy = proxy;
        }

        /// <summary>
        /// Returns the License parsed from a 200 response, or null when the status is not OK, the
        /// call throws or the JSON cannot be parsed.
        /// </summary>
        public License GetCalendarUserInfo(string codiceFiscale, string regione)
        {
            License result = null;

            try
            {
                // ServicePointManager is static, so this callback replaces any earlier one for the
                // whole process; it accepts a certificate only when the policy errors are None.
                ServicePointManager.ServerCertificateValidationCallback =
                    (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                // Plain assignment, not a bitwise OR, so TLS 1.2 becomes the only enabled
                // protocol, not one added to the existing set.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // A null authenticator means no authorization header is added to this request.
                RestClient client = GetRestClient(Url, null, Proxy, Timeout);

                RestRequest request = new RestRequest();
                request.Method = Method.Get;
                // Both arguments are concatenated as given, so "ABC" and "LOM" produce
                // "/gp-api/ScheduleManager/ABC/LOM".
                request.Resource = "/gp-api/ScheduleManager/" + codiceFiscale + "/" + regione;
                request.RequestFormat = DataFormat.Json;

                // Concatenating BaseUrl and Resource logs the full address that was requested.
                Logger.Debug("GetCalendarUserInfo - Request : " + client.Options.BaseUrl + request.Resource);

                try
                {
                    // An HTTP error status comes back as a response object and is handled by the
                    // else branch; the inner catch receives exceptions thrown by the call or by
                    // deserialization.
                    RestResponse response = client.Execute(request);

                    // Only 200 counts as success; any other status, including other 2xx codes,
                    // leaves result null.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        result = JsonConvert.DeserializeObject<License>(response.Content);

                        Logger.Debug("GetCalendarUserInfo - Response received: " + response.Content);
                    }
                    else
                    {
                        // ErrorMessage is checked before logging, so a non-OK response whose
                        // ErrorMessage is empty leaves no log entry.
                        if (!string.IsNullOrEmpty(response.ErrorMessage))
                        {
                            Logger.Error(response.ErrorMessage);
                        }
                    }
                }
                catch (Exception ex3)
                {
                    // Logging here keeps result at its last value (null unless already set), so
                    // the method still returns normally.
                    Logger.Error(ex3);
                }
            }
            catch (Exception ex)
            {
                // Catches failures before Execute, such as errors while building the client or the
                // request.
                Logger.Error(ex);
            }

            // Callers must check for null; failure is not reported any other way.
            return result;
        }

        /// <summary>
        /// Creates a separate client for each call. The authenticator may be null, and the timeout
        /// is taken as milliseconds.
        /// </summary>
        static RestClient GetRestClient(string url, IAuthenticator authenticator, WebProxy proxy, int timeout)
        {
            return new RestClient(new RestClientOptions(url) { Authenticator = authenticator, Proxy = proxy, Timeout = TimeSpan.FromMilliseconds(timeout) });
        }

        /// <summary>
        /// POSTs with no body to the "$whois" action for the given organization id and returns the
        /// parsed Organization. On failure it logs and returns null.
        /// </summary>
        public Organization GetOrganizationAlias(string organizationId, string jwtToken)
        {
            Organization result = null;

            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // RestSharp's JwtAuthenticator sends the token as a Bearer authorization header.
                RestClient client = GetRestClient(Url, new RestSharp.Authenticators.JwtAuthenticator(jwtToken), Proxy, Timeout);

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                request.Resource = "/Organization/" + organizationId + "/$whois";
                request.RequestFormat = DataFormat.Json;

                Logger.Debug("GetOrganizationAlias - Request : " + client.Options.BaseUrl + request.Resource);

                try
                {
                    RestResponse response = client.Execute(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        result = JsonConvert.DeserializeObject<Organization>(response.Content);

                        Logger.Debug("GetOrganizationAlias - Response received: " + response.Content);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(response.ErrorMessage))
                        {
                            Logger.Error(response.ErrorMessage);
                        }
                    }
                }
                catch (Exception ex3)
                {
                    Logger.Error(ex3);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Sends the organization as the body of a "$change" POST. It returns true on 200. Every
        /// other path throws after logging, so false is never returned.
        /// </summary>
        public bool ChangeOrganizationAlias(string jwtToken, Organization organization)
        {
            bool result = false;

            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = GetRestClient(Url, new RestSharp.Authenticators.JwtAuthenticator(jwtToken), Proxy, Timeout);

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                // The id comes from the body object itself. A null organization throws here, and
                // the outer catch logs and rethrows it.
                request.Resource = "/Organization/" + organization.id + "/$change";
                request.RequestFormat = DataFormat.Json;
                // Adds the organization object as the request body; RequestFormat is set to JSON
                // on the line above.
                request.AddBody(organization);

                Logger.Debug("GetOrganizationAlias - Request : " + Timeout + " - " + request.Resource);

                try
                {
                    RestResponse response = client.Execute(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        result = true;

                        Logger.Debug("GetOrganizationAlias - Response received: " + response.Content);
                    }
                    else
                    {
                        // Prefers the response body as the error text and falls back to
                        // StatusDescription when the body is empty.
                        Logger.Error(string.IsNullOrEmpty(response.Content) ? response.StatusDescription : response.Content);
                        // This exception is caught by the inner catch, logged again and rethrown
                        // to the outer catch. A single non-OK response therefore produces three
                        // error log entries before it reaches the caller.
                        throw new Exception(string.IsNullOrEmpty(response.Content) ? response.StatusDescription : response.Content);
                    }
                }
                catch (Exception ex3)
                {
                    Logger.Error(ex3);
                    throw ex3;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Rethrowing from the outer catch passes every failure to the caller.
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// POSTs the location to "/Location/$create" and returns the location parsed from the
        /// response. It returns null on a non-OK status or on any exception.
        /// </summary>
        public MilleLocation LocationCreate(MilleLocation location, string jwtToken)
        {
            MilleLocation result = null;

            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = GetRestClient(Url, new RestSharp.Authenticators.JwtAuthenticator(jwtToken), Proxy, Timeout);

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                request.Resource = "/Location/$create";
                request.RequestFormat = DataFormat.Json;
                request.AddBody(location);

                Logger.Debug("LocationCreate - Url : " + Timeout + request.Resource);
                // Logs the whole request body as JSON, which shows exactly what was sent.
                Logger.Debug("LocationCreate - Request : " + JsonConvert.SerializeObject(location));

                try
                {
                    RestResponse response = client.Execute(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        result = JsonConvert.DeserializeObject<MilleLocation>(response.Content);

                        Logger.Debug("LocationCreate - Response received: " + response.Content);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(response.ErrorMessage))
                        {
                            Logger.Error(response.ErrorMessage);
                        }
                    }
                }
                catch (Exception ex3)
                {
                    Logger.Error(ex3);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Cancels a location by id with a body-less POST. It returns true only on 200; errors are
        /// logged and give false.
        /// </summary>
        public bool LocationDelete(string locationId, string jwtToken)
        {
            bool result = false;

            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = GetRestClient(Url, new RestSharp.Authenticators.JwtAuthenticator(jwtToken), Proxy, Timeout);

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                // The id is inserted as given between "/Location/" and "/$cancel".
                request.Resource = "/Location/" + locationId + "/$cancel";
                request.RequestFormat = DataFormat.Json;

                Logger.Debug("LocationDelete - Request : " + client.Options.BaseUrl + request.Resource);

                try
                {
                    RestResponse response = client.Execute(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        result = true;

                        Logger.Debug("LocationDelete - Response received: " + response.Content);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(response.ErrorMessage))
                        {
                            Logger.Error(response.ErrorMessage);
                        }
                    }
                }
                catch (Exception ex3)
                {
                    Logger.Error(ex3);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Lists the locations for a practitioner id through the "$listAll" POST action.
        /// </summary>
        public List<MilleLocation> LocationList(string practitionerId, string jwtToken)
        {
            // Starts as an empty list, so a failed call returns an empty list rather than null. A
            // caller cannot tell a failure from a practitioner with no locations.
            List<MilleLocation> result = new List<MilleLocation>();

            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = GetRestClient(Url, new RestSharp.Authenticators.JwtAuthenticator(jwtToken), Proxy, Timeout);

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                request.Resource = "/Location/" + practitionerId + "/$listAll";
                request.RequestFormat = DataFormat.Json;

                Logger.Debug("LocationList - Request : " + client.Options.BaseUrl + request.Resource);

                try
                {
                    RestResponse response = client.Execute(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // On success the parsed list replaces the initial empty one.
                        result = JsonConvert.DeserializeObject<List<MilleLocation>>(response.Content);

                        Logger.Debug("LocationList - Response received: " + response.Content);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(response.ErrorMessage))
                        {
                            Logger.Error(response.ErrorMessage);
                        }
                    }
                }
                catch (Exception ex3)
                {
                    Logger.Error(ex3);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }
    }
}
