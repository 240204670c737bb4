/*
 * Turns any exception escaping a Web API action into a 400 response whose JSON body holds code,
 * message and level. A RemoteServiceException supplies its code, service and format to build the
 * string code, and the standard message for its code is extended with the exception's own message.
 * Any other exception is reported as ERRORS under "ERR" with level 0 and its raw message. The
 * response reaches the client by throwing HttpResponseException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http.Filters;
using Newtonsoft.Json;
using ExceptionFilterAttribute = System.Web.Http.Filters.ExceptionFilterAttribute;

namespace RemoteServicesCommons.Exceptions.Filters
{
    public class RemoteServiceExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            // CODICI ERRORE: https://i-salute.finanze.it/sites/fse/processo-tecnico/erroristandard.aspx
            string remoteServiceStringCode;
            string remoteServiceMessage;
            HttpResponseMessage httpResponseMessage;

            if (context.Exception is RemoteServiceException)
            {
                RemoteServiceException ex = context.Exception as RemoteServiceException;
                remoteServiceStringCode = RemoteServiceStringCodes.GetRemoteServiceStringCode(ex.Code, ex.RemoteService, ex.RemoteServiceCodeFormat);
                remoteServiceMessage = RemoteServiceMessages.GetRemoteServiceMessage(ex.Code);
                // E.g. TIMEOUT with message "no reply" gives "Timeout: no reply"; an empty message
                // leaves the standard text. For ERRORS the standard text is empty, so the result
                // starts with ": ".
                remoteServiceMessage += string.IsNullOrEmpty(ex.Message) ? "" : ": " + ex.Message;
                httpResponseMessage = BuildHttpResponseMessage(remoteServiceStringCode, remoteServiceMessage, (int)ex.Level);
            }
            else
            { 
                var ex = context.Exception;
                remoteServiceStringCode = RemoteServiceStringCodes.GetRemoteServiceStringCode(RemoteServiceCode.ERRORS, "ERR", "");
                remoteServiceMessage = ex.Message;
                httpResponseMessage = BuildHttpResponseMessage(remoteServiceStringCode, remoteServiceMessage, 0);
            }
            // Throwing HttpResponseException makes Web API send this response instead of its own
            // error response.
            throw new System.Web.Http.HttpResponseException(httpResponseMessage);
        }

        protected HttpResponseMessage BuildHttpResponseMessage(string code, string message, int level)
        {
            // The anonymous object's property names become the JSON keys code, message and level;
            // level is written as a number.
            string stringMessage = JsonConvert.SerializeObject(new { code, message, level });
            var response = new HttpResponseMessage(HttpStatusCode.BadRequest)
            {
                Content = new StringContent(stringMessage, Encoding.UTF8, @"application/json"),
                ReasonPhrase = "Bad Request error"
            };
            return response;
        }
    }

}
