/*
 * Signs documents through a remote signing proxy over HTTPS with a client certificate, and
 * requests one-time codes from the same host. SignPdfEvralia reads the signing settings from the
 * regional parameter dictionary, checks them all at once and passes them to SignDocument.
 * SignDocument posts the document as multipart form data and returns base64 for a PDF or the reply
 * text otherwise, and the caller decodes the base64 back to bytes. Both network methods replace
 * the process-wide certificate validation callback and protocol set before calling. On failure
 * they pull an error description out of the XML reply, log it and throw. IgnorePropertyConverter
 * lets SignDocument rebuild a RestResponse from a JSON string given in place of a live call.
 */
using CommonUtils.Utils;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace MilleFSE
{
    public static class SignHelperEvralia
    {
        /// <summary>
        /// Firma del PDF su Protocollo OTP per Provincia di Evralia
        /// Per Evralia la firma attualmente avviene con otp statico recuperato da URL
        /// </summary>
        /// <param name="pdfByteArray"></param>
        /// <param name="regionalParams"></param>
        /// <returns></returns>
        public static byte[] SignPdfEvralia(byte[] pdfByteArray, Dictionary<string, object> regionalParams)
        {
            // Each value is cast directly, so a stored object of the wrong type throws
            // InvalidCastException here, before any check below.
            var url = (string) regionalParams.GetParameter("sign_url");
            var otp = (string)regionalParams.GetParameter("sign_otp");
            var username = (string)regionalParams.GetParameter("sign_username");
            var password = (string)regionalParams.GetParameter("sign_password");
            var certificate = (X509Certificate2)regionalParams.GetParameter("sign_sslCertificate");
            var forcedResponse = (string)regionalParams.GetParameter("sign_forcedResponse");

            // check parametri obbligatori per firma
            string missingParamsError = null;
            // Each check appends a line instead of throwing, so the single exception names every
            // missing setting. Starting from null works because string concatenation treats null
            // as empty. Example: a missing otp and password give two lines, one for each.
            if (string.IsNullOrWhiteSpace(url))
            {
                missingParamsError = missingParamsError + " - endpoint di firma assente" + Environment.NewLine;
            }
            if (string.IsNullOrWhiteSpace(otp))
            {
                missingParamsError = missingParamsError + " - otp di firma assente" + Environment.NewLine;
            }
            if (string.IsNullOrWhiteSpace(username))
            {
                missingParamsError = missingParamsError + " - username di firma assente" + Environment.NewLine;
            }
            if (string.IsNullOrWhiteSpace(password))
            {
                missingParamsError = missingParamsError + " - password di firma assente" + Environment.NewLine;
            }
            if (certificate == null)
            {
                missingParamsError = missingParamsError + " - certificato ssl dei servizi di firma assente" + Environment.NewLine;
            }

            // forcedResponse is not checked here and may be absent.
            if (!string.IsNullOrWhiteSpace(missingParamsError))
            {
                throw new Exception("Parametri regionali per firma pdf assenti:" + Environment.NewLine + missingParamsError);
            }

            // For PDF input SignDocument returns the signed bytes as base64, which are decoded
            // back to a byte array here.
            return Convert.FromBase64String(SignDocument(
                documentType: CommonUtils.Utils.FSEINI.DocumentType.PDF,
                otp: otp,
                username: username,
                password: password,
                documentBytes: pdfByteArray,
                sslCertificate: certificate,
                forcedEndpoint: url,
                forcedResponse: forcedResponse,
                logHelper: MilleFSE.LogHelper
            ));
        }

        /// <summary>
        /// Chiede l'otp con gli stessi parametri della SignDocument, senza schiacciamenti a bonus
        /// </summary>
        /// <param name="username"></param>
        /// <param name="sslCertificate"></param>
        /// <param name="forcedEndpoint"></param>
        /// <param name="logHelper"></param>
        public static void RequestOtp(string username, X509Certificate2 sslCertificate, string forcedEndpoint, DelegateLogHelper logHelper = null)
        {
            // da parametri regionali abbiamo l'url del server dei protocolli OTP (si utilizza se è stato passato)
            string endpoint = string.IsNullOrWhiteSpace(forcedEndpoint) ?
                "https://sign-proxy.example" :                                                  // url default se endpoint assente
                forcedEndpoint;

            // This assignment replaces the callback for the whole process, so every later HTTPS
            // connection accepts a server certificate only when it has no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            // Also process-wide: TLS 1.0, 1.1 and 1.2 are enabled for all later connections.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // operazione 1: Request OTP
            // endpoint: {endpoint}/remote/request-otp/'{username}'/'{countrycode}'
            // countrycode: Country code ISO 3166-1 alfa 2 (* nel servizio) attualmente si può mettere "it"
            //              questa operazione può partire solo dai Comuni aderenti, il countrycode è quello dell'utante che ha la sessione logata
            var clientHandler = new WebRequestHandler { ClientCertificates = { sslCertificate } };
            var httpClient = new HttpClient(clientHandler);
            httpClient.BaseAddress = new Uri(endpoint+ "/remote/request-otp/" + username + "/it");

            // Wrapping the prepared HttpClient makes RestSharp use the handler that carries the
            // certificate.
            var client = new RestClient(httpClient);
            var request = new RestRequest
            {
                Method = RestSharp.Method.Get
            };

            // log di debug
            logHelper?.LogInfo(
                "REQUEST_OTP" + Environment.NewLine + Environment.NewLine +
                "endpoint:" + Environment.NewLine + httpClient.BaseAddress.ToString() + Environment.NewLine + Environment.NewLine +
                "certificato SSL:" + Environment.NewLine + sslCertificate.Subject + Environment.NewLine + sslCertificate.Thumbprint
            );
            // The URL is logged before sending, so it is recorded even if the call fails.
            logHelper?.LogRequest(
                "HTTP " + "GET" + " verso l'url: " + Environment.NewLine + Environment.NewLine + httpClient.BaseAddress.ToString(),
                "RequestOtp",
                ".txt"
            );

            // RestSharp's Execute reports transport and HTTP failures through the returned
            // response rather than by throwing, so the checks below must inspect it.
            var response = client.Execute(request);
            var responseString = response?.Content;

            // log di debug
            logHelper?.LogResponse(JsonConvert.SerializeObject(response), "RequestOtp_SERIALIZED", ".xml");
            logHelper?.LogResponse(responseString, "RequestOtp_CONTENT", ".xml");

            // request ok
            if (response?.StatusCode == HttpStatusCode.OK && !"ko".Equals(XDocument.Parse(responseString).Descendants()
                                                               .Where(d => d?.Name?.LocalName?.Equals("status") == true)
                                                              ?.FirstOrDefault()
                                                              ?.Value
                                                              ?.ToLower()))
            {
                // Success needs HTTP 200 and a first element with local name "status" whose value
                // is not "ko" in any letter case. A 200 reply with no status element counts as
                // success, and a 200 reply with "KO" falls through to the error path.
                return;
            }

            // bisogna parsare responsestring per andare a prendere gli indici specifici
            string errorDescription = string.Empty;
            // With no content the exception carries only the generic prefix.
            if (responseString != null)
            {
                // Elements are matched by local name, so namespace prefixes are ignored, and only
                // the first match of each name is used.
                var xDoc = XDocument.Parse(responseString);
                string faultErrorDescription = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("error-description") == true).FirstOrDefault()?.Value;
                string faultErrorCode = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("error-code") == true).FirstOrDefault()?.Value;

                var faultError_errorCode = !string.IsNullOrWhiteSpace(faultErrorCode) ? $"codice errore = {faultErrorCode}" : null;
                // Example: description "OTP scaduto" and code "7" give "OTP scaduto \n(codice
                // errore = 7)". A code alone gives "codice errore = 7", and neither gives an empty
                // string.
                var faultError = !string.IsNullOrWhiteSpace(faultErrorDescription) ? ($"{faultErrorDescription} " + (!string.IsNullOrWhiteSpace(faultError_errorCode) ? $"\n({faultError_errorCode})" : "")) : (!string.IsNullOrWhiteSpace(faultError_errorCode) ? faultError_errorCode : string.Empty);

                string proxysignErrorDescription = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("proxysign-error-description") == true).FirstOrDefault()?.Value;
                string proxysignErrorCode = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("proxysign-error-code") == true).FirstOrDefault()?.Value;

                var proxysignError_errorCode = !string.IsNullOrWhiteSpace(proxysignErrorCode) ? $"codice errore = {proxysignErrorCode}" : null;
                var proxysignError = !string.IsNullOrWhiteSpace(proxysignErrorDescription) ? ($"{proxysignErrorDescription} " + (!string.IsNullOrWhiteSpace(proxysignError_errorCode) ? $"\n({proxysignError_errorCode})" : "")) : (!string.IsNullOrWhiteSpace(proxysignError_errorCode) ? proxysignError_errorCode : string.Empty);

                // The fault fields take priority over the proxysign fields. When both are empty,
                // the raw reply text becomes the description.
                errorDescription = !string.IsNullOrWhiteSpace(faultError) ? faultError : proxysignError;
                if (string.IsNullOrWhiteSpace(errorDescription))
                {
                    errorDescription = responseString;
                }
            }

            // Example: a fault description "OTP scaduto" with no code yields "invio codice OTP
            // fallito:" followed by a new line and "OTP scaduto ".
            var exception = "invio codice OTP fallito" + (!string.IsNullOrWhiteSpace(errorDescription)
                                                    ? ":" + Environment.NewLine + errorDescription
                                                    : "");

            // The error is logged before it is thrown, so it is recorded even if a caller catches
            // the exception.
            logHelper?.LogError(exception);
            throw new Exception(exception);
        }

        /// <summary>
        /// Chiama il server di firma Evralia con i parametri passati e ritorna il byteArray del documento firmato oppure solleva eccezione
        /// </summary>
        /// <param name="documentType"></param>
        /// <param name="otp"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="documentBytes"></param>
        /// <param name="sslCertificate"></param>
        /// <param name="forcedEndpoint"></param>
        /// <param name="forcedResponse"></param>
        /// <param name="logHelper"></param>
        /// <returns></returns>
        public static string SignDocument(CommonUtils.Utils.FSEINI.DocumentType documentType, string otp, string username, string password, byte[] documentBytes, X509Certificate2 sslCertificate, string forcedEndpoint = null, string forcedResponse = null, DelegateLogHelper logHelper = null)
        {
            // da parametri regionali abbiamo l'url del server delle firme (se assente si usa quello di default)
            // credenziali di accesso
            //      username: in file di configurazione
            //      password: in file di configurazione
            //      otp: nel SignDocument deve venire passata da parametri regionali (fissa)
            //      certificato di autenticazione ssl: cablato

            string endpoint = string.IsNullOrWhiteSpace(forcedEndpoint) ? 
                "https://sign-proxy.example" :                                                  // url default se endpoint assente
                forcedEndpoint;
            // A PDF goes to the PAdES path and any other document type to the XAdES enveloped
            // path, and both paths end with the username.
            string service = documentType.Equals(CommonUtils.Utils.FSEINI.DocumentType.PDF) ? 
                "/remote/sign/pades/" + username :                                              // pdf         
                "/remote/sign/xades-enveloped/" + username;                                     // xml

            // This replaces the same process-wide settings that RequestOtp sets, with the same
            // values.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // operazione 1: Sign PDF
            // endpoint: {endpoint}/remote/sign/pades/'{username}'                   // SIGN PDF
            // OPPPURE
            // endpoint: {endpoint}/remote/sign/xades-enveloped/'{username}'         // SIGN XML
            var clientHandler = new WebRequestHandler { ClientCertificates = { sslCertificate } };
            var httpClient = new HttpClient(clientHandler);
            // Unlike RequestOtp, BaseAddress here is only the host root, and the service path
            // travels in the request's Resource.
            httpClient.BaseAddress = new Uri(endpoint);

            var client = new RestClient(httpClient);
            var request = new RestRequest
            {
                Resource = service,
                Method = RestSharp.Method.Post,
                AlwaysMultipartFormData = true
            };

            // costruisco la Multipart per il POST
            request.AddParameter("otp", otp, ParameterType.GetOrPost);
            // The password is sent as the form field "pin", next to the otp field.
            request.AddParameter("pin", password, ParameterType.GetOrPost);
            request.AddHeader("Content-Type", "multipart/form-data");
            // The document goes as a file part named "contentToSign-1" with the fixed file name
            // "filename".
            request.AddFile("contentToSign-1", documentBytes, "filename", "application/octet-stream");


            logHelper?.LogInfo(
                "SIGN_DOCUMENT" + Environment.NewLine + Environment.NewLine +
                "endpoint:" + Environment.NewLine + $"{httpClient.BaseAddress}" + Environment.NewLine + Environment.NewLine +
                "certificato SSL:" + Environment.NewLine + sslCertificate.Subject + Environment.NewLine + sslCertificate.Thumbprint
            );
            // Only Resource and Method are serialized, so the otp, the pin and the document bytes
            // stay out of this log entry.
            logHelper?.LogRequest(JsonConvert.SerializeObject(new { request.Resource, request.Method }), "SignDocument_SERIALIZED", ".json");

            RestSharp.RestResponse response;
            // A non-blank forcedResponse replaces the network call. The JSON is rebuilt into a
            // RestResponse and passes through the same status and error checks as a live reply,
            // while the request is still built and logged.
            if (!string.IsNullOrWhiteSpace(forcedResponse))
            {
                try
                {
                    // These top-level properties are removed from the JSON before population, so
                    // they keep their default values on the rebuilt response.
                    List<string> propertyToIgnore = new List<string> { "Cookies", "Version", "ErrorException" };
                    response = JsonConvert.DeserializeObject<RestSharp.RestResponse>(
                        forcedResponse, 
                        new IgnorePropertyConverter<RestSharp.RestResponse>(propertyToIgnore)
                    );
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                // Live call. Failures come back inside the response rather than as exceptions.
                response = client.Execute(request);                                                         // response String XML
            }

            var responseString = response?.Content;

            // log di debug
            logHelper?.LogResponse(JsonConvert.SerializeObject(new { StatusCode = response?.StatusCode, StatusDescription = response?.StatusDescription, ResponseStatus = response?.ResponseStatus, ErrorMessage = response?.ErrorMessage, ContentType = response?.ContentType, Headers = response?.Headers }), "SignDocument_SERIALIZED", ".xml");
            // After logging, a 200 reply returns base64 of RawBytes for a PDF that has raw bytes,
            // and the content text otherwise. Any other status goes on to the error extraction
            // below.
            logHelper?.LogResponse(responseString, "SignDocument_CONTENT", ".xml");

            // NON METTERE I BASE64String NELLE DI SOPRA!!!!
            // sono dei confrondi su base64 di risposte xades (xml) e pdf del servizio di firma

            // validazione servizio base
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                // documento firmato in PDF
                if (documentType.Equals(CommonUtils.Utils.FSEINI.DocumentType.PDF) && response?.RawBytes != null)
                {
                    // importante ritornare in base64 perchè poi in SignPdfEvralia si fa la Convert.FromBase64String
                    return Convert.ToBase64String(response?.RawBytes);
                }
                // documento firmato in XML
                return responseString;
            }

            // in caso di errore del servizio, recupero l'errore

            // se responsestring è una stringa xml verificherà di che tipo di errore si tratta
            string errorDescription = string.Empty;
            // Reached only when the status is not 200. Null content leaves just the generic "firma
            // remota del documento fallita" message.
            if (responseString != null)
            {
                // lettura errore
                var xDoc = XDocument.Parse(responseString);
                // This uses the same extraction as RequestOtp: the first element with the matching
                // local name, whatever its namespace.
                string faultErrorDescription = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("error-description") == true).FirstOrDefault()?.Value;
                string faultErrorCode = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("error-code") == true).FirstOrDefault()?.Value;

                var faultError_errorCode = !string.IsNullOrWhiteSpace(faultErrorCode) ? $"codice errore = {faultErrorCode}" : null;
                // Example: description "PIN errato" and code "3" give "PIN errato \n(codice errore
                // = 3)". A code alone gives "codice errore = 3".
                var faultError = !string.IsNullOrWhiteSpace(faultErrorDescription) ? ($"{faultErrorDescription} " + (!string.IsNullOrWhiteSpace(faultError_errorCode) ? $"\n({faultError_errorCode})" : "")) : (!string.IsNullOrWhiteSpace(faultError_errorCode) ? faultError_errorCode : string.Empty);

                string proxysignErrorDescription = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("proxysign-error-description") == true).FirstOrDefault()?.Value;
                string proxysignErrorCode = xDoc.Descendants().Where(d => d?.Name?.LocalName?.Equals("proxysign-error-code") == true).FirstOrDefault()?.Value;

                var proxysignError_errorCode = !string.IsNullOrWhiteSpace(proxysignErrorCode) ? $"codice errore = {proxysignErrorCode}" : null;
                var proxysignError = !string.IsNullOrWhiteSpace(proxysignErrorDescription) ? ($"{proxysignErrorDescription} " + (!string.IsNullOrWhiteSpace(proxysignError_errorCode) ? $"\n({proxysignError_errorCode})" : "")) : (!string.IsNullOrWhiteSpace(proxysignError_errorCode) ? proxysignError_errorCode : string.Empty);

                // A fault error wins over a proxysign error. If neither has text, the whole reply
                // is used as the description.
                errorDescription = !string.IsNullOrWhiteSpace(faultError) ? faultError : proxysignError;
                if (string.IsNullOrWhiteSpace(errorDescription))
                {
                    errorDescription = responseString;
                }
            }
            
            // registrazione e sollevo eccezione
            var exception = "firma remota del documento fallita" + (!string.IsNullOrWhiteSpace(errorDescription)
                                                    ? ":" + Environment.NewLine + errorDescription
                                                    : "");
            // The message is logged and then thrown with the same text, so the log and the caller
            // see identical wording.
            logHelper?.LogError(exception);
            // eccezione per MilleProvisioning    
            throw new Exception(exception);
        }
    }

    /// <summary>
    /// Read-only Json.NET converter for T and any type assignable to it. It drops the named
    /// top-level properties from the incoming object and fills a fresh T from what remains. The
    /// new() constraint lets it create that T without arguments.
    /// </summary>
    internal class IgnorePropertyConverter<T> : JsonConverter where T : new()
    {
        /// <summary>
        /// Names are matched exactly, because JObject.Remove is case-sensitive. The set also
        /// collapses duplicate names.
        /// </summary>
        private readonly HashSet<string> _ignoreProps;

        public IgnorePropertyConverter(IEnumerable<string> propNamesToIgnore)
        {
            _ignoreProps = new HashSet<string>(propNamesToIgnore);
        }

        public override bool CanConvert(Type objectType)
        {
            // Applies to T itself and to any type whose instances can be assigned to T.
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The whole JSON object is loaded into memory so that properties can be removed before
            // anything is bound.
            JObject jObject = JObject.Load(reader);
            T target = Activator.CreateInstance<T>();
            foreach (string propName in _ignoreProps)
            {
                jObject.Remove(propName);
            }
            // Populate fills the new instance from the pruned object with the current serializer
            // settings, so the removed properties are never set.
            serializer.Populate(jObject.CreateReader(), target);
            return target;
        }

        /// <summary>
        /// With CanWrite false, Json.NET serializes these types its usual way and never calls
        /// WriteJson.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
