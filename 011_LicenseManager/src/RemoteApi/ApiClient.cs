/*
 * Sends a JSON POST to one endpoint built from host and path, with optional HTTP Basic
 * credentials, proxy and timeout, and reports the outcome as an ApiResult. The constructor fixes
 * these settings, and SendRequest builds a new request on each call and reads the reply through
 * GetResponse so that error statuses still give a body and code. Exceptions raised while sending
 * or reading are turned into a message and a status code.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace RemoteApi
{
    internal class ApiClient
    {
        /// <summary>
        /// 服务器域名或ip
        /// </summary>
        private string host;

        /// <summary>
        /// 请求路径
        /// </summary>
        private string path;

        /// <summary>
        /// Http Basic认证用户名
        /// </summary>
        private string userName;

        /// <summary>
        /// Http Basic认证密码
        /// </summary>
        private string password;

        /// <summary>
        /// 代理服务
        /// </summary>
        private WebProxy proxy;

        /// <summary>
        /// 网络超时设置
        /// </summary>
        private int timeout;

        /// <summary>
        /// 非成功的http code会抛出异常，这里从异常中取出响应以获取http code
        /// </summary>
        private HttpWebResponse GetResponse(HttpWebRequest request)
        {
            // HttpWebRequest throws WebException for non-success codes such as 404; when that
            // exception carries an HttpWebResponse it is returned so the caller still reads its
            // status and body, otherwise the exception goes on to SendRequest's handlers.
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response is HttpWebResponse)
                {
                    return ex.Response as HttpWebResponse;
                }
                throw;
            }
        }

        public ApiClient(string host, string path, string userName, string password, WebProxy proxy, int timeout = 0)
        {
            // The trailing slash lets SendRequest join host and path directly, e.g. host "srv" and
            // path "check" give "srv/check".
            if (!host.EndsWith("/"))
            {
                host += "/";
            }
            this.host = host;
            this.path = path;
            this.userName = userName;
            this.password = password;
            this.proxy = proxy;
            // A timeout of 0 or less leaves the request's default timeout in place (see
            // SendRequest).
            this.timeout = timeout;
        }

        public ApiResult SendRequest(object data)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(host + path);
            request.Proxy = proxy;
            request.Method = "POST";
            // Each call uses a fresh connection, and the body is sent without waiting for an
            // interim 100 Continue reply.
            request.KeepAlive = false;
            request.ServicePoint.Expect100Continue = false;
            if (timeout > 0)
            {
                request.Timeout = timeout;
            }
            string contentType = "application/json";
            request.ContentType = contentType;

            // The header is added only for a non-empty user name, e.g. "user" and "pw" encode the
            // UTF-8 bytes of "user:pw" in Base64.
            if (!string.IsNullOrEmpty(userName))
            {
                var credentials = userName + ":" + password;
                var encode = "Basic " + Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes(credentials));
                request.Headers.Add("Authorization", encode);
            }

            var result = new ApiResult();

            try
            {
                if (data != null)
                {
                    var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(data);
                    using (StreamWriter dataStream = new StreamWriter(request.GetRequestStream()))
                    {
                        // WriteLine adds a newline after the JSON text.
                        dataStream.WriteLine(jsonString);
                    }
                }
                else
                {
                    // A null payload sends an empty body.
                    request.ContentLength = 0;
                }

                using (var response = GetResponse(request))
                {
                    string text = new StreamReader(response.GetResponseStream()).ReadToEnd();
                    result.FiTCFn3Ej6(text);
                    result.p8nCoeN9ON(response.StatusCode);
                }
            }
            catch (WebException we)
            {
                // 请求错误
                result.svPCXTbsjU(we.Message);
                // A timeout is reported as 503 and any other web failure as 500, with the
                // exception message kept in both cases.
                if (we.Status == WebExceptionStatus.Timeout)
                {
                    result.p8nCoeN9ON(HttpStatusCode.ServiceUnavailable);
                }
                else
                {
                    result.p8nCoeN9ON(HttpStatusCode.InternalServerError);
                }
            }
            catch (Exception e)
            {
                // 其它错误
                result.svPCXTbsjU(e.Message);
                result.p8nCoeN9ON(HttpStatusCode.InternalServerError);
            }

            // Failures inside the try reach the caller through this result rather than as
            // exceptions.
            return result;
        }
    }
}
