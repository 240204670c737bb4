/*
 * Plain data holder for the result of HbRestClient.Execute: body text, HTTP status and
 * description, or an error message.
 */
using System.Net;

namespace MyHealthBook.Client
{
    public class HbRestResponse
    {
        private string content;
        private HttpStatusCode statusCode;
        /// <summary>
        /// Set only when the call failed without a usable response; StatusCode then holds 408 or
        /// 500.
        /// </summary>
        private string errorMessage;
        private string statusDescription;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public HttpStatusCode StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public string StatusDescription
        {
            get { return statusDescription; }
            set { statusDescription = value; }
        }
    }
}
