/*
 * Runs an OAuth2 authorization-code login against a remote service and keeps the resulting token
 * current. Prepare opens a helper session that returns an authentication URL, a session id and a
 * password. LoginStatus then polls Result with that session until the service reports a final
 * state. Once the login is completed, GetToken exchanges the returned code for a token and later
 * refreshes it when it is close to expiry. The shared state (prepareResponse, resultResponse,
 * tokenResponse, loginCompleted) makes the order of calls matter, and every HTTP call goes through
 * the static Send.
 */
using Eu.Teltaza.MilleCommons.SISS;
using Newtonsoft.Json;
using SISS.jsonResponse;
using System;
using System.Collections.Generic;

namespace SISS
{
    public class Helper
    {
        #region constructor
        /// <summary>
        /// Calls Prepare straight away, so constructing a Helper makes a network call and leaves
        /// session data ready for GetAuthenticationUrl and LoginStatus.
        /// </summary>
        public Helper(string consumerKey, string consumerSecret)
        {
            this._consumerKey = consumerKey;
            this._consumerSecret = consumerSecret;
            Prepare();
        }
        /// <summary>
        /// Resumes from an earlier prepare answer without calling the service; loginCompleted stays
        /// pending, so the next LoginStatus call polls Result with this session.
        /// </summary>
        public Helper(string consumerKey, string consumerSecret, PrepareResponse prepare)
        {
            this._consumerKey = consumerKey;
            this._consumerSecret = consumerSecret;
            this.prepareResponse = prepare;
        }

        /// <summary>
        /// Restores the full state; passing lg as completed, error or unknown makes LoginStatus
        /// return it without any network call.
        /// </summary>
        public Helper(string consumerKey, string consumerSecret, PrepareResponse prepare, TokenResponse token, ResultResponse result, loginStatus lg)
        {
            this._consumerKey = consumerKey;
            this._consumerSecret = consumerSecret;
            this.prepareResponse = prepare;
            this.tokenResponse = token;
            this.resultResponse = result;
            this.loginCompleted = lg;
        }
        #endregion

        #region fields

        /// <summary>
        /// Set by Prepare or a constructor; its session and password feed Result, and its url is
        /// what GetAuthenticationUrl returns.
        /// </summary>
        PrepareResponse prepareResponse;
        /// <summary>
        /// Last answer from Result; its code and redirect_uri are consumed by the first token
        /// exchange in GetToken.
        /// </summary>
        ResultResponse resultResponse;
        /// <summary>
        /// Null until the first successful GetToken, then replaced as a whole on every refresh.
        /// </summary>
        internal TokenResponse tokenResponse;

        #endregion
        #region properties

        private string _consumerKey;
        public string ConsumerKey
        {
            get
            {
                return this._consumerKey;
            }
        }

        private string _consumerSecret;
        public string ConsumerSecret
        {
            get
            {
                return this._consumerSecret;
            }
        }

        /// <summary>
        /// Holds only final states (completed, unknown, error), so LoginStatus stops polling once
        /// one is reached; prepared and authorizing are never stored here.
        /// </summary>
        loginStatus loginCompleted = loginStatus.pending;

        #endregion

        public string GetAuthenticationUrl()
        {
            return this.prepareResponse.url;
        }
        public PrepareResponse GetPrepareResponse()
        {
            return prepareResponse;
        }
        public loginStatus Getlogincompleted()
        {
            return loginCompleted;
        }
        public ResultResponse GetResultResponse()
        {
            return resultResponse;
        }
        public PrepareResponse Prepare()
        {
            // Ignoring missing members lets extra JSON fields in the answer pass without a
            // deserialization error.
            JsonSerializerSettings jstconfigs = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore // instead of error
            };
            List<restsharpParameter> parameters = new List<restsharpParameter>
                {
                    new restsharpParameter{ Name="client_id", Value=this._consumerKey, Type = RestSharp.ParameterType.GetOrPost},
                    new restsharpParameter{ Name="scope", Value="siss_sa_sso", Type = RestSharp.ParameterType.GetOrPost},
                };
            // An unauthenticated GET, so token, key and secret are passed empty; only client_id
            // and one scope are sent.
            string response = Send("helper/session", RestSharp.Method.Get, parameters, authenticationType.none,string.Empty, string.Empty,string.Empty, "Prepare");
            // Overwrites any earlier session, so later Result calls use this new session and
            // password.
            this.prepareResponse = JsonConvert.DeserializeObject<PrepareResponse>(response, jstconfigs);
            return prepareResponse;
        }

        public void Authorize()
        {

        }
        /// <summary>
        /// Sends the session as a parameter and the password as an HTTP header; prepareResponse
        /// must be set, which LoginStatus checks before calling this.
        /// </summary>
        public ResultResponse Result()
        {
            JsonSerializerSettings jstconfigs = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore // instead of error
            };
            List<restsharpParameter> parameters = new List<restsharpParameter>
            {
                new restsharpParameter{ Name="session",Value=prepareResponse.session, Type = RestSharp.ParameterType.GetOrPost},
                new restsharpParameter{ Name="APIHELPER-REGIONENORNEZA-IT",Value=prepareResponse.password, Type = RestSharp.ParameterType.HttpHeader},
            };
            string response = Send("helper/result", RestSharp.Method.Get, parameters, authenticationType.none,string.Empty, string.Empty,string.Empty, "Result");
            this.resultResponse = JsonConvert.DeserializeObject<ResultResponse>(response, jstconfigs);
            return resultResponse;
        }
        public string GetToken()
        {
            JsonSerializerSettings jstconfigs = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore // instead of error
            };
            // A regional setting; any non-empty value forces a refresh on every call once a token
            // exists.
            string force_refresh = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_force_refresh_token", "");
            // The first call does the authorization-code exchange; later calls return the cached
            // token or refresh it.
            if (tokenResponse == null)
            {
                // LoginStatus may itself call Result over the network when no final state is
                // cached yet.
                if (this.LoginStatus() != loginStatus.completed)
                {
                    throw new Exception("SISS_LOGIN_ERROR");
                }
                List<restsharpParameter> parameters = new List<restsharpParameter>{
                    new restsharpParameter{ Name ="grant_type", Value="authorization_code", Type = RestSharp.ParameterType.GetOrPost},
                    new restsharpParameter{ Name ="code", Value=resultResponse.code, Type = RestSharp.ParameterType.GetOrPost},
                    new restsharpParameter{ Name ="redirect_uri", Value=resultResponse.redirect_uri, Type = RestSharp.ParameterType.GetOrPost},
                    new restsharpParameter{ Name ="scope", Value="siss_sa siss_sa_sso personale", Type = RestSharp.ParameterType.GetOrPost},
                };
                string response = Send("oauth2/token", RestSharp.Method.Post, parameters, authenticationType.basic,string.Empty, this.ConsumerKey, this.ConsumerSecret, "Token");
                tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(response, jstconfigs);
                // Marks the token as coming from the code exchange; RevokeToken uses this flag to
                // pick token_type_hint.
                tokenResponse.isRefreshed = false;
                return tokenResponse.access_token;
            }
            if (this.LoginStatus() != loginStatus.completed)
            {
                throw new Exception("SISS_LOGIN_ERROR");
            }
            // For example, a token expiring in 20 seconds fails the 30-second margin and is
            // refreshed, while one expiring in 5 minutes with no force setting is returned as is.
            if (tokenResponse.expireDate > DateTime.Now.AddSeconds(30) && string.IsNullOrEmpty(force_refresh))
            {
                return tokenResponse.access_token;
            }
            else
            {
                // The refresh grant uses the stored refresh_token, and the answer replaces the
                // whole tokenResponse.
                List<restsharpParameter> parameters = new List<restsharpParameter>{
                    new restsharpParameter{ Name ="grant_type", Value="refresh_token", Type = RestSharp.ParameterType.GetOrPost},
                    new restsharpParameter{ Name ="refresh_token", Value=tokenResponse.refresh_token, Type = RestSharp.ParameterType.GetOrPost},
                };
                string response = Send("oauth2/token", RestSharp.Method.Post, parameters, authenticationType.basic,string.Empty, ConsumerKey, ConsumerSecret, "Refresh_Token");
                tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(response, jstconfigs);
                tokenResponse.isRefreshed = true;
                return tokenResponse.access_token;
            }
        }
        /// <summary>
        /// Any exception, including one from a null tokenResponse, is caught here; tokenResponse is
        /// left as it was after the call.
        /// </summary>
        public void RevokeToken()
        {
            try
            {
                string resourceUrl = "oauth2/revoke";
                RestSharp.Method method = RestSharp.Method.Post;
                List<restsharpParameter> parameters = new List<restsharpParameter>{
                    new restsharpParameter{ Name="token_type_hint", Value=tokenResponse.isRefreshed ? "refresh_token" : "access_token", Type = RestSharp.ParameterType.GetOrPost},
                    new restsharpParameter{ Name="token", Value=this.tokenResponse.access_token, Type = RestSharp.ParameterType.GetOrPost}
                };
                Send(resourceUrl, method, parameters, authenticationType.basic, String.Empty, ConsumerKey, ConsumerSecret, "Revoke_Token");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sends an asynchronous DELETE with JWT authentication. GetToken may refresh the token or
        /// throw SISS_LOGIN_ERROR first, and any such exception is caught.
        /// </summary>
        public void LogoutOperatore()
        {
            try
            {
                Send("c/operatori.siss/sso/login-operatore",RestSharp.Method.Delete,new List<restsharpParameter> {
                    new restsharpParameter{ Name="asincrono", Value="true",Type=RestSharp.ParameterType.QueryString },
                },authenticationType.jwt,GetToken(), "",string.Empty, "LogoutOperatore");
            }
            catch (Exception)
            {
            }
        }

        #region restSharp
        /// <summary>
        /// Has the shape of a .NET certificate validation callback: it accepts only when there are
        /// no policy errors. Otherwise it logs the errors with the certificate subject and issuer
        /// and returns false.
        /// </summary>
        private static bool TrustingCallBack(
            object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors
            
            )
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                sslPolicyErrors.ToString() + "\r\n" + certificate.Subject + "\r\n" + certificate.Issuer, "SISS", "SSL_ERROR", ".xml", false
            );
            return false;
        }

        /// <param name="resourceUrl">siss {helper/session, helper/result, {sso},{c/operatori.siss}}</param>
        /// <param name="method">RestSharp.Method</param>
        /// <param name="parameters">parameters</param>
        /// <param name="authType">authentication type</param>
        /// <param name="token">token</param>
        public static string Send(string resourceUrl, RestSharp.Method method, List<restsharpParameter> parameters, authenticationType authType, string token, string consumerKey, string consumerSecret, string methodName)
        {
            // The base URL is read from the nation-level configuration on every call, so a changed
            // setting applies to the next request.
            string url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SISS_base_url");
            Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper logHelper = DAO.Millewin.DaoTools.GetLogHelper("SISS", null);
            return SissHelperBase.Send(resourceUrl, method, parameters, authType, token, consumerKey, consumerSecret, methodName, url, logHelper, null, false);
        }
        #endregion

        /// <summary>
        /// Returns a cached final state first and returns pending while no session exists.
        /// Otherwise it calls Result once and maps the status string to a value, with any unlisted
        /// string mapped to unknown.
        /// </summary>
        public loginStatus LoginStatus()
        {
            if(loginCompleted != loginStatus.pending)
            {
                return loginCompleted;
            }
            if(this.prepareResponse == null)
            {
                return loginStatus.pending;
            }
            loginStatus status = loginStatus.pending;
            switch (Result().status)
            {
                case "error": status = loginStatus.error; break;
                case "prepared": status = loginStatus.prepared; break;
                case "authorizing": status = loginStatus.authorizing; break;
                case "completed": status = loginStatus.completed; break;
                default: status = loginStatus.unknown; break;
            }
            // For example, "authorizing" is returned but not cached, so the next call polls again,
            // while "completed" is cached and later calls skip the network.
            if(status == loginStatus.completed || status == loginStatus.unknown || status == loginStatus.error)
            {
                loginCompleted = status;
            }
            return status;
        }

        public TokenResponse GetTokenResponse()
        {
            return tokenResponse;
        }
    }
}
