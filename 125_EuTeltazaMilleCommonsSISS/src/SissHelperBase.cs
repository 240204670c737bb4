/*
 * Sends requests to a remote HTTPS API, either a SOAP envelope posted as XML through HttpClient or
 * REST calls built with RestSharp. ConsumeBase takes the SOAP action from the envelope body and
 * passes the envelope to SendWithHttpClient, which retries a few transient statuses.
 * ConsultaDocumentiFascicolo turns a document type filter into an id list with BuildTypesList and
 * calls Send. Both senders use a default base URL unless one is forced, apply basic or bearer
 * authentication, register TrustingCallBack on the process-wide ServicePointManager, and throw a
 * WebException on failure, logging through an optional delegate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Security;
using System.Linq;
using Eu.Teltaza.MilleCommons.Utility;
using System.IO;
using RestSharp.Authenticators;
using System.Xml.Linq;
using System.Net.Security;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using RestSharp;
using System.Net.Http;
using System.Threading;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Eu.Teltaza.MilleCommons.SISS
{
    /// <summary>
    /// Selects the Authorization scheme: none adds no credentials, basic uses consumerKey and
    /// consumerSecret, and jwt sends the token as a bearer credential.
    /// </summary>
    public enum authenticationType
    {
        none = 0,
        basic = 1,
        jwt = 2
    }

    /// <summary>
    /// One request parameter for Send; Type decides where RestSharp puts it, for example UrlSegment
    /// fills a {name} placeholder in the resource path and QueryString appends name=value.
    /// </summary>
    public struct restsharpParameter
    {
        public string Name;
        public string Value;
        public ParameterType Type;
    }

    public class SissHelperBase
    {

        /// <summary>
        /// Posts a whole SOAP envelope to the fixed mdw resource with bearer authentication and
        /// returns the response body as text. The envelope must be well-formed XML, because
        /// XDocument.Load throws otherwise before any request is made.
        /// </summary>
        public static string ConsumeBase(string soapMessage, string token, string forcedBaseUrl, DelegateLogHelper delegateLogHelper = null)
        {
            string sResult = "";
            XDocument xDoc = XDocument.Load(new StringReader(soapMessage));
            // Example: a Body whose first child is ns:GetItem gives GetItem; a missing or empty
            // Body gives an empty string.
            string sSoapAction = GetSoapAction(xDoc);

            // SendWithHttpClient uses the pair keyed application/xml as the request body and sends
            // every other pair as a header, so SOAPAction travels as an HTTP header.
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("application/xml", soapMessage),
                new KeyValuePair<string, string>("SOAPAction", sSoapAction)
                    };

            // forcedBaseUrl may be null or empty, in which case the default base URL is used.
            sResult = SendWithHttpClient("c/operatori.siss/siss/mdw", HttpMethod.Post, parameters, authenticationType.jwt,
                    token, string.Empty, string.Empty, sSoapAction, forcedBaseUrl, delegateLogHelper);

            return sResult;
        }

        /// <summary>
        /// Queries the document index for sCodiceFiscale between two dates with a GET and returns
        /// the raw response text. The dates are passed through unchecked, and sTipi accepts ALL,
        /// REF or a comma separated id list.
        /// </summary>
        public static string ConsultaDocumentiFascicolo(string sCodiceFiscale, string sDatainizio, string sDataFine, string token, string sTipi = "ALL", string sIncarico = "TRUE", string sMotivazione = "TREA")
        {
            string sResult = string.Empty;
            string sMethod = "ConsultaDocumentiFascicolo";

            // {codicefiscale} is a placeholder that RestSharp replaces with the UrlSegment
            // parameter of the same name.
            string sResource = "c/operatori.siss/fsenc/v1.0/documenti/{codicefiscale}/indice";


            // An unknown filter or one with no valid ids yields an empty string, which is still
            // sent as the tipi query value.
            string sListaTipi = BuildTypesList(sTipi);

            List<restsharpParameter> parameters = new List<restsharpParameter>();
            parameters.Add(new restsharpParameter
            { Name = "codicefiscale", Type = ParameterType.UrlSegment, Value = sCodiceFiscale });
            parameters.Add(new restsharpParameter
            { Name = "datainizio", Type = ParameterType.QueryString, Value = sDatainizio });
            parameters.Add(new restsharpParameter
            { Name = "datafine", Type = ParameterType.QueryString, Value = sDataFine });
            parameters.Add(new restsharpParameter
            { Name = "motivazione", Type = ParameterType.QueryString, Value = sMotivazione });
            parameters.Add(new restsharpParameter
            { Name = "incarico", Type = ParameterType.QueryString, Value = sIncarico});
            parameters.Add(new restsharpParameter
            { Name = "tipi", Type = ParameterType.QueryString, Value = sListaTipi });


            // No base URL and no log delegate are passed, so the default base URL is used and
            // nothing is logged; any status other than 200 comes back as a WebException from Send.
            sResult = Send(sResource, Method.Get, parameters, authenticationType.jwt,
                    token, string.Empty, string.Empty, sMethod, string.Empty);


            return sResult;
        }

        /// <summary>
        /// Returns the local name, without prefix, of the first element inside a SOAP 1.1 Body.
        /// When there is no Body or it has no child element, First throws and the catch turns that
        /// into an empty string.
        /// </summary>
        static private string GetSoapAction(XDocument xDoc)
        {
            try
            {
                string soapAction =
                    xDoc.Descendants((XNamespace)"http://schemas.xmlsoap.org/soap/envelope/" + "Body")
                        .Elements()
                        .First().Name.LocalName;
                return soapAction;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a new list on every call, so no caller can alter what the next one gets. Entries
        /// with RefType true are ids 1, 2, 3, 4, 5, 20 and 24. The ids and descriptions repeat
        /// those in TypesDict, and the two must be edited together.
        /// </summary>
        private static List<SISSDocumentType> GetSISSDocumentTypes()
        {
            List<SISSDocumentType> oSISSDocumentTypes = new List<SISSDocumentType>();

            oSISSDocumentTypes.Clear();

            oSISSDocumentTypes.Add(new SISSDocumentType(1, "REFERTO SPECIALISTICO", "4463", "REFERTO", true));
            oSISSDocumentTypes.Add(new SISSDocumentType(2, "REFERTO SPECIALISTICO LABORATORIO", "7136", "Referto LAB PDF", true));
            oSISSDocumentTypes.Add(new SISSDocumentType(3, "REFERTO SPECIALISTICO RADIOLOGIA", "4452", "Referto di radiologia", true));
            oSISSDocumentTypes.Add(new SISSDocumentType(4, "VERBALE PRONTO SOCCORSO", "3771", "VERBALE PRONTO SOCCORSO", true));
            oSISSDocumentTypes.Add(new SISSDocumentType(5, "LETTERA DIMISSIONE", "4022", "Lettera Dimissione", true));
                oSISSDocumentTypes.Add(new SISSDocumentType(8, "EVALUATION NOTE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(9, "PATIENT SUMMARY", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(10, "SCHEDA PATOLOGIA", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(11, "VERBALE CONTATTO TELEFONICO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(12, "ESITO TELECONSULTO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(13, "REFERTO DI RETE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(14, "VERBALE DI RACCOLTA DATI SPECIALISTICI DI PATOLOGIA", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(15, "LETTERA DI INVIO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(16, "CERTIFICAZIONE DI MALATTIA", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(17, "PIANO TERAPEUTICO INDIVIDUALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(18, "PIANO RIABILITATIVO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(19, "SCHEDA DI DIAGNOSI", "4463", "REFERTO", false));
            oSISSDocumentTypes.Add(new SISSDocumentType(20, "REFERTO DI PROTESICA", "4463", "REFERTO", true));
            oSISSDocumentTypes.Add(new SISSDocumentType(21, "PIANO DI CONTROLLO DEL DISPOSITIVO", "4463", "REFERTO", false));
            oSISSDocumentTypes.Add(new SISSDocumentType(24, "REFERTO ANATOMIA PATOLOGICA", "4453", "Referto di anatomia patologica", true));
                oSISSDocumentTypes.Add(new SISSDocumentType(26, "DOCUMENTO PROGRAMMAZIONE CLINICO ASSISTENZIALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(27, "SINTESI CLINICA TERAPIA INTENSIVA", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(28, "DOCUMENTI CITTADINO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(29, "SINTESI DI ACCESSO IN GUARDIA MEDICA", "2701", "V.GUARDIA MEDICA", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(30, "CARTELLA CLINICA", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(31, "PIANO ASSISTENZIALE INDIVIDUALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(32, "VALUTAZIONE DI PERCORSO CLINICO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(38, "DOCUMENTO DI ESENZIONE PER REDDITO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(39, "DOCUMENTO DI CONSENSO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(40, "SCHEDA DI ASSISTENZA", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(41, "AGENDA DEL PERCORSO NASCITA", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(43, "SCHEDA DI VACCINAZIONE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(44, "CERTIFICATO VACCINALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(45, "PIANO TERAPEUTICO ELETTRONICO", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(46, "CERTIFICATO DI GUARIGIONE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(47, "CERTIFICATO DIGITALE COVID19", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(48, "PRIMO BILANCIO DI SALUTE OSTETRICO PRENATALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(49, "BILANCIO DI SALUTE OSTETRICO PRENATALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(50, "PRIMO BILANCIO DI SALUTE OSTETRICO POSTNATALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(51, "BILANCIO DI SALUTE OSTETRICO POSTNATALE", "4463", "REFERTO", false));
                oSISSDocumentTypes.Add(new SISSDocumentType(52, "NOTA OSTETRICA", "4463", "REFERTO", false));

            return oSISSDocumentTypes;
        }

        /// <summary>
        /// Turns a filter into a comma separated id list without spaces. ALL gives every id in list
        /// order; REF gives only RefType entries, that is 1,2,3,4,5,20,24. The match is
        /// case-sensitive, so all falls into the explicit branch and gives an empty string.
        /// </summary>
        public static string BuildTypesList(string sTypes)
        {
            List<SISSDocumentType> oSISSDocumentTypes = GetSISSDocumentTypes();
            List<int> oTypesId = null;
            StringBuilder builder = new StringBuilder();
            if (sTypes == "ALL")
            {
                oTypesId = oSISSDocumentTypes.Select(oType => oType.SISSId).ToList<int>();
            }
            else if (sTypes == "REF")
            {
                List<SISSDocumentType> Referti = oSISSDocumentTypes.Where(oType => oType.RefType == true).ToList<SISSDocumentType>();
                oTypesId = Referti.Select(oType => oType.SISSId).ToList<int>();
            }
            else
            {
                oTypesId = new List<int>();
                // Each piece is parsed on its own; pieces that are not integers or not TypesDict
                // keys are dropped silently, while order and duplicates are kept. Example: 3,
                // 7,abc,3 gives 3,3, since 7 is not a key and abc does not parse. A null filter
                // throws here.
                List<string> oStrTypes = sTypes.Split(',').ToList<string>();
                foreach (string sId in oStrTypes)
                {
                    int nId = 0;
                    if (Int32.TryParse(sId, out nId))
                    {
                        // Explicit ids are checked against TypesDict, not the document type list,
                        // so an id present in only one of them is handled differently here than by
                        // ALL and REF.
                        if (TypesDict.Keys.Contains(nId))
                        {
                            oTypesId.Add(nId);
                        }
                    }
                }
            }
            if (oTypesId != null)
            {
                foreach (int nTypeId in oTypesId)
                {
                    // The separator goes before every id except the first, so the result never
                    // starts or ends with a comma.
                    if (builder.Length > 0)
                    {
                        builder.Append(",");
                    }
                    builder.Append(string.Format("{0}", nTypeId));
                }
            }

            string sResult = builder.ToString();


            return sResult;
        }

        /// <summary>
        /// Id to description map used only to validate explicit ids in BuildTypesList; it holds the
        /// same ids as GetSISSDocumentTypes.
        /// </summary>
        static private Dictionary<int, string> TypesDict = new Dictionary<int, string>
        {
            { 1, "REFERTO SPECIALISTICO" },
            { 2, "REFERTO SPECIALISTICO LABORATORIO" },
            { 3, "REFERTO SPECIALISTICO RADIOLOGIA" },
            { 4, "VERBALE PRONTO SOCCORSO" },
            { 5, "LETTERA DIMISSIONE" },
            { 8, "EVALUATION NOTE" },
            { 9, "PATIENT SUMMARY" },
            { 10, "SCHEDA PATOLOGIA" },
            { 11, "VERBALE CONTATTO TELEFONICO" },
            { 12, "ESITO TELECONSULTO" },
            { 13, "REFERTO DI RETE" },
            { 14, "VERBALE DI RACCOLTA DATI SPECIALISTICI DI PATOLOGIA" },
            { 15, "LETTERA DI INVIO" },
            { 16, "CERTIFICAZIONE DI MALATTIA" },
            { 17, "PIANO TERAPEUTICO INDIVIDUALE" },
            { 18, "PIANO RIABILITATIVO" },
            { 19, "SCHEDA DI DIAGNOSI" },
            { 20, "REFERTO DI PROTESICA" },
            { 21, "PIANO DI CONTROLLO DEL DISPOSITIVO" },
            { 24, "REFERTO ANATOMIA PATOLOGICA" },
            { 26, "DOCUMENTO PROGRAMMAZIONE CLINICO ASSISTENZIALE" },
            { 27, "SINTESI CLINICA TERAPIA INTENSIVA" },
            { 28, "DOCUMENTI CITTADINO" },
            { 29, "SINTESI DI ACCESSO IN GUARDIA MEDICA" },
            { 30, "CARTELLA CLINICA" },
            { 31, "PIANO ASSISTENZIALE INDIVIDUALE" },
            { 32, "VALUTAZIONE DI PERCORSO CLINICO" },
            { 38, "DOCUMENTO DI ESENZIONE PER REDDITO" },
            { 39, "DOCUMENTO DI CONSENSO" },
            { 40, "SCHEDA DI ASSISTENZA" },
            { 41, "AGENDA DEL PERCORSO NASCITA" },
            { 43, "SCHEDA DI VACCINAZIONE" },
            { 44, "CERTIFICATO VACCINALE" },
            { 45, "PIANO TERAPEUTICO ELETTRONICO" },
            { 46, "CERTIFICATO DI GUARIGIONE" },
            { 47, "CERTIFICATO DIGITALE COVID19" },
            { 48, "PRIMO BILANCIO DI SALUTE OSTETRICO PRENATALE" },
            { 49, "BILANCIO DI SALUTE OSTETRICO PRENATALE" },
            { 50, "PRIMO BILANCIO DI SALUTE OSTETRICO POSTNATALE" },
            { 51, "BILANCIO DI SALUTE OSTETRICO POSTNATALE" },
            { 52, "NOTA OSTETRICA"}
        };


        /// <summary>
        /// Executes one RestSharp request and returns the response body, or the raw bytes as Base64
        /// when returnRawResponse is set and bytes exist. Only status 200 counts as success;
        /// anything else, other 2xx codes included, throws a WebException after the response is
        /// logged. Nothing is retried here: the transient status list only changes the error text.
        /// </summary>
        public static string Send(
            string resourceUrl, Method method, List<restsharpParameter> parameters,
                authenticationType authType, string token, string consumerKey, string consumerSecret,
                string methodName, string forcedBaseUrl, DelegateLogHelper delegateLogHelper = null, byte[] file = null, bool returnRawResponse = false)
        {
            // These ServicePointManager settings are static, so they apply to every connection the
            // process opens through it, not only to this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Removing before adding keeps a single registration of TrustingCallBack however many
            // calls run, since delegates to the same static method compare equal.
            ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(TrustingCallBack);
            ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(TrustingCallBack);
            // A status in this list, or status 0, leads to an error text built from ErrorMessage
            // instead of the response body.
            List<HttpStatusCode> oRetryResults = new List<HttpStatusCode>() { HttpStatusCode.BadGateway, HttpStatusCode.InternalServerError, HttpStatusCode.RequestTimeout, HttpStatusCode.GatewayTimeout };
            string baseUrl = forcedBaseUrl;
            if (string.IsNullOrEmpty(baseUrl))
                baseUrl = "https://api.servizirl.it/";

            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(baseUrl);
            // ConnectionClose asks the server to close the connection after each response.
            client.DefaultRequestHeaders.ConnectionClose = true;
            RestClient restClient = null;
            // The request starts as GET, and its Method is replaced with the caller's method
            // before it runs.
            RestRequest request = new RestRequest(resourceUrl, Method.Get);
            RestResponse response = null;
            try
            {

                IAuthenticator authenticator = null;

                switch (authType)
                {
                    case authenticationType.none:
                        break;
                    case authenticationType.basic:
                        authenticator = new HttpBasicAuthenticator(consumerKey, consumerSecret);

                        break;
                    case authenticationType.jwt:
                        authenticator = new JwtAuthenticator(token);
                        break;
                }

                restClient = new RestClient(client, options: new RestClientOptions()
                { Authenticator = authenticator, UserAgent = "Millewin" });

                request.Method = method;
                // With a file, the bytes go as a part named file; RequestBody parameters are added
                // by name and value only, without that type, and HttpHeader ones go through
                // AddHeader.
                if (file != null && file.Length > 0)
                {
                    request.AddFile("file", file, "file", "application/octet-stream");
                    foreach (restsharpParameter parameter in parameters)
                    {
                        if (parameter.Type == ParameterType.RequestBody)
                        {
                            request.AddParameter(parameter.Name, parameter.Value);
                        }
                        else if (parameter.Type == ParameterType.HttpHeader)
                        {
                            request.AddHeader(parameter.Name, parameter.Value);
                        }
                        else
                        {
                            request.AddParameter(parameter.Name, parameter.Value, parameter.Type);
                        }
                    }
                }
                else
                {
                    // Without a file, every parameter keeps its declared type.
                    foreach (restsharpParameter parameter in parameters)
                    {
                        request.AddParameter(parameter.Name, parameter.Value, parameter.Type);
                    }
                }

                // Accept lists JSON and XML types, so the server may answer in either.
                request.AddHeader("Accept", "application/json, application/xml, text/json, text/x-json, text/javascript, text/xml");

                var sCompleteUrl = restClient.BuildUri(request).ToString();

                response = restClient.Execute(request);

                // The raw body is logged before the status check so failed responses are recorded
                // too; LogFull then records the request, with Authorization masked, and the full
                // response.
                delegateLogHelper?.LogResponse(response.Content, "SISS", ".xml");

                LogFull(request, response, "PDCLOUD_" + methodName, restClient, delegateLogHelper);

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    // Status 0 means RestSharp got no HTTP response at all, so ErrorMessage
                    // carries the cause; the transient statuses use the same text, while other
                    // errors carry the response body.
                    if (response.StatusCode == 0 ||
                        oRetryResults.Contains(response.StatusCode))
                    {
                        throw new WebException("SERVER_ERROR: " + response.ErrorMessage + "\r\nSi consiglia di riprovare.");
                    }
                    else
                        throw new WebException("SERVER_ERROR: " + response?.Content);
                }
                string sResult = response?.Content;

                // Base64 keeps binary content intact, where Content would hold it decoded as text.
                if (returnRawResponse && response.RawBytes != null)
                {
                    sResult = Convert.ToBase64String(response.RawBytes);
                }

                return sResult;
            }
            catch (Exception excp)
            {
                // Both branches log the exception through the delegate when one is given and
                // rethrow it, so the caller still sees the failure.
                if (excp is WebException excpWeb)
                {
                    delegateLogHelper?.LogError(excpWeb.Message, excpWeb, "");
                    throw excpWeb;
                }
                else
                {
                    delegateLogHelper?.LogError(excp.Message, excp, "");
                    throw excp;
                }
            }
            finally
            {
            }

        }


        /// <summary>
        /// Sends one HttpClient request with an optional XML body, retrying transient statuses, and
        /// returns the body text; if the final status is not 2xx it throws a WebException holding
        /// the reason phrase and body.
        /// </summary>
        public static string SendWithHttpClient(
            string resourceUrl, HttpMethod method, List<KeyValuePair<string, string>> parameters,
                authenticationType authType, string token, string consumerKey, string consumerSecret,
                string methodName, string forcedBaseUrl, DelegateLogHelper delegateLogHelper = null, byte[] file = null)
        {
            // Same process-wide settings as in Send, with TLS 1.3 added to the allowed protocols.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(TrustingCallBack);
            ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(TrustingCallBack);
            List<HttpStatusCode> oRetryResults = new List<HttpStatusCode>() { HttpStatusCode.BadGateway, HttpStatusCode.InternalServerError, HttpStatusCode.RequestTimeout, HttpStatusCode.GatewayTimeout };
            string baseUrl = forcedBaseUrl;
            if (string.IsNullOrEmpty(baseUrl))
                baseUrl = "https://api.servizirl.it/";

            // Up to three sends with a fixed one second pause. Example: three 502 answers mean
            // three sends with a sleep after each, the last included, then a throw; a 404 ends the
            // loop at once and throws without retrying.
            int maxRetries = 3;
            int delay = 1000;

            // The using declaration disposes the client when the method returns or throws.
            using var client = new HttpClient();
            client.BaseAddress = new Uri(baseUrl);
            client.DefaultRequestHeaders.ConnectionClose = true;
            client.DefaultRequestHeaders.Accept.Add(
                        new MediaTypeWithQualityHeaderValue("application/json"));

            // basic joins consumerKey and consumerSecret with a colon and Base64-encodes the UTF-8
            // bytes; jwt puts the token after Bearer; none leaves Authorization unset.
            if (authType == authenticationType.basic)
            {
                var basicToken = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"{consumerKey}:{consumerSecret}"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", basicToken);
            }
            else if (authType == authenticationType.jwt)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            }

            // With no pair keyed application/xml, FirstOrDefault yields a default pair whose Value
            // is null, so no content is attached.
            var sBody = parameters.FirstOrDefault(p => p.Key == "application/xml").Value;

            HttpResponseMessage response = null;
            int attempts = 0;
            while (attempts < maxRetries)
            {
                // A new HttpRequestMessage is built for each attempt because HttpClient refuses to
                // send the same message twice.
                var request = new HttpRequestMessage(method, resourceUrl);
                if (!string.IsNullOrEmpty(sBody))
                {
                    request.Content = new StringContent(sBody, Encoding.UTF8, "application/xml");
                }

                // Aggiungi i parametri alla richiesta
                foreach (var parameter in parameters)
                {
                    // Every pair except the body becomes a request header, added again to each new
                    // message.
                    if (parameter.Key != "application/xml")
                    {
                        request.Headers.Add(parameter.Key, parameter.Value);
                    }

                }

                // Blocking on SendAsync keeps the method synchronous; transport exceptions are not
                // caught here and reach the caller without a retry.
                response = client.SendAsync(request).GetAwaiter().GetResult();
                // Success or any status outside the four transient ones ends the loop; only those
                // four lead to another attempt.
                if (response.IsSuccessStatusCode || !oRetryResults.Contains(response.StatusCode))
                {
                    break;
                }
                Thread.Sleep(delay);
                attempts++;
            }
            // response holds the last attempt, so after the retries run out the thrown error shows
            // the final answer.
            var sResult = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // Logged before the success check so error bodies are kept too.
            delegateLogHelper?.LogResponse(sResult, "SISS", ".xml");
            if (!response.IsSuccessStatusCode)
            {
                throw new WebException("SERVER_ERROR: " + response.ReasonPhrase + "\n" + sResult);
            }
            else
            {
                return sResult;
            }
        }

        /// <summary>
        /// Accepts a certificate only when validation reported no errors; otherwise it logs the
        /// error flags with the certificate subject and issuer through MilleUtils and rejects the
        /// connection.
        /// </summary>
        private static bool TrustingCallBack(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;
            else
            {
                MilleUtils.LogResponse(sslPolicyErrors.ToString() + "\r\n" + certificate.Subject + "\r\n" + certificate.Issuer, "SISS", "SSL_ERROR");
                return false;
            }
        }

        /// <summary>
        /// Writes two JSON records through the delegate: request resource, method, full URI and
        /// parameters, then response status, URI, body, headers and error message. Any parameter
        /// named Authorization, in any letter case, is written as ***. Exceptions from building or
        /// writing the records are swallowed, so logging never fails the request.
        /// </summary>
        private static void LogFull(RestRequest request, RestResponse response, string serviceName, RestClient client, DelegateLogHelper delegateLogHelper)
        {
            try
            {

                var logValue = new
                {
                    resource = request.Resource,
                    method = request.Method.ToString(),
                    uri = client.BuildUri(request),
                    Params =
                    request.Parameters.Select(parameter => new
                    {
                        name = parameter.Name,
                        value = string.Equals(parameter.Name, "Authorization", StringComparison.OrdinalIgnoreCase) ? (object)"***" : parameter.Value,
                        type = parameter.Type.ToString()
                    })
                };

                delegateLogHelper?.LogRequest(JsonConvert.SerializeObject(logValue), serviceName, ".json");

                var logValueRisposta = new
                {
                    StatusCode = response?.StatusCode,
                    response?.ResponseUri,
                    response?.Content,
                    response?.Headers,
                    response?.ErrorMessage
                };

                delegateLogHelper?.LogResponse(JsonConvert.SerializeObject(logValueRisposta), serviceName, ".json");
            }
            catch (Exception)
            {
            }
        }
    }
}
