/*
 * Connects the host application's calendar calls to two remote back ends: a FHIR server at the URL
 * from GenericUtility.GetCalendarUrl and a plain web API at BASE_URL. IsFHIRMethod picks the back
 * end for each operation from a configuration property. Each public operation builds a RestSharp
 * request and sends it through ExecuteRequest or one of the Make*Request helpers. HandleResponse
 * records transport errors in LastError, and the JSON answer becomes an XML string, either by
 * walking a parsed FHIR Bundle or by wrapping the JSON and applying an XSLT file chosen by
 * operation name. When the log property is on, requests, raw responses, converted XML and final
 * XML are written under temp\agenda. That responses file doubles as a canned reply, which
 * ExecuteRequest reads instead of calling the server when a debug property is set. Shared state is
 * the static LastError, the optional oSalutePersonale logger, and the base URLs and paths.
 */
using Eu.Teltaza.MilleCommons.Utility;
using GestioneAllegatiLib;
using HealthBook.Utility;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

namespace HealthBook
{
    static partial class MilleCalendar_Service
    {
        /// <summary>
        /// Root URL for the web API path. MakeGetRequest, MakePostRequest, MakePutRequest,
        /// MakeDelRequest and the _old methods build their clients on it; the FHIR methods use
        /// FHIRBaseURL instead.
        /// </summary>
        const string BASE_URL = "https://calendar-backend.example/api";
        /// <summary>
        /// Optional logger used by ExecuteRequest through the null-conditional operator, so leaving
        /// it null only suppresses those log lines and never fails a call.
        /// </summary>
        static public SalutePersonale oSalutePersonale = null;
        /// <summary>
        /// Message of the most recent response that carried an exception, written by HandleResponse
        /// and read by GetLastError. Only the next response with an exception overwrites it, so
        /// after a later success it can still describe an earlier failure.
        /// </summary>
        static private string LastError = "";
        /// <summary>
        /// Read once, when the class is first used. Every FHIR request and every FhirClient block
        /// resolves its resource against this base.
        /// </summary>
        static private string FHIRBaseURL = GenericUtility.GetCalendarUrl();
        /// <summary>
        /// Application folder that the XSLT, temp\agenda and messaggi paths are built under.
        /// </summary>
        static string BasePath = AppDomain.CurrentDomain.BaseDirectory;

        public enum MessageType
        {
            Vuoto,
            Commerciale,
            Bloccato
        }

        /// <summary>
        /// Stores name, value and RestSharp parameter type in an MParameter, so a parameter list
        /// can be built before any client exists. The list-based MakeGetRequest later replays the
        /// entries onto the request in list order.
        /// </summary>
        static private void AddParameter(this List<MParameter> lParamList, string sName, string sValue, ParameterType oType)
        {
            lParamList.Add(new MParameter { Name = sName, Value = sValue, Type = oType });

        }

        /// <summary>
        /// Keeps year and month and drops the day and the time of day, returning midnight of the
        /// first day of the same month.
        /// </summary>
        public static DateTime FirstDayOfMonth(this DateTime dDate)
        {
            return new DateTime(dDate.Year, dDate.Month, 1);
        }

        /// <summary>
        /// DaysInMonth sets the day to 28, 29, 30 or 31 as the month needs, so any February date in
        /// a leap year gives the 29th. The time of day is dropped.
        /// </summary>
        public static DateTime LastDayOfMonth(this DateTime dDate)
        {
            return new DateTime(dDate.Year, dDate.Month, DateTime.DaysInMonth(dDate.Year, dDate.Month));
        }

        /// <summary>
        /// String form used for the month ranges of the FHIR and web API queries. The input must be
        /// exactly yyyy-MM-dd; a time part or any other layout throws FormatException. The result
        /// keeps the same layout with the day set to 01.
        /// </summary>
        public static string FirstDayOfMonth(this string sDate)
        {
            return DateTime.ParseExact(sDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).FirstDayOfMonth().ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Same parsing rule as the string FirstDayOfMonth. The result is the last calendar day of
        /// that month, written back as yyyy-MM-dd.
        /// </summary>
        public static string LastDayOfMonth(this string sDate)
        {
            return DateTime.ParseExact(sDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).LastDayOfMonth().ToString("yyyy-MM-dd");
        }

        #region "LOGGING / RIVERSAMENTO XML"

        /// <summary>
        /// The getter creates the XSLT folder when it is missing, so paths built on it always point
        /// into an existing folder and only the file itself may be absent. The setter accepts and
        /// discards any value.
        /// </summary>
        static private string XSLTPath
        {
            get
            {
                string sPath = Path.Combine(BasePath, "XSLT");
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
            set
            {

            }
        }

        /// <summary>
        /// Root of all log and replay files. The Responses and Requests subfolders are created only
        /// when the agenda folder itself is being created. If the agenda folder already exists, the
        /// subfolders must already exist for the File.WriteAllText calls that target them to
        /// succeed. The setter discards its value.
        /// </summary>
        static private string TempPath
        {
            get
            {
                string sPath = Path.Combine(BasePath, @"temp\agenda");
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                    Directory.CreateDirectory(Path.Combine(sPath, "Responses"));
                    Directory.CreateDirectory(Path.Combine(sPath, "Requests"));
                }
                return sPath;
            }
            set
            {

            }
        }

        /// <summary>
        /// Reads abilita_agende_cloud_log on every call. Only a case-insensitive yes turns logging
        /// on; a missing value comes back as null from the as-cast and compares unequal, so logging
        /// stays off.
        /// </summary>
        static bool LogXML()
        {
            string bFlag = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "abilita_agende_cloud_log") as string;
            return "yes".Equals(bFlag, StringComparison.OrdinalIgnoreCase);
        }

        static private string XML2JSON(string sXML)
        {
            // LoadXml throws XmlException on malformed input before any JSON is produced.
            XmlDocument xDocResult = new XmlDocument();
            xDocResult.LoadXml(sXML);
            // The third argument omits the root element, so the JSON holds the root's content
            // directly instead of an object named after the root.
            return JsonConvert.SerializeXmlNode(xDocResult, Newtonsoft.Json.Formatting.None, true);
        }

        /// <summary>
        /// Reads the caller's booking XML with XmlSerializer. Root and member names must match
        /// BookingBean's XML mapping, or Deserialize throws InvalidOperationException before any
        /// request is made.
        /// </summary>
        static BookingBean GetBookingFromXML(string sXML)
        {
            BookingBean data;
            var deserializer = new System.Xml.Serialization.XmlSerializer(typeof(BookingBean));

            using (TextReader reader = new StringReader(sXML))
            {
                data = (BookingBean)deserializer.Deserialize(reader);
            }

            return data;
        }

        /// <summary>
        /// Same as GetBookingFromXML but for the FHIR booking shape. Its BookingID, Code,
        /// Categories, Services, Practitioner, Location and Note feed the FHIR booking requests.
        /// </summary>
        static FHIRBookingBean GetFHIRBookingFromXML(string sXML)
        {
            FHIRBookingBean data;
            var deserializer = new System.Xml.Serialization.XmlSerializer(typeof(FHIRBookingBean));

            using (TextReader reader = new StringReader(sXML))
            {
                data = (FHIRBookingBean)deserializer.Deserialize(reader);
            }

            return data;
        }

        /// <summary>
        /// Decides for each operation whether the FHIR path is used. Property
        /// abilita_agende_cloud_fhir turns FHIR off only when it equals no in any case; a missing
        /// value leaves FHIR on. With FHIR on, the answer is true only for names in the list below,
        /// compared case-sensitively, so names not listed, such as ListaAppuntamentiPerAgenda or
        /// URLTelevisita, yield false.
        /// </summary>
        static bool IsFHIRMethod(string sOperation)
        {
            bool bIsFHIRMethod = false;
            string sFHIRMethodEnabled = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "abilita_agende_cloud_fhir") as string;

            if (!"no".Equals(sFHIRMethodEnabled, StringComparison.OrdinalIgnoreCase))
            {
                // Seventeen operation names with a FHIR implementation. The same check also picks
                // the FHIRJSON2XML or JSON2XML stylesheet in ConvertResponseWithXSLT and the FHIR
                // or WEBAPI prefix of the _clean.json file, so adding a name here changes all
                // three.
                List<string> lFHIROperations = new List<string>("ListaAmbulatori|ListaAgendePerAmbulatorio|DistribuzioneAppuntamentiPerAgenda|DistribuzioneSlotPerAgenda|ListaSlotAgendaPerGiorno|EliminaAppuntamento|ModificaAppuntamento|AggiungiAppuntamento|LeggiNotaDelGiorno|AggiungiNotaDelGiorno|EliminaNotaDelGiorno|ModificaNotaDelGiorno|DistribuzioneNotePerAgenda|AggiungiAppuntamentoFuoriOrario|DettagliAgenda|ListaAgendePerMedico|PartecipantiAgenda".Split('|'));
                bIsFHIRMethod = lFHIROperations.Contains(sOperation);
            }
            return bIsFHIRMethod;
        }

        /// <summary>
        /// Writes up to four trace files for a finished call when logging is on. The file stem is
        /// type_operation[_postfix]_(resource with slashes turned into underscores); for example, a
        /// FHIR ListaAmbulatori call on Location/$find gives FHIR_ListaAmbulatori_(Location_$find).
        /// The resource passed is often still a template such as Appointment/{BookingID}/$holdByGp,
        /// so repeated calls overwrite the same files.
        /// </summary>
        static private void LogXMLRequestAndResponse(string sResource, string sOperation, string sOptionalPostFix, RestClient oRestClient, RestRequest oRequest, RestResponse oResponse, bool bFHIR)
        {
            if (LogXML())
            {
                string sOperationPostfix = "";
                // ExecuteRequest builds the stem the same way to locate the responses file written
                // below, so the two must stay in step.
                if (string.IsNullOrEmpty(sOptionalPostFix))
                {
                    sOperationPostfix = sOperation;
                }
                else
                {
                    sOperationPostfix = sOperation + "_" + sOptionalPostFix;
                }

                // When disabilita_execute_request_agenda is yes, no file is written, so a
                // responses file kept for replay stays as it is. ExecuteRequest reads a property
                // of the same name, with developer_debug as the first argument, when deciding to
                // replay.
                string bFlag = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "disabilita_execute_request_agenda") as string;
                if (!"yes".Equals(bFlag, StringComparison.OrdinalIgnoreCase))
                {
                    // BuildUri joins the client base URL, the resource with its URL segments
                    // filled, and the query parameters, giving the address the request was sent
                    // to.
                    string sURI = oRestClient.BuildUri(oRequest).ToString();

                    string sJWT = "";

                    string sBody = "";
                    // Only the presence of an Authorization parameter is checked; the logged JWT
                    // line holds a fixed mask, never the token text.
                    Parameter p = oRequest.Parameters.FirstOrDefault(param => param.Name == "Authorization");
                    if (p != null)
                    {
                        sJWT = "***";
                    }

                    // The first request-body parameter, if any, is logged through its ToString.
                    p = oRequest.Parameters.FirstOrDefault(param => param.Type == ParameterType.RequestBody);
                    if (p != null)
                    {
                        sBody = p.Value.ToString();
                    }

                    // ResponseUri can be null when the request did not reach a server.
                    string sResponseURI = oResponse.ResponseUri?.ToString();
                    string sResponseJSON = oResponse.Content;
                    string sType = bFHIR ? "FHIR" : "WEBAPI";
                    // Requests file: method, full URI, masked JWT and body, each under its own
                    // label.
                    string sFile = TempPath + @"\Requests\" + sType + "_" + sOperationPostfix + "_(" + sResource.Replace("/", "_") + ").json";

                    File.WriteAllText(sFile, "Method:" + "\r\n" + "\t" + oRequest.Method.ToString() + "\r\n\r\n" + "URI:" + "\r\n" + "\t" + sURI + "\r\n\r\n" + "JWT:" + "\r\n" + "\t" + sJWT + "\r\n\r\n" + "Body:" + "\r\n" + "\t" + sBody);

                    sFile = TempPath + @"\Responses\" + sType + "_" + sOperationPostfix + "_(" + sResource.Replace("/", "_") + ").json";

                    // Replay format: line one holds the response URI, line two the status code
                    // name such as OK, line three the error message, and the body starts on line
                    // four. ExecuteRequest reads exactly these positions, so this order and the
                    // single line breaks must not change; an error message that contains a line
                    // break would shift the body.
                    string sContent = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}", sResponseURI, oResponse.StatusCode, oResponse.ErrorMessage, oResponse.Content);

                    File.WriteAllText(sFile, sContent);

                    // Converted with the real resource name, so ConvertJSONToXML also writes the
                    // _clean.json copy. A body that is not valid JSON makes the conversion throw,
                    // and nothing here catches that, so the exception reaches the calling
                    // operation.
                    string sXML = ConvertJSONToXML(sResponseJSON, sOperation, sOptionalPostFix, sResource);

                    // The converted XML of the raw body, before any stylesheet, is saved next to
                    // the JSON with an .xml extension.
                    sFile = TempPath + @"\Responses\" + sType + "_" + sOperationPostfix + "_(" + sResource.Replace("/", "_") + ").xml";

                    File.WriteAllText(sFile, sXML);
                    // Any status other than 200, including 201 or 204, also produces an .err file
                    // with the status, error message and body.
                    if (oResponse.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        string sError = string.Format("StatusCode:\r\n\t{0}\r\n\r\nErrorMessage:\r\n\t{1}\r\n\r\nContent:\r\n\t{2}", oResponse.StatusCode, oResponse.ErrorMessage, oResponse.Content);

                        sFile = TempPath + @"\Responses\" + sType + "_" + sOperationPostfix + "_(" + sResource.Replace("/", "_") + ").err";

                        File.WriteAllText(sFile, sError);

                    }

                }
            }
        }

        /// <summary>
        /// Writes the XML that is handed back to the caller as stem_MW.xml next to the raw response
        /// files, using the same stem rules as LogXMLRequestAndResponse.
        /// </summary>
        static private void LogXMLReturnedToMW(string sResource, string sOperation, string sOptionalPostFix, string sXML, bool bFHIR)
        {
            if (LogXML())
            {
                string sOperationPostfix = "";
                if (string.IsNullOrEmpty(sOptionalPostFix))
                {
                    sOperationPostfix = sOperation;
                }
                else
                {
                    sOperationPostfix = sOperation + "_" + sOptionalPostFix;
                }
                string sType = bFHIR ? "FHIR" : "WEBAPI";
                string sFile = TempPath + @"\Responses\" + sType + "_" + sOperationPostfix + "_(" + sResource.Replace("/", "_") + ")_MW" + ".xml";

                File.WriteAllText(sFile, sXML);
            }
        }

        /// <summary>
        /// Wraps the response JSON in {"LISTA_ELEMENTI": {"ELEMENTO": ...}}, so the JSON-to-XML
        /// conversion always receives one object with a single root property, which it needs even
        /// when the server returns a bare array. An array then becomes repeated ELEMENTO elements:
        /// [{"id":1},{"id":2}] turns into LISTA_ELEMENTI holding two ELEMENTO children, each
        /// holding its id.
        /// </summary>
        static private string AddRootToJSON(string sJSON)
        {
            string sRoot = "LISTA_ELEMENTI";
            string sElemento = "ELEMENTO";
            StringBuilder sbJSON = new StringBuilder();
            sbJSON.AppendLine("{");
            sbJSON.AppendLine("\"" + sRoot + "\": {");
            // Works on escape sequences in the JSON text, not on real characters. Each
            // two-character \r escape is removed and each \n escape becomes the literal ~r~n, so a
            // JSON string written as a\r\nb arrives in the XML as a~r~nb.
            string sJSONTransformed = sJSON.Replace(@"\r", "").Replace(@"\n", "~r~n");
            sbJSON.AppendLine("\"" + sElemento + "\": " + sJSONTransformed);
            sbJSON.AppendLine("}");
            sbJSON.AppendLine("}");


            return sbJSON.ToString();
        }

        /// <summary>
        /// Returns an empty string for a null or empty body. Otherwise the wrapped JSON is parsed
        /// into an XmlDocument and that document's markup is returned.
        /// </summary>
        static private string ConvertJSONToXML(string sJSON, string sOperation, string sOptionalPostFix, string sResource)
        {
            string sXML = "";
            string sOperationPostfix = "";

            if (string.IsNullOrEmpty(sOptionalPostFix))
            {
                sOperationPostfix = sOperation;
            }
            else
            {
                sOperationPostfix = sOperation + "_" + sOptionalPostFix;
            }

            if (!string.IsNullOrEmpty(sJSON))
            {
                string sJSONWithRoot = AddRootToJSON(sJSON);

                // The resource name xslt_transform is the marker that ConvertResponseWithXSLT
                // passes. The _clean.json copy is therefore written once, from the logging path,
                // and not again during the conversion for the caller.
                if (LogXML() && sResource != "xslt_transform")
                {
                    string sType = IsFHIRMethod(sOperation) ? "FHIR" : "WEBAPI";
                    string sFile = TempPath + @"\Responses\" + sType + "_" + sOperationPostfix + "_(" + sResource.Replace("/", "_") + ")_clean" + ".json";

                    File.WriteAllText(sFile, sJSONWithRoot);
                }

                sXML = JsonConvert.DeserializeXmlNode(sJSONWithRoot).InnerXml;
            }
            return sXML;
        }

        /// <summary>
        /// Produces the caller's XML from a JSON body: wrap and convert the body, then apply
        /// XSLT\Agenda_&lt;operation&gt;_FHIRJSON2XML.xsl for FHIR operations or
        /// Agenda_&lt;operation&gt;_JSON2XML.xsl otherwise. The choice follows the current
        /// configuration, not the back end that produced the JSON. If the stylesheet file is
        /// missing, the wrapped LISTA_ELEMENTI XML is returned untransformed, which changes the
        /// shape of the result instead of raising an error.
        /// </summary>
        static private string ConvertResponseWithXSLT(string sJSON, string sOperation, string sOptionalPostFix)
        {
            // Conversion runs before the stylesheet lookup, so an empty body yields an empty XML
            // string that goes on to the transform or is returned as is.
            string sXML = ConvertJSONToXML(sJSON, sOperation, sOptionalPostFix, "xslt_transform");
            string sXmlAfterXslt = "";

            string sXSLTFile = "";

            if (IsFHIRMethod(sOperation))
            {
                sXSLTFile = XSLTPath + @"\Agenda_" + sOperation + "_FHIRJSON2XML.xsl";
            }
            else
            {
                sXSLTFile = XSLTPath + @"\Agenda_" + sOperation + "_JSON2XML.xsl";
            }

            if (File.Exists(sXSLTFile))
            {
                string sXSL = File.ReadAllText(sXSLTFile);
                // TransformXml comes from the imported utility namespace; it receives the host's
                // XmlResolver along with the stylesheet text.
                sXmlAfterXslt = sXML.TransformXml(sXSL, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
            }
            else
            {
                sXmlAfterXslt = sXML;
            }

            return sXmlAfterXslt;
        }

        #endregion

        #region "REST HTTP WRAPPERS"

        /// <summary>
        /// GET with parameters supplied as MParameter entries, on a new client against BASE_URL
        /// with a 60-second timeout. It calls client.Execute directly, so the replay switch in
        /// ExecuteRequest does not apply. The raw body is returned unchanged and may be empty or
        /// null when the call failed; HandleResponse only records the error.
        /// </summary>
        static private string MakeGetRequest(string sJWTToken, string sOperation, string sOptionalPostFix, string sResource, List<MParameter> aParams)
        {
            var client = GetRestClient(BASE_URL, sJWTToken, 60000);

            RestRequest oRequest = new RestRequest();
            oRequest.Method = Method.Get;

            // A null or empty list sends the bare resource; the ListaAmbulatori web API call
            // relies on this.
            if (aParams != null && aParams.Count > 0)
            {
                foreach (MParameter param in aParams)
                {
                    oRequest.AddParameter(param.Name, param.Value, param.Type);
                }
            }

            oRequest.Resource = sResource;
            oRequest.RequestFormat = DataFormat.Json;
            var oResponse = client.Execute(oRequest);

            // HandleResponse runs before logging, so LastError is already updated if writing the
            // log files then throws.
            HandleResponse(oResponse);
            string sJSON = oResponse.Content;

            LogXMLRequestAndResponse(sResource, sOperation, sOptionalPostFix, client, oRequest, oResponse, false);

            return sJSON;
        }

        /// <summary>
        /// Variant that appends each argument as a path segment. Resource
        /// medical/calendars/bookings with arguments S1, month and D becomes
        /// medical/calendars/bookings/S1/month/D. The log file names use the expanded path, so
        /// every combination of arguments gets its own files.
        /// </summary>
        static private string MakeGetRequest(string sJWTToken, string sOperation, string sOptionalPostFix, string sResource, params string[] aParams)
        {
            var client = GetRestClient(BASE_URL, sJWTToken, 60000);

            RestRequest oRequest = new RestRequest();
            oRequest.Method = Method.Get;

            if (aParams != null && aParams.Length > 0)
            {
                StringBuilder sbResource = new StringBuilder(sResource);

                foreach (string sParam in aParams)
                {
                    sbResource.AppendFormat("/{0}", sParam);
                }

                sResource = sbResource.ToString();
            }

            oRequest.Resource = sResource;
            oRequest.RequestFormat = DataFormat.Json;
            var oResponse = client.Execute(oRequest);

            HandleResponse(oResponse);
            string sJSON = oResponse.Content;

            LogXMLRequestAndResponse(sResource, sOperation, sOptionalPostFix, client, oRequest, oResponse, false);

            return sJSON;
        }

        /// <summary>
        /// Builds a new client for each call. JwtAuthenticator adds the token as a Bearer
        /// Authorization header when the request executes, and the timeout in milliseconds covers
        /// the whole request.
        /// </summary>
        static private RestClient GetRestClient(string url, string sJWTToken, int timeout)
        {
            var client = new RestClient(new RestClientOptions(url)
            {
                Authenticator = new JwtAuthenticator(sJWTToken),
                Timeout = TimeSpan.FromMilliseconds(timeout)
            });

            return client;
        }

        /// <summary>
        /// Sends a POST only for AggiungiAppuntamentoPrepare and AggiungiNotaDelGiorno. Their JSON
        /// is bound to BookingPrepare or AnnotationInsert, and the typed object becomes the body,
        /// so members the class does not define are dropped. For any other operation name, nothing
        /// is sent and the input JSON is returned unchanged.
        /// </summary>
        static private string MakePostRequest(string sJWTToken, string sOperation, string sOptionalPostFix, string sResource, string sJSON)
        {
            bool bTestingOnly = true;
            var client = GetRestClient(BASE_URL, sJWTToken, 60000);

            var request = new RestRequest();
            request.Method = Method.Post;

            switch (sOperation)
            {
                case "AggiungiAppuntamentoPrepare":
                    {
                        bTestingOnly = false;

                        BookingPrepare oJSON = JsonConvert.DeserializeObject<BookingPrepare>(sJSON);
                        request.AddJsonBody<BookingPrepare>(oJSON);
                        break;
                    }
                case "AggiungiNotaDelGiorno":
                    {
                        bTestingOnly = false;
                        AnnotationInsert oJSON = JsonConvert.DeserializeObject<AnnotationInsert>(sJSON);
                        request.AddJsonBody<AnnotationInsert>(oJSON);
                        break;
                    }
            }

            if (!bTestingOnly)
            {
                request.Resource = sResource;
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);

                HandleResponse(response);
                // After a real request, the input JSON is replaced by the response body, which
                // becomes the return value.
                sJSON = response.Content;

                LogXMLRequestAndResponse(sResource, sOperation, sOptionalPostFix, client, request, response, false);

            }

            return sJSON;
        }

        /// <summary>
        /// PUT counterpart of MakePostRequest. The three listed operations, ModificaNotaDelGiorno
        /// included, are all bound to BookingFinalize before sending, so only BookingFinalize's
        /// members reach the server. Any other name returns the input JSON without a request.
        /// </summary>
        static private string MakePutRequest(string sJWTToken, string sOperation, string sOptionalPostFix, string sResource, string sJSON)
        {
            bool bTestingOnly = true;
            var client = GetRestClient(BASE_URL, sJWTToken, 60000);

            var request = new RestRequest();
            request.Method = Method.Put;

            switch (sOperation)
            {
                case "AggiungiAppuntamentoFinalize":
                case "ModificaAppuntamento":
                case "ModificaNotaDelGiorno":
                    bTestingOnly = false;
                    BookingFinalize oJSON = JsonConvert.DeserializeObject<BookingFinalize>(sJSON);
                    request.AddJsonBody<BookingFinalize>(oJSON);
                    break;
            }

            if (!bTestingOnly)
            {
                request.Resource = sResource;
                request.RequestFormat = DataFormat.Json;
                var response = client.Execute(request);

                HandleResponse(response);
                sJSON = response.Content;

                LogXMLRequestAndResponse(sResource, sOperation, sOptionalPostFix, client, request, response, false);

            }

            return sJSON;
        }

        /// <summary>
        /// DELETE whose target comes from the id property of the given JSON, placed in the {ID}
        /// segment: medical/bookings/{ID} with {"id":"42"} targets medical/bookings/42. The server
        /// body is not returned. Instead the result is a JSON summary of status code, description,
        /// transport status, error message and exception, which the callers then pass to the XSLT
        /// conversion.
        /// </summary>
        static private string MakeDelRequest(string sJWTToken, string sOperation, string sOptionalPostFix, string sResource, string sJSON)
        {
            var client = GetRestClient(BASE_URL, sJWTToken, 60000);

            var request = new RestRequest(sResource, Method.Delete);

            dynamic json = JsonConvert.DeserializeObject(sJSON);
            string sID = json.id;
            request.Resource = sResource;
            request.AddUrlSegment("ID", sID);
            request.RequestFormat = DataFormat.Json;
            var response = client.Execute(request);

            HandleResponse(response);
            sJSON = JsonConvert.SerializeObject(new
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                ResponseStatus = response.ResponseStatus,
                ErrorMessage = response.ErrorMessage,
                ErrorException = response.ErrorException
            });

            LogXMLRequestAndResponse(sResource, sOperation, sOptionalPostFix, client, request, response, false);

            return sJSON;
        }

        /// <summary>
        /// Single send point for the FHIR operations. Normally it sends the request, times it with
        /// a Stopwatch and logs the start and the duration. When the developer_debug property
        /// disabilita_execute_request_agenda is yes, nothing is sent: the response is rebuilt from
        /// the responses .json file that LogXMLRequestAndResponse wrote earlier under the same
        /// stem. The ref parameters are not reassigned here.
        /// </summary>
        static private RestResponse ExecuteRequest(ref RestClient oRestClient, ref RestRequest oRequest, string sResource, string sOperation, string sOptionalPostFix, bool bFHIR)
        {
            RestResponse oResponse = null;
            string sDeltaMS = "";
            string bFlag = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("developer_debug", "disabilita_execute_request_agenda") as string;

            // Only yes, in any case, switches to replay; a missing value sends the real request.
            bool bForward = !"yes".Equals(bFlag, StringComparison.OrdinalIgnoreCase);

            if (bForward)
            {
                oSalutePersonale?.LogLine("ExecuteRequest: " + sOperation + " forwarded", SalutePersonale.DebugLevel.Info);
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                oResponse = oRestClient.Execute(oRequest);
                sw.Stop();
                sDeltaMS = sw.ElapsedMilliseconds.ToString();
            }
            else
            {
                // These stem rules must match LogXMLRequestAndResponse, or the replay file is not
                // found and ReadAllLines throws FileNotFoundException.
                string sOperationPostfix = "";
                if (string.IsNullOrEmpty(sOptionalPostFix))
                {
                    sOperationPostfix = sOperation;
                }
                else
                {
                    sOperationPostfix = sOperation + "_" + sOptionalPostFix;
                }
                oResponse = new RestResponse();
                string sType = bFHIR ? "FHIR" : "WEBAPI";
                // Folder, prefix, stem and extension match the responses .json written for the
                // same type, operation, postfix and resource.
                string sFile = TempPath + @"\Responses\" + sType + "_" + sOperationPostfix + "_(" + sResource.Replace("/", "_") + ").json";
                oSalutePersonale?.LogLine("ExecuteRequest: " + sOperation + " Bypassed, response read from " + sFile, SalutePersonale.DebugLevel.Info);
                string[] asContentToRead = File.ReadAllLines(sFile);
                StringBuilder sbContent = new StringBuilder();
                // Indexes 0 to 2 hold the URI, the status and the error message; body lines start
                // at index 3 and are joined again with AppendLine, so the rebuilt content ends
                // with a line break.
                for (int i = 3; i < asContentToRead.Length; i++)
                {
                    sbContent.AppendLine(asContentToRead[i]);
                }
                // An empty first line, which is what logging writes when the original response had
                // no ResponseUri, makes this Uri constructor throw UriFormatException.
                oResponse.ResponseUri = new Uri(asContentToRead[0]);
                // Enum.Parse accepts the status name written by logging, such as OK or NotFound,
                // and also a plain number such as 0.
                oResponse.StatusCode = (System.Net.HttpStatusCode)Enum.Parse(typeof(System.Net.HttpStatusCode), asContentToRead[1]); ;
                oResponse.ErrorMessage = asContentToRead[2];
                oResponse.Content = sbContent.ToString();
            }
            // In replay mode the duration string stays empty, so only the operation name and done
            // are logged.
            oSalutePersonale?.LogLine("ExecuteRequest: " + sOperation + ", done - " + sDeltaMS + " ms", SalutePersonale.DebugLevel.Info);
            return oResponse;
        }

        static private string MakeFHIROperationRequest(string sJWTToken, string sOperation, string sResource, params string[] aParams)
        {
            return "";
        }

        /// <summary>
        /// Stores the error message only when the response carries an exception. The callers read
        /// the response body next in either case, so a failed call reaches the JSON and Bundle
        /// parsing with whatever content it has.
        /// </summary>
        static private void HandleResponse(RestResponse response, bool allowNoContent = false)
        {
            if (response.ErrorException != null)
            {
                LastError = response.ErrorMessage;
            }
        }

        #endregion

        #region "STATIC SINGLETON CLASS"

        /// <summary>
        /// Builds a login URL from the url_configurazione_agende_cloud_fhir template, or from the
        /// built-in template when that property is empty or missing. The {cf_medico},
        /// {id_organizzazione} and {id_agenda} placeholders are replaced by the user code,
        /// organization ID and schedule ID. A template without one of the placeholders leaves that
        /// value out.
        /// </summary>
        public static string GetUrlForContestSwap(string sJWTToken, string sOrganizationID, string sNoteBookID, string sUserCF)
        {
            string sUrl = string.Empty;

            string sUrlConfigFhir = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "url_configurazione_agende_cloud_fhir") as string;
            if (string.IsNullOrEmpty(sUrlConfigFhir))
            {
                string sFHIRURLConfigWeb = "https://agenda.example";
                string sPath = "access-or-login";
                string sQueryStringParams = "cf={cf_medico}&organizationId={id_organizzazione}&scheduleId={id_agenda}";
                sUrl = $"{sFHIRURLConfigWeb}/{sPath}?{sQueryStringParams}";
            }
            else
                sUrl = sUrlConfigFhir;

            // Replace changes every occurrence, and values are inserted as given, without URL
            // encoding.
            sUrl = sUrl.Replace("{cf_medico}", sUserCF);
            sUrl = sUrl.Replace("{id_organizzazione}", sOrganizationID);
            sUrl = sUrl.Replace("{id_agenda}", sNoteBookID);

            return sUrl;
        }

        /// <summary>
        /// Returns the message kept by HandleResponse; it is empty until a response with an
        /// exception has been seen.
        /// </summary>
        public static string GetLastError()
        {
            return LastError;
        }

        #endregion

        #region "SERVER METHODS"

        /// <summary>
        /// Dispatcher: FHIR path when IsFHIRMethod allows it, web API otherwise; the two FHIR
        /// references are not used on the web API path. The other dispatchers below follow the same
        /// pattern.
        /// </summary>
        public static string ListaAmbulatori(string sJWTToken, string sFHIRRefOrganization="", string sFHIRRefPractitioner ="")
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("ListaAmbulatori"))
            {
                sXmlAfterXslt = ListaAmbulatori_FHIR(sJWTToken, sFHIRRefOrganization, sFHIRRefPractitioner);
            }
            else
            {
                sXmlAfterXslt = ListaAmbulatori_WEBAPI(sJWTToken);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Posts a FHIR Parameters resource with organization and practitioner references to
        /// Location/$find. Each Location in the returned Bundle becomes an AMBULATORIO element with
        /// id and descrizione under an AMBULATORI root. With the default empty arguments, the
        /// references are just Organization/ and Practitioner/.
        /// </summary>
        public static string ListaAmbulatori_FHIR(string sJWTToken, string sFHIRRefOrganization, string sFHIRRefPractitioner)
        {
            string sXmlAfterXslt = "";
            string sOperation = "ListaAmbulatori";
            string sJSON = "";

            bool bTestingOnly = false;

            // The result document is created first and filled from the response below.
            var oXMLDoc = new XmlDocument();
            var oXMLAmbulatori = oXMLDoc.CreateElement("AMBULATORI");
            oXMLDoc.AppendChild(oXMLAmbulatori);

            Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
            oParameters.Add("organization-reference", new Hl7.Fhir.Model.ResourceReference("Organization/" + sFHIRRefOrganization));
            oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + sFHIRRefPractitioner));
            if (bTestingOnly)
            {
                Hl7.Fhir.Rest.FhirClient client = new Hl7.Fhir.Rest.FhirClient(FHIRBaseURL);
                client.Settings.PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json;
                client.Settings.Timeout = 60000;

                UriBuilder oUri = new UriBuilder(FHIRBaseURL);
                oUri.Path = "Location";
                Hl7.Fhir.Model.Resource oResult = client.Operation(oUri.Uri, "find", oParameters);
                if (oResult is Hl7.Fhir.Model.Bundle)
                {
                    foreach (var oBundleEntry in (oResult as Hl7.Fhir.Model.Bundle).Entry)
                    {
                        if (oBundleEntry.Resource is Hl7.Fhir.Model.Location)
                        {
                            Hl7.Fhir.Model.Location oLocation = (Hl7.Fhir.Model.Location)oBundleEntry.Resource;
                            string sID = oLocation.Id;
                            string sName = oLocation.Name;

                            var oXMLAmbulatorio = oXMLDoc.CreateElement("AMBULATORIO");
                            oXMLAmbulatorio.SetAttribute("id", sID);
                            oXMLAmbulatorio.SetAttribute("descrizione", sName);
                            oXMLAmbulatori.AppendChild(oXMLAmbulatorio);
                        }
                    }
                    sXmlAfterXslt = oXMLDoc.InnerXml;
                }
                else
                {
                    throw new Exception("Operation call must return a bundle resource");
                }
            }


            // The request goes through RestSharp and ExecuteRequest, with a 60-second timeout on
            // the FHIR base URL.
            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "Location/$find";

            RestRequest request = new RestRequest();
            request.Method = Method.Post;

            // The Parameters resource is serialized by the FHIR library so the body follows FHIR
            // JSON rules, then attached as a raw body with content type application/json.
            sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
            request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            // Empty postfix, so the log and replay stem is FHIR_ListaAmbulatori_(Location_$find).
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            Hl7.Fhir.Serialization.FhirJsonParser oParser = new Hl7.Fhir.Serialization.FhirJsonParser();
            sJSON = response.Content;
            // Parse<Bundle> throws when the body is not a FHIR Bundle, for example an
            // OperationOutcome or an empty body, so server errors surface here as parser
            // exceptions. Entries of other resource types are skipped.
            Hl7.Fhir.Model.Resource oBundleResult = oParser.Parse<Hl7.Fhir.Model.Bundle>(sJSON);
            foreach (var oBundleEntry in (oBundleResult as Hl7.Fhir.Model.Bundle).Entry)
            {
                if (oBundleEntry.Resource is Hl7.Fhir.Model.Location)
                {
                    Hl7.Fhir.Model.Location oLocation = (Hl7.Fhir.Model.Location)oBundleEntry.Resource;
                    string sID = oLocation.Id;
                    string sName = oLocation.Name;

                    var oXMLAmbulatorio = oXMLDoc.CreateElement("AMBULATORIO");
                    oXMLAmbulatorio.SetAttribute("id", sID);
                    oXMLAmbulatorio.SetAttribute("descrizione", sName);
                    oXMLAmbulatori.AppendChild(oXMLAmbulatorio);
                }
            }
            // An AMBULATORI root with zero or more children; an empty Bundle gives the empty root
            // element alone.
            sXmlAfterXslt = oXMLDoc.InnerXml;

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// GET medical/surgeries with an empty parameter list, converted by the ListaAmbulatori
        /// stylesheet.
        /// </summary>
        public static string ListaAmbulatori_WEBAPI(string sJWTToken)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "ListaAmbulatori";
            string sJSON = "";

            string sResource = @"medical/surgeries";

            var parameters = new List<MParameter>();

            sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, parameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }
            else
            {


                dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);

                var oXMLDoc = new XmlDocument();
                var oXMLAmbulatori = oXMLDoc.CreateElement("AMBULATORI");
                oXMLDoc.AppendChild(oXMLAmbulatori);
                for (int i = 0; i < jsonObj.Count; i++)
                {
                    string sID = (string)jsonObj[i].id;
                    string sDescrizione = (string)jsonObj[i].name;

                    var oXMLAmbulatorio = oXMLDoc.CreateElement("Ambulatorio");
                    oXMLAmbulatorio.SetAttribute("Id", sID);
                    oXMLAmbulatorio.SetAttribute("Descrizione", sDescrizione);
                    oXMLAmbulatori.AppendChild(oXMLAmbulatorio);
                }
                sXmlAfterXslt = oXMLDoc.InnerXml;
            }

            // Passing false gives the _MW file the WEBAPI prefix.
            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// On the web API path only the surgery ID is used; the practitioner reference is dropped.
        /// </summary>
        public static string ListaAgendePerAmbulatorio(string sJWTToken, string sSurgeryID, string sFHIRRefPractitioner="")
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("ListaAgendePerAmbulatorio"))
            {
                sXmlAfterXslt = ListaAgendePerAmbulatorio_FHIR(sJWTToken, sSurgeryID, sFHIRRefPractitioner);
            }
            else
            {
                sXmlAfterXslt = ListaAgendePerAmbulatorio_WEBAPI(sJWTToken, sSurgeryID);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Searches Schedule resources whose actor is either the practitioner or the surgery
        /// location. Each Schedule becomes an AGENDA element with id, descrizione from the Schedule
        /// comment, and id_ambulatorio from its first Location actor.
        /// </summary>
        public static string ListaAgendePerAmbulatorio_FHIR(string sJWTToken, string sSurgeryID, string sFHIRRefPractitioner)
        {
            string sXmlAfterXslt = "";
            string sOperation = "ListaAgendePerAmbulatorio";
            string sResource = "";
            string sJSON = "";

            bool bTestingOnly = false;

            var oXMLDoc = new XmlDocument();
            var oXMLAgende = oXMLDoc.CreateElement("AGENDE");
            oXMLDoc.AppendChild(oXMLAgende);

            if (bTestingOnly)
            {
                Hl7.Fhir.Rest.FhirClient client = new Hl7.Fhir.Rest.FhirClient(FHIRBaseURL);
                client.Settings.PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json;
                client.Settings.Timeout = 60000;

                UriBuilder oUri = new UriBuilder(FHIRBaseURL);
                oUri.Path = "Schedule";
                Hl7.Fhir.Rest.SearchParams oSearchParams = new Hl7.Fhir.Rest.SearchParams();
                oSearchParams.Parameters.Add(new Tuple<string, string>("actor", "Location/" + sSurgeryID));
                Hl7.Fhir.Model.Resource oResult = client.Search("Schedule", new string[] { "actor=Location/" + sSurgeryID }, null, null);
                if (oResult is Hl7.Fhir.Model.Bundle)
                {
                    foreach (var oBundleEntry in (oResult as Hl7.Fhir.Model.Bundle).Entry)
                    {
                        if (oBundleEntry.Resource is Hl7.Fhir.Model.Schedule)
                        {

                            Hl7.Fhir.Model.Schedule oSchedule = (Hl7.Fhir.Model.Schedule)oBundleEntry.Resource;
                            string sID = oSchedule.Id;
                            string sName = oSchedule.Comment;

                            string sReferenceHeader = "Location/";
                            string sAbmulatoryID = oSchedule.Actor.Find(T => T.Reference.StartsWith(sReferenceHeader)).Reference.Replace(sReferenceHeader, "");

                            var oXMLAgenda = oXMLDoc.CreateElement("AGENDA");
                            oXMLAgenda.SetAttribute("id", sID);
                            oXMLAgenda.SetAttribute("descrizione", sName);
                            oXMLAgenda.SetAttribute("id_ambulatorio", sAbmulatoryID);
                            oXMLAgende.AppendChild(oXMLAgenda);
                        }
                    }

                    sXmlAfterXslt = oXMLDoc.InnerXml;
                }
                else
                {
                    throw new Exception("Operation call must return a bundle resource");
                }
            }


            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            sResource = "Schedule";

            RestRequest request = new RestRequest();
            request.Method = Method.Get;

            // FHIR search reads the comma in actor=Practitioner/P,Location/L as a list of
            // alternative values, so schedules matching either actor come back.
            request.AddParameter("actor", new Hl7.Fhir.Model.FhirString("Practitioner/" + sFHIRRefPractitioner + ",Location/" + sSurgeryID), ParameterType.GetOrPost);
            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;

            // The log and replay files for this operation carry a postfix of the first two and
            // last two characters of the surgery ID; AB1234 gives AB34. IDs with fewer than two
            // characters make Substring throw ArgumentOutOfRangeException. IDs that share those
            // four characters share files.
            string sJSONOverrideResponse = sSurgeryID.Substring(0, 2) + sSurgeryID.Substring(sSurgeryID.Length - 2);
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, sJSONOverrideResponse, true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, sJSONOverrideResponse, client2, request, response, true);

            Hl7.Fhir.Serialization.FhirJsonParser oParser = new Hl7.Fhir.Serialization.FhirJsonParser();
            sJSON = response.Content;
            Hl7.Fhir.Model.Resource oResult2 = oParser.Parse<Hl7.Fhir.Model.Bundle>(sJSON);
            foreach (var oBundleEntry in (oResult2 as Hl7.Fhir.Model.Bundle).Entry)
            {
                if (oBundleEntry.Resource is Hl7.Fhir.Model.Schedule)
                {
                    Hl7.Fhir.Model.Schedule oSchedule = (Hl7.Fhir.Model.Schedule)oBundleEntry.Resource;
                    string sID = oSchedule.Id;
                    string sName = oSchedule.Comment;

                    string sReferenceHeader = "Location/";
                    // Find takes the first actor whose reference starts with Location/, and
                    // Replace strips the prefix, so Location/L7 becomes L7. A Schedule with no
                    // Location actor makes Find return null, and this line then throws
                    // NullReferenceException.
                    string sAbmulatoryID = oSchedule.Actor.Find(T => T.Reference.StartsWith(sReferenceHeader)).Reference.Replace(sReferenceHeader, "");

                    var oXMLAgenda = oXMLDoc.CreateElement("AGENDA");
                    oXMLAgenda.SetAttribute("id", sID);
                    oXMLAgenda.SetAttribute("descrizione", sName);
                    oXMLAgenda.SetAttribute("id_ambulatorio", sAbmulatoryID);
                    oXMLAgende.AppendChild(oXMLAgenda);
                }
            }
            sXmlAfterXslt = oXMLDoc.InnerXml;

            // Same postfix as the request files, so the _MW file sits beside them.
            LogXMLReturnedToMW(sResource, sOperation, sSurgeryID.Substring(0, 2) + sSurgeryID.Substring(sSurgeryID.Length - 2), sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// GET medical/calendars/surgery with surgeryId as a parameter, converted by the
        /// ListaAgendePerAmbulatorio stylesheet, which ListaAgendePerAmbulatorio_old also uses.
        /// </summary>
        public static string ListaAgendePerAmbulatorio_WEBAPI(string sJWTToken, string sSurgeryID)
        {
            string sXmlAfterXslt = "";

            bool bNewBehavior = true;
            string sOperation = "ListaAgendePerAmbulatorio";
            string sJSON = "";

            string sResource = @"medical/calendars/surgery";

            var oParameters = new List<MParameter>();
            oParameters.AddParameter("surgeryId", sSurgeryID, ParameterType.GetOrPost);

            sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, oParameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// FHIR path only: when FHIR is off for this operation, it returns an empty string without
        /// any request.
        /// </summary>
        public static string ListaAgendePerMedico(string sJWTToken, string sFHIRRefOrganization = "", string sFHIRRefPractitioner = "")
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("ListaAgendePerMedico"))
            {
                sXmlAfterXslt = ListaAgendePerMedico_FHIR(sJWTToken, sFHIRRefOrganization, sFHIRRefPractitioner);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Posts a Parameters resource holding only the practitioner reference to Schedule/$find.
        /// Each returned Schedule becomes an AGENDA element shaped like those from
        /// ListaAgendePerAmbulatorio_FHIR.
        /// </summary>
        public static string ListaAgendePerMedico_FHIR(string sJWTToken, string sFHIRRefOrganization, string sFHIRRefPractitioner)
        {
            string sXmlAfterXslt = "";
            string sOperation = "ListaAgendePerMedico";
            string sResource = "";
            string sJSON = "";

            bool bTestingOnly = false;

            var oXMLDoc = new XmlDocument();
            var oXMLAgende = oXMLDoc.CreateElement("AGENDE");
            oXMLDoc.AppendChild(oXMLAgende);

            Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
            oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + sFHIRRefPractitioner));
            if (bTestingOnly)
            {
                Hl7.Fhir.Rest.FhirClient client = new Hl7.Fhir.Rest.FhirClient(FHIRBaseURL);
                client.Settings.PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json;
                client.Settings.Timeout = 60000;

                UriBuilder oUri = new UriBuilder(FHIRBaseURL);
                oUri.Path = "Location";
                Hl7.Fhir.Model.Resource oResult = client.Operation(oUri.Uri, "find", oParameters);
                if (oResult is Hl7.Fhir.Model.Bundle)
                {
                    foreach (var oBundleEntry in (oResult as Hl7.Fhir.Model.Bundle).Entry)
                    {
                        if (oBundleEntry.Resource is Hl7.Fhir.Model.Location)
                        {
                            Hl7.Fhir.Model.Location oLocation = (Hl7.Fhir.Model.Location)oBundleEntry.Resource;
                            string sID = oLocation.Id;
                            string sName = oLocation.Name;

                            var oXMLAmbulatorio = oXMLDoc.CreateElement("AGENDA");
                            oXMLAmbulatorio.SetAttribute("id", sID);
                            oXMLAmbulatorio.SetAttribute("descrizione", sName);
                            oXMLAgende.AppendChild(oXMLAmbulatorio);
                        }
                    }
                    sXmlAfterXslt = oXMLDoc.InnerXml;
                }
                else
                {
                    throw new Exception("Operation call must return a bundle resource");
                }
            }


            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            sResource = "Schedule/$find";

            RestRequest request = new RestRequest();
            request.Method = Method.Post;

            sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
            request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            Hl7.Fhir.Serialization.FhirJsonParser oParser = new Hl7.Fhir.Serialization.FhirJsonParser();
            sJSON = response.Content;
            // Entries other than Schedule are skipped; a body that is not a Bundle makes Parse
            // throw.
            Hl7.Fhir.Model.Resource oBundleResult = oParser.Parse<Hl7.Fhir.Model.Bundle>(sJSON);
            foreach (var oBundleEntry in (oBundleResult as Hl7.Fhir.Model.Bundle).Entry)
            {
                if (oBundleEntry.Resource is Hl7.Fhir.Model.Schedule)
                {
                    Hl7.Fhir.Model.Schedule oSchedule = (Hl7.Fhir.Model.Schedule)oBundleEntry.Resource;
                    string sID = oSchedule.Id;
                    string sName = oSchedule.Comment;

                    string sReferenceHeader = "Location/";
                    string sAbmulatoryID = "";
                    // This takes the last Location actor and allows none: id_ambulatorio is then
                    // empty instead of the lookup throwing.
                    Hl7.Fhir.Model.ResourceReference oResource = oSchedule.Actor.FindLast(T => T.Reference.StartsWith(sReferenceHeader));
                    if (oResource != null)
                    {
                        sAbmulatoryID = oResource.Reference.Replace(sReferenceHeader, "");
                    }

                    var oXMLAgenda = oXMLDoc.CreateElement("AGENDA");
                    oXMLAgenda.SetAttribute("id", sID);
                    oXMLAgenda.SetAttribute("descrizione", sName);
                    oXMLAgenda.SetAttribute("id_ambulatorio", sAbmulatoryID);
                    oXMLAgende.AppendChild(oXMLAgenda);
                }
            }
            sXmlAfterXslt = oXMLDoc.InnerXml;

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }


        /// <summary>
        /// FHIR path only; it returns an empty string when FHIR is off for DettagliAgenda.
        /// </summary>
        public static string DettagliAgenda(string sJWTToken, string sNoteBookID)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("DettagliAgenda"))
            {
                sXmlAfterXslt = DettagliAgenda_FHIR(sJWTToken, sNoteBookID);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Reads one Schedule by ID and converts it with the DettagliAgenda stylesheet.
        /// </summary>
        public static string DettagliAgenda_FHIR(string sJWTToken, string sNoteBookID)
        {
            string sXmlAfterXslt = "";
            string sOperation = "DettagliAgenda";
            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "Schedule/{NoteBookID}";

            RestRequest request = new RestRequest(sResource, Method.Get);
            // The {NoteBookID} segment is filled when the request runs; the stored resource stays
            // a template, so the log stem is the same for every schedule.
            request.AddUrlSegment("NoteBookID", sNoteBookID);
            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sXmlAfterXslt = ConvertResponseWithXSLT(response.Content, sOperation, "");

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// FHIR path only; it returns an empty string otherwise.
        /// </summary>
        public static string PartecipantiAgenda(string sJWTToken, string sNoteBookID)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("PartecipantiAgenda"))
            {
                sXmlAfterXslt = PartecipantiAgenda_FHIR(sJWTToken, sNoteBookID);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Posts a Parameters resource with the schedule reference to $findPractitionerRole and
        /// converts the answer with the PartecipantiAgenda stylesheet. The leading slash of the
        /// resource becomes a leading underscore in the log stem:
        /// FHIR_PartecipantiAgenda_(_Schedule_$findPractitionerRole).
        /// </summary>
        public static string PartecipantiAgenda_FHIR(string sJWTToken, string sNoteBookID) {
            string sXmlAfterXslt = "";
            string sOperation = "PartecipantiAgenda";
            string sJSON = "";
            Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
            oParameters.Add("schedule-reference", new Hl7.Fhir.Model.ResourceReference("Schedule/" + sNoteBookID));
            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "/Schedule/$findPractitionerRole";

            RestRequest request = new RestRequest();
            request.Method = Method.Post;
            sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
            request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);


            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sJSON = response.Content;

            sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        public static string DistribuzioneAppuntamentiPerAgenda(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("DistribuzioneAppuntamentiPerAgenda"))
            {
                sXmlAfterXslt = DistribuzioneAppuntamentiPerAgenda_FHIR(sJWTToken, sNoteBookID, sDate);
            }
            else
            {
                sXmlAfterXslt = DistribuzioneAppuntamentiPerAgenda_WEBAPI(sJWTToken, sNoteBookID, sDate);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Asks Appointment/$slotSummary about the whole month around sDate. Start and end are the
        /// first and last day of that month, so any day in the month produces the same request.
        /// </summary>
        public static string DistribuzioneAppuntamentiPerAgenda_FHIR(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            string sOperation = "DistribuzioneAppuntamentiPerAgenda";
            string sJSON = "";

            bool bTestingOnly = false;

            Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
            // FirstDayOfMonth and LastDayOfMonth need sDate as yyyy-MM-dd and throw
            // FormatException otherwise; the resulting FHIR dates carry no time.
            oParameters.Add("start", new Hl7.Fhir.Model.FhirDateTime(sDate.FirstDayOfMonth()));
            oParameters.Add("end", new Hl7.Fhir.Model.FhirDateTime(sDate.LastDayOfMonth()));
            oParameters.Add("schedule-reference", new Hl7.Fhir.Model.ResourceReference("Schedule/" + sNoteBookID));
            if (bTestingOnly)
            {
                Hl7.Fhir.Rest.FhirClient oClient = new Hl7.Fhir.Rest.FhirClient(FHIRBaseURL);
                try
                {
                    oClient.Settings.PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json;
                    oClient.Settings.ParserSettings.PermissiveParsing = true;
                    oClient.Settings.Timeout = 60000;

                    UriBuilder oUri = new UriBuilder(FHIRBaseURL);
                    oUri.Path = "Appointment";
                    Hl7.Fhir.Model.Resource oResult = oClient.Operation(oUri.Uri, "slotSummary", oParameters);
                    if (oResult is Hl7.Fhir.Model.Bundle)
                    {
                        var oXMLDoc = new XmlDocument();

                        var oXMLAmbulatori = oXMLDoc.CreateElement("AMBULATORI");
                        oXMLDoc.AppendChild(oXMLAmbulatori);
                        foreach (var oBundleEntry in (oResult as Hl7.Fhir.Model.Bundle).Entry)
                        {
                            if (oBundleEntry.Resource is Hl7.Fhir.Model.Location)
                            {
                                Hl7.Fhir.Model.Location oLocation = (Hl7.Fhir.Model.Location)oBundleEntry.Resource;
                                string sID = oLocation.Id;
                                string sName = oLocation.Name;

                                var oXMLAmbulatorio = oXMLDoc.CreateElement("AMBULATORIO");
                                oXMLAmbulatorio.SetAttribute("id", sID);
                                oXMLAmbulatorio.SetAttribute("descrizione", sName);
                                oXMLAmbulatori.AppendChild(oXMLAmbulatorio);
                            }
                        }

                        sXmlAfterXslt = oXMLDoc.InnerXml;
                    }
                    else
                    {
                        throw new Exception("Operation call must return a bundle resource");
                    }
                }
                catch (Exception ex)
                {
                    sXmlAfterXslt = ex.Message;
                }

            }

            // The request goes through RestSharp, and the answer is converted by the
            // DistribuzioneAppuntamentiPerAgenda stylesheet.
            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "Appointment/$slotSummary";

            RestRequest request = new RestRequest();
            request.Method = Method.Post;
            sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
            request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);


            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sJSON = response.Content;

            sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Web API variant: GET medical/summary with calendarId and the date as given. The date is
        /// not expanded to month bounds here.
        /// </summary>
        public static string DistribuzioneAppuntamentiPerAgenda_WEBAPI(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "DistribuzioneAppuntamentiPerAgenda";
            string sJSON = "";

            string sResource = @"medical/summary";

            var oParameters = new List<MParameter>();
            oParameters.AddParameter("calendarId", sNoteBookID, ParameterType.GetOrPost);
            oParameters.AddParameter("date", sDate, ParameterType.GetOrPost);

            sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, oParameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }
            else
            {


                dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);

                var oXMLDoc = new XmlDocument();
                var oXMLAppuntamenti = oXMLDoc.CreateElement("APPUNTAMENTI");
                oXMLDoc.AppendChild(oXMLAppuntamenti);

                for (int i = 0; i < jsonObj.Count; i++)
                {
                    for (int j = 0; j < jsonObj[i].bookings.Count; j++)
                    {
                        string sDay = (string)jsonObj[i].bookings[j].name;
                        string sNumber = (string)jsonObj[i].bookings[j].value;

                        if (oXMLDoc.SelectSingleNode("//Appuntamento[@day='" + sDay + "']") == null)
                        {
                            var oXMLAppuntamento = oXMLDoc.CreateElement("Appuntamento");
                            oXMLAppuntamento.SetAttribute("day", sDay);
                            oXMLAppuntamento.SetAttribute("bookings", sNumber);
                            oXMLAppuntamenti.AppendChild(oXMLAppuntamento);
                        }
                    }
                }
                sXmlAfterXslt = oXMLDoc.InnerXml;
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }

        public static string DistribuzioneNotePerAgenda(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("DistribuzioneNotePerAgenda"))
            {
                sXmlAfterXslt = DistribuzioneNotePerAgenda_FHIR(sJWTToken, sNoteBookID, sDate);
            }
            else
            {
                sXmlAfterXslt = DistribuzioneNotePerAgenda_WEBAPI(sJWTToken, sNoteBookID, sDate);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Reads the notes for sDate's month from gp-api/DailyNotes on the FHIR host, using plain
        /// query parameters instead of a FHIR operation. LeggiNotaDelGiorno_FHIR calls the same
        /// endpoint with a single day.
        /// </summary>
        public static string DistribuzioneNotePerAgenda_FHIR(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            string sOperation = "DistribuzioneNotePerAgenda";

            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "gp-api/DailyNotes";
            RestRequest request = new RestRequest();
            request.Method = Method.Get;
            request.AddParameter("calendarId", sNoteBookID, ParameterType.GetOrPost);
            // Month bounds are sent as yyyy-MM-dd strings.
            request.AddParameter("start", sDate.FirstDayOfMonth(), ParameterType.GetOrPost);
            request.AddParameter("end", sDate.LastDayOfMonth(), ParameterType.GetOrPost);
            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sXmlAfterXslt = ConvertResponseWithXSLT(response.Content, sOperation, "");

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Web API filters: calendarId.in plus an inclusive date range from the first to the last
        /// day of sDate's month. A sDate that is not yyyy-MM-dd throws FormatException from
        /// ParseExact before any request.
        /// </summary>
        public static string DistribuzioneNotePerAgenda_WEBAPI(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "DistribuzioneNotePerAgenda";
            string sJSON = "";

            string sResource = @"medical/calendar-notes";

            DateTime dTemp = DateTime.ParseExact(sDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var oParameters = new List<MParameter>();
            oParameters.AddParameter("calendarId.in", sNoteBookID, ParameterType.GetOrPost);
            oParameters.AddParameter("date.greaterThanOrEqual", sDate.FirstDayOfMonth(), ParameterType.GetOrPost);
            oParameters.AddParameter("date.lessThanOrEqual", sDate.LastDayOfMonth(), ParameterType.GetOrPost);

            sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, oParameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }

        public static string DistribuzioneSlotPerAgenda(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("DistribuzioneSlotPerAgenda"))
            {
                sXmlAfterXslt = DistribuzioneSlotPerAgenda_FHIR(sJWTToken, sNoteBookID, sDate);
            }
            else
            {
                sXmlAfterXslt = DistribuzioneSlotPerAgenda_WEBAPI(sJWTToken, sNoteBookID, sDate);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Sends the same endpoint and parameters as DistribuzioneAppuntamentiPerAgenda_FHIR. Only
        /// the operation name differs, and that selects a different stylesheet and different log
        /// files, so the same slot summary can be shaped differently for each caller.
        /// </summary>
        public static string DistribuzioneSlotPerAgenda_FHIR(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            string sOperation = "DistribuzioneSlotPerAgenda";
            string sJSON = "";

            Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
            // Month bounds derived from sDate, which must be yyyy-MM-dd.
            oParameters.Add("start", new Hl7.Fhir.Model.FhirDateTime(sDate.FirstDayOfMonth()));
            oParameters.Add("end", new Hl7.Fhir.Model.FhirDateTime(sDate.LastDayOfMonth()));
            oParameters.Add("schedule-reference", new Hl7.Fhir.Model.ResourceReference("Schedule/" + sNoteBookID));

            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "Appointment/$slotSummary";

            RestRequest request = new RestRequest();
            request.Method = Method.Post;
            sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
            request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sJSON = response.Content;

            sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;

        }

        /// <summary>
        /// GET medical/slots/agenda with typeView month; ListaSlotAgendaPerGiorno_WEBAPI calls the
        /// same resource with typeView day.
        /// </summary>
        public static string DistribuzioneSlotPerAgenda_WEBAPI(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "DistribuzioneSlotPerAgenda";
            string sJSON = "";

            string sResource = @"medical/slots/agenda";

            var oParameters = new List<MParameter>();
            oParameters.AddParameter("calendarId", sNoteBookID, ParameterType.GetOrPost);
            oParameters.AddParameter("typeView", "month", ParameterType.GetOrPost);
            oParameters.AddParameter("date", sDate, ParameterType.GetOrPost);

            sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, oParameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// On the web API path the practitioner reference is replaced by an empty string.
        /// </summary>
        public static string ListaSlotAgendaPerGiorno(string sJWTToken, string sNoteBookID, string sDate, string sFHIRRefPractitioner = "")
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("ListaSlotAgendaPerGiorno"))
            {
                sXmlAfterXslt = ListaSlotAgendaPerGiorno_FHIR(sJWTToken, sNoteBookID, sDate, sFHIRRefPractitioner);
            }
            else
            {
                sXmlAfterXslt = ListaSlotAgendaPerGiorno_WEBAPI(sJWTToken, sNoteBookID, sDate, "");
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Posts the schedule reference with start and end both equal to sDate, so the request
        /// covers one day, to Appointment/$findByGp. The answer goes through the
        /// ListaSlotAgendaPerGiorno stylesheet.
        /// </summary>
        public static string ListaSlotAgendaPerGiorno_FHIR(string sJWTToken, string sNoteBookID, string sDate, string sFHIRRefPractitioner)
        {
            string sXmlAfterXslt = "";
            string sOperation = "ListaSlotAgendaPerGiorno";
            string sJSON = "";

            bool bTestingOnly = false;

            Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
            // FhirDateTime takes sDate's text as given, with no format check.
            oParameters.Add("start", new Hl7.Fhir.Model.FhirDateTime(sDate));
            oParameters.Add("end", new Hl7.Fhir.Model.FhirDateTime(sDate));
            oParameters.Add("schedule-reference", new Hl7.Fhir.Model.ResourceReference("Schedule/" + sNoteBookID));
            // With the default empty practitioner no practitioner reference is sent.
            if (!string.IsNullOrEmpty(sFHIRRefPractitioner))
                oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + sFHIRRefPractitioner));
            if (bTestingOnly)
            {
                Hl7.Fhir.Rest.FhirClient oClient = new Hl7.Fhir.Rest.FhirClient(FHIRBaseURL);
                try
                {
                    oClient.Settings.PreferredFormat = Hl7.Fhir.Rest.ResourceFormat.Json;
                    oClient.Settings.ParserSettings.PermissiveParsing = true;
                    oClient.Settings.Timeout = 60000;

                    UriBuilder oUri = new UriBuilder(FHIRBaseURL);
                    oUri.Path = "Appointment";
                    Hl7.Fhir.Model.Resource oResult = oClient.Operation(oUri.Uri, "findByGp", oParameters);
                    if (oResult is Hl7.Fhir.Model.Bundle)
                    {
                        var oXMLDoc = new XmlDocument();

                        var oXMLAmbulatori = oXMLDoc.CreateElement("AMBULATORI");
                        oXMLDoc.AppendChild(oXMLAmbulatori);
                        foreach (var oBundleEntry in (oResult as Hl7.Fhir.Model.Bundle).Entry)
                        {
                            if (oBundleEntry.Resource is Hl7.Fhir.Model.Location)
                            {
                                Hl7.Fhir.Model.Location oLocation = (Hl7.Fhir.Model.Location)oBundleEntry.Resource;
                                string sID = oLocation.Id;
                                string sName = oLocation.Name;

                                var oXMLAmbulatorio = oXMLDoc.CreateElement("AMBULATORIO");
                                oXMLAmbulatorio.SetAttribute("id", sID);
                                oXMLAmbulatorio.SetAttribute("descrizione", sName);
                                oXMLAmbulatori.AppendChild(oXMLAmbulatorio);
                            }
                        }

                        sXmlAfterXslt = oXMLDoc.InnerXml;
                    }
                    else
                    {
                        throw new Exception("Operation call must return a bundle resource");
                    }
                }
                catch (Exception ex)
                {
                    sXmlAfterXslt = ex.Message;
                }

            }

            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "Appointment/$findByGp";

            RestRequest request = new RestRequest();
            request.Method = Method.Post;
            sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
            request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sJSON = response.Content;

            sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Day view of medical/slots/agenda for the given date and calendar.
        /// </summary>
        public static string ListaSlotAgendaPerGiorno_WEBAPI(string sJWTToken, string sNoteBookID, string sDate, string sFHIRRefPractitioner = "")
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "ListaSlotAgendaPerGiorno";
            string sJSON = "";

            string sResource = @"medical/slots/agenda";

            var oParameters = new List<MParameter>();
            oParameters.AddParameter("calendarId", sNoteBookID, ParameterType.GetOrPost);
            oParameters.AddParameter("typeView", "day", ParameterType.GetOrPost);
            oParameters.AddParameter("date", sDate, ParameterType.GetOrPost);

            sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, oParameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);
            return sXmlAfterXslt;
        }

        public static string AggiungiAppuntamento(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("AggiungiAppuntamento"))
            {
                sXmlAfterXslt = AggiungiAppuntamento_FHIR(sJWTToken, sNoteBookID, sBookingXML);
            }
            else
            {
                sXmlAfterXslt = AggiungiAppuntamento_WEBAPI(sJWTToken, sNoteBookID, sBookingXML);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Books an existing slot with two FHIR calls. First, $holdByGp on the booking ID from the
        /// caller's XML, with no body. Then, for each Appointment in the returned Bundle, a
        /// $bookByGp call carrying patient, contact, service, practitioner, location and comment
        /// from the same XML. Each Appointment returned by a book call becomes an APPUNTAMENTO with
        /// id, id_agenda from the booking XML, and nota from the Appointment comment. If the hold
        /// Bundle has no Appointment, the result is an empty string.
        /// </summary>
        public static string AggiungiAppuntamento_FHIR(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            string sOperation = "AggiungiAppuntamento";
            string sJSON = "";

            bool bTestingOnly = false;

            var oXMLDoc = new XmlDocument();
            var oXMLBookings = oXMLDoc.CreateElement("APPUNTAMENTI");
            oXMLDoc.AppendChild(oXMLBookings);

            string sAction = "";

            // Deserialization runs before any request, so malformed booking XML throws without
            // contacting the server.
            FHIRBookingBean oBookingBean = GetFHIRBookingFromXML(sBookingXML);
            if (!bTestingOnly)
            {
                sAction = "Appointment/{BookingID}/$holdByGp";
                RestClient client1 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                request.Resource = sAction;
                // The BookingID from the caller's XML fills {BookingID} when the hold request
                // runs.
                request.AddUrlSegment("BookingID", oBookingBean.BookingID);
                request.RequestFormat = DataFormat.Json;
                RestResponse response = ExecuteRequest(ref client1, ref request, sAction, sOperation, "", true);

                HandleResponse(response);

                LogXMLRequestAndResponse(sAction, sOperation, "", client1, request, response, true);

                Hl7.Fhir.Serialization.FhirJsonParser oParser = new Hl7.Fhir.Serialization.FhirJsonParser();
                sJSON = response.Content;
                // A body that is not a Bundle throws from Parse; entries other than Appointment
                // are skipped.
                Hl7.Fhir.Model.Resource oBundleResult = oParser.Parse<Hl7.Fhir.Model.Bundle>(sJSON);
                foreach (var oBundleEntry in (oBundleResult as Hl7.Fhir.Model.Bundle).Entry)
                {
                    if (oBundleEntry.Resource is Hl7.Fhir.Model.Appointment)
                    {
                        Hl7.Fhir.Model.Appointment oAppointment = (Hl7.Fhir.Model.Appointment)oBundleEntry.Resource;
                        string sID = oAppointment.Id;

                        // The bean receives the held Appointment's ID before the book parameters
                        // are built; the book request reads BookingID again afterwards for its URL
                        // segment.
                        oBookingBean.SetID(sID);

                        Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
                        // The patient identifier is sent only when a code is present, under the
                        // fiscal-code identifier system. Email and sms are sent every time, even
                        // when empty.
                        if (!string.IsNullOrEmpty(oBookingBean.Code))
                        {
                            Hl7.Fhir.Model.Identifier oIdentifier = new Hl7.Fhir.Model.Identifier("http://hl7.it/sid/codiceFiscale", oBookingBean.Code);
                            oParameters.Add("patient-identifier", oIdentifier);
                        }

                        oParameters.Add("email", new Hl7.Fhir.Model.FhirString(oBookingBean.EMail));
                        oParameters.Add("sms", new Hl7.Fhir.Model.FhirString(oBookingBean.Phone));

                        Hl7.Fhir.Model.CodeableConcept oService = new Hl7.Fhir.Model.CodeableConcept();
                        Hl7.Fhir.Model.Coding oService2 = new Hl7.Fhir.Model.Coding();

                        oService2.System = "http://apiframework.dedalus.eu/fhir/CodeSystem/SCT-DefaultDomain-ServiceCategories";
                        // Category text uses the code#display form: A#B becomes code A with
                        // display B. A value with no # or with more than one # is sent whole as
                        // the code.
                        string[] aCategory = oBookingBean.Categories.Split('#');
                        if (aCategory.Length == 2)
                        {
                            oService2.Code = aCategory[0];
                            oService2.Display = aCategory[1];
                        }
                        else
                        {
                            oService2.Code = oBookingBean.Categories;
                        }
                        oService.Coding.Add(oService2);
                        oParameters.Add("service-category", oService);

                        // Services are separated by |, each in the code#display form used for the
                        // category. Empty pieces, such as the one after a trailing |, are skipped.
                        // Split returns at least one element, so service-Type is added every time,
                        // with no Coding at all when Services is empty.
                        string[] aServices = oBookingBean.Services.Split('|');
                        if (aServices.Length > 0)
                        {
                            Hl7.Fhir.Model.CodeableConcept oServices = new Hl7.Fhir.Model.CodeableConcept();
                            foreach (string sService in aServices)
                            {
                                if (sService != "")
                                {
                                    Hl7.Fhir.Model.Coding oServices2 = new Hl7.Fhir.Model.Coding();

                                    oServices2.System = "http://apiframework.dedalus.eu/fhir/CodeSystem/SCT-DefaultDomain-Services";
                                    string[] aService = sService.Split('#');
                                    if (aService.Length == 2)
                                    {
                                        oServices2.Code = aService[0];
                                        oServices2.Display = aService[1];
                                    }
                                    else
                                    {
                                        oServices2.Code = sService;
                                    }
                                    oServices.Coding.Add(oServices2);
                                }
                            }
                            oParameters.Add("service-Type", oServices);
                        }

                        // The practitioner follows the same id#display rule; a ResourceReference
                        // built with a second argument carries that text as its display.
                        string[] oPractitioner = oBookingBean.Practitioner.Split('#');
                        if (oPractitioner.Length == 2)
                        {
                            oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + oPractitioner[0], oPractitioner[1]));
                        }
                        else
                        {
                            oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + oBookingBean.Practitioner));
                        }

                        // The location reference is added only when the bean's Location is
                        // non-empty, again split on # into id and display.
                        if (oBookingBean.Location.Length > 0)
                        {
                            string[] aLocation = oBookingBean.Location.Split('#');
                            if (aLocation.Length == 2)
                            {
                                oParameters.Add("location-reference", new Hl7.Fhir.Model.ResourceReference("Location/" + aLocation[0], aLocation[1]));
                            }
                            else
                            {
                                oParameters.Add("location-reference", new Hl7.Fhir.Model.ResourceReference("Location/" + oBookingBean.Location));
                            }
                        }

                        oParameters.Add("comment", new Hl7.Fhir.Model.FhirString(oBookingBean.Note));

                        // Book call: same client, new request, Parameters as the body, and the URL
                        // segment taken from BookingID.
                        sAction = "Appointment/{BookingID}/$bookByGp";
                        request = new RestRequest();
                        request.Method = Method.Post;
                        request.Resource = sAction;
                        request.AddUrlSegment("BookingID", oBookingBean.BookingID);
                        sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
                        request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

                        response = ExecuteRequest(ref client1, ref request, sAction, sOperation, "", true);

                        HandleResponse(response);

                        LogXMLRequestAndResponse(sAction, sOperation, "", client1, request, response, true);

                        Hl7.Fhir.Serialization.FhirJsonParser oParser2 = new Hl7.Fhir.Serialization.FhirJsonParser();
                        sJSON = response.Content;
                        Hl7.Fhir.Model.Resource oBundleResult2 = oParser2.Parse<Hl7.Fhir.Model.Bundle>(sJSON);
                        foreach (var oBundleEntry2 in (oBundleResult2 as Hl7.Fhir.Model.Bundle).Entry)
                        {
                            if (oBundleEntry2.Resource is Hl7.Fhir.Model.Appointment)
                            {
                                Hl7.Fhir.Model.Appointment oAppointment2 = (Hl7.Fhir.Model.Appointment)oBundleEntry2.Resource;
                                string sID2 = oAppointment2.Id;
                                string sNote = oAppointment2.Comment;
                                string sCalendarID = oBookingBean.CalendarID;

                                var oXMLBooking = oXMLDoc.CreateElement("APPUNTAMENTO");
                                oXMLBooking.SetAttribute("id", sID2);
                                oXMLBooking.SetAttribute("id_agenda", sCalendarID);
                                oXMLBooking.SetAttribute("nota", sNote);
                                oXMLBookings.AppendChild(oXMLBooking);
                            }
                        }

                        sXmlAfterXslt = oXMLDoc.InnerXml;
                    }
                }
            }

            // sAction holds the last template used, the $bookByGp one if a book call was made and
            // the $holdByGp one otherwise, and it names the _MW file.
            LogXMLReturnedToMW(sAction, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Web API booking in two steps. First, POST medical/lock with the prepare JSON. Then, if
        /// the answer contains a bookingDTO, store its integer id in the bean and PUT
        /// medical/finalize with the finalize JSON. Only the finalize answer is converted; without
        /// a bookingDTO the result is an empty string.
        /// </summary>
        public static string AggiungiAppuntamento_WEBAPI(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "AggiungiAppuntamento";
            string sJSON = "";

            string sSubOperation = "Prepare";
            string sSubOperationPlusSub = "medical/lock";

            BookingBean oBookingBean = GetBookingFromXML(sBookingXML);

            string sJSONRequest = oBookingBean.GetJSON("Prepare");
            // The operation name AggiungiAppuntamentoPrepare makes MakePostRequest bind the JSON
            // to BookingPrepare; its log stem is
            // WEBAPI_AggiungiAppuntamentoPrepare_(medical_lock).
            sJSON = MakePostRequest(sJWTToken, sOperation + sSubOperation, "", sSubOperationPlusSub, sJSONRequest);

            dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);

            // A missing bookingDTO property reads as null on the dynamic JSON object and skips the
            // finalize step. An id that cannot convert to int makes the assignment below throw.
            if (jsonObj.bookingDTO != null)
            {
                int iID = jsonObj.bookingDTO.id;

                oBookingBean.SetID(iID);

                sSubOperation = "Finalize";
                sSubOperationPlusSub = "medical/finalize";
                sJSONRequest = oBookingBean.GetJSON("Finalize");
                // AggiungiAppuntamentoFinalize is one of MakePutRequest's listed cases, so this
                // PUT is actually sent.
                sJSON = MakePutRequest(sJWTToken, sOperation + sSubOperation, "", sSubOperationPlusSub, sJSONRequest);

                dynamic jsonObj2 = JsonConvert.DeserializeObject(sJSON);
                if (bNewBehavior)
                {
                    // The finalize answer uses the plain AggiungiAppuntamento stylesheet name, not
                    // one with a Finalize suffix.
                    sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
                }
            }

            // True is passed here, so this _MW file gets the FHIR prefix. Its resource part is
            // medical_finalize after a finalize step, or medical_lock when none was made.
            LogXMLReturnedToMW(sSubOperationPlusSub, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        public static string EliminaAppuntamento(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("EliminaAppuntamento"))
            {
                sXmlAfterXslt = EliminaAppuntamento_FHIR(sJWTToken, sNoteBookID, sBookingXML);
            }
            else
            {
                sXmlAfterXslt = EliminaAppuntamento_WEBAPI(sJWTToken, sNoteBookID, sBookingXML);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Cancels with a POST without body to Appointment/{BookingID}/$cancelByGp. The server's
        /// answer is not converted: the method returns an empty string whenever it returns, so
        /// callers learn of failures only through exceptions or GetLastError.
        /// </summary>
        public static string EliminaAppuntamento_FHIR(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            string sOperation = "EliminaAppuntamento";

            bool bTestingOnly = false;

            FHIRBookingBean oBookingBean = GetFHIRBookingFromXML(sBookingXML);

            if (!bTestingOnly)
            {
                RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

                string sResource = "Appointment/{BookingID}/$cancelByGp";

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                request.Resource = sResource;
                request.AddUrlSegment("BookingID", oBookingBean.BookingID);
                request.RequestFormat = DataFormat.Json;
                RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

                HandleResponse(response);

                LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

                string sContent = response.Content;

                LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Deletes medical/bookings/{ID} with the ID taken from the bean's Delete JSON. The
        /// stylesheet receives MakeDelRequest's status summary, not a server body.
        /// </summary>
        public static string EliminaAppuntamento_WEBAPI(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "EliminaAppuntamento";
            string sJSON = "";

            BookingBean oBookingBean = GetBookingFromXML(sBookingXML);

            string sResource = @"medical/bookings/{ID}";

            string sJSONRequest = oBookingBean.GetJSON("Delete");
            sJSON = MakeDelRequest(sJWTToken, sOperation, "", sResource, sJSONRequest);

            dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }

        public static string ModificaAppuntamento(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("ModificaAppuntamento"))
            {
                sXmlAfterXslt = ModificaAppuntamento_FHIR(sJWTToken, sNoteBookID, sBookingXML);
            }
            else
            {
                sXmlAfterXslt = ModificaAppuntamento_WEBAPI(sJWTToken, sNoteBookID, sBookingXML);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Sends the bean's note as the comment parameter to $updateByGp and lists each returned
        /// Appointment as an APPUNTAMENTO, the same element shape AggiungiAppuntamento_FHIR
        /// produces.
        /// </summary>
        public static string ModificaAppuntamento_FHIR(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            string sOperation = "ModificaAppuntamento";
            string sJSON = "";

            bool bTestingOnly = false;

            FHIRBookingBean oBookingBean = GetFHIRBookingFromXML(sBookingXML);

            var oXMLDoc = new XmlDocument();
            var oXMLBookings = oXMLDoc.CreateElement("APPUNTAMENTI");
            oXMLDoc.AppendChild(oXMLBookings);

            if (!bTestingOnly)
            {
                Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
                // The note is the only booking value put into the update parameters.
                oParameters.Add("comment", new Hl7.Fhir.Model.FhirString(oBookingBean.Note));

                RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

                string sResource = "Appointment/{BookingID}/$updateByGp";

                RestRequest request = new RestRequest();
                request.Method = Method.Post;
                request.RequestFormat = DataFormat.Json;
                request.Resource = sResource;
                request.AddUrlSegment("BookingID", oBookingBean.BookingID);
                sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
                request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

                RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

                HandleResponse(response);

                LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

                Hl7.Fhir.Serialization.FhirJsonParser oParser = new Hl7.Fhir.Serialization.FhirJsonParser();
                sJSON = response.Content;
                Hl7.Fhir.Model.Resource oBundleResult = oParser.Parse<Hl7.Fhir.Model.Bundle>(sJSON);
                foreach (var oBundleEntry in (oBundleResult as Hl7.Fhir.Model.Bundle).Entry)
                {
                    if (oBundleEntry.Resource is Hl7.Fhir.Model.Appointment)
                    {
                        Hl7.Fhir.Model.Appointment oAppointment = (Hl7.Fhir.Model.Appointment)oBundleEntry.Resource;
                        string sID = oAppointment.Id;
                        string sNote = oAppointment.Comment;
                        string sCalendarID = oBookingBean.CalendarID;

                        var oXMLBooking = oXMLDoc.CreateElement("APPUNTAMENTO");
                        oXMLBooking.SetAttribute("id", sID);
                        oXMLBooking.SetAttribute("id_agenda", sCalendarID);
                        oXMLBooking.SetAttribute("nota", sNote);
                        oXMLBookings.AppendChild(oXMLBooking);
                    }
                }

                sXmlAfterXslt = oXMLDoc.InnerXml;

                LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// PUT medical/finalize with the bean's Finalize JSON, which MakePutRequest binds to
        /// BookingFinalize before sending.
        /// </summary>
        public static string ModificaAppuntamento_WEBAPI(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "ModificaAppuntamento";
            string sJSON = "";

            BookingBean oBookingBean = GetBookingFromXML(sBookingXML);

            string sResource = @"medical/finalize";

            string sJSONRequest = oBookingBean.GetJSON("Finalize");
            sJSON = MakePutRequest(sJWTToken, sOperation, "", sResource, sJSONRequest);

            dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// FHIR path only; it returns an empty string when FHIR is off for this operation.
        /// </summary>
        public static string AggiungiAppuntamentoFuoriOrario(string sJWTToken, string sNoteBookID, string sBookingXML, string sFHIRRefPractitioner, string sUserCF)
        {
            string sXmlAfterXslt = "";

            if (IsFHIRMethod("AggiungiAppuntamentoFuoriOrario"))
            {
                sXmlAfterXslt = AggiungiAppuntamentoFuoriOrario_FHIR(sJWTToken, sNoteBookID, sBookingXML, sFHIRRefPractitioner, sUserCF);
            }

            return sXmlAfterXslt;

        }

        /// <summary>
        /// Books outside the schedule's slots with one POST to Appointment/$bookOutScheduleByGp.
        /// Start and end combine the bean's date with its start and end times. The user's fiscal
        /// code goes as practitioner-identifier, and the bean's practitioner is also sent as
        /// practitioner-reference. Returned Appointments become APPUNTAMENTO elements, as in
        /// AggiungiAppuntamento_FHIR.
        /// </summary>
        public static string AggiungiAppuntamentoFuoriOrario_FHIR(string sJWTToken, string sNoteBookID, string sBookingXML, string sFHIRRefPractitioner, string sUserCF)
        {
            string sXmlAfterXslt = "";
            string sOperation = "AggiungiAppuntamentoFuoriOrario";
            string sJSON = "";

            bool bTestingOnly = false;
            bool bWithPractitioner = false;

            FHIRBookingBean oBookingBean = GetFHIRBookingFromXML(sBookingXML);

            var oXMLDoc = new XmlDocument();
            var oXMLBookings = oXMLDoc.CreateElement("APPUNTAMENTI");
            oXMLDoc.AppendChild(oXMLBookings);

            Hl7.Fhir.Model.Parameters oParameters = new Hl7.Fhir.Model.Parameters();
            // DateTime.Parse reads the date, a space and the time under the current culture's
            // rules. Marking the value as Local makes FhirDateTime write it with the machine's UTC
            // offset.
            DateTime oDateTime = DateTime.Parse(oBookingBean.Date + " " + oBookingBean.TimeStart);
            oParameters.Add("start", new Hl7.Fhir.Model.FhirDateTime(DateTime.SpecifyKind(oDateTime, DateTimeKind.Local)));
            oDateTime = DateTime.Parse(oBookingBean.Date + " " + oBookingBean.TimeEnd);
            oParameters.Add("end", new Hl7.Fhir.Model.FhirDateTime(DateTime.SpecifyKind(oDateTime, DateTimeKind.Local)));
            oParameters.Add("schedule-reference", new Hl7.Fhir.Model.ResourceReference("Schedule/" + sNoteBookID));
            // The patient identifier is added even when the code is empty.
            Hl7.Fhir.Model.Identifier oIdentifier = new Hl7.Fhir.Model.Identifier("http://hl7.it/sid/codiceFiscale", oBookingBean.Code);
            oParameters.Add("patient-identifier", oIdentifier);
            // With the local switch false, the else branch runs: the user fiscal code is sent as
            // practitioner-identifier, and no comment parameter is added, so the bean's note is
            // not sent on this path.
            if (bWithPractitioner)
            {
                oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + sFHIRRefPractitioner));
                oParameters.Add("comment", new Hl7.Fhir.Model.FhirString(oBookingBean.Note));
            }
            else
            {
                oIdentifier = new Hl7.Fhir.Model.Identifier("http://hl7.it/sid/codiceFiscale", sUserCF);
                oParameters.Add("practitioner-identifier", oIdentifier);
            }
            oParameters.Add("email", new Hl7.Fhir.Model.FhirString(oBookingBean.EMail));
            oParameters.Add("sms", new Hl7.Fhir.Model.FhirString(oBookingBean.Phone));

            Hl7.Fhir.Model.CodeableConcept oService = new Hl7.Fhir.Model.CodeableConcept();
            Hl7.Fhir.Model.Coding oService2 = new Hl7.Fhir.Model.Coding();
            oService2.System = "http://apiframework.dedalus.eu/fhir/CodeSystem/SCT-DefaultDomain-ServiceCategories";
            // Category, services, practitioner and location follow the same code#display and |
            // rules as in AggiungiAppuntamento_FHIR.
            string[] aCategory = oBookingBean.Categories.Split('#');
            if (aCategory.Length == 2)
            {
                oService2.Code = aCategory[0];
                oService2.Display = aCategory[1];
            }
            else
            {
                oService2.Code = oBookingBean.Categories;
            }
            oService.Coding.Add(oService2);
            oParameters.Add("service-category", oService);

            string[] aServices = oBookingBean.Services.Split('|');
            if (aServices.Length > 0)
            {
                Hl7.Fhir.Model.CodeableConcept oServices = new Hl7.Fhir.Model.CodeableConcept();
                foreach (string sService in aServices)
                {
                    if (sService != "")
                    {
                        Hl7.Fhir.Model.Coding oServices2 = new Hl7.Fhir.Model.Coding();

                        oServices2.System = "http://apiframework.dedalus.eu/fhir/CodeSystem/SCT-DefaultDomain-Services";
                        string[] aService = sService.Split('#');
                        if (aService.Length == 2)
                        {
                            oServices2.Code = aService[0];
                            oServices2.Display = aService[1];
                        }
                        else
                        {
                            oServices2.Code = sService;
                        }
                        oServices.Coding.Add(oServices2);
                    }
                }
                oParameters.Add("service-Type", oServices);
            }

            string[] oPractitioner = oBookingBean.Practitioner.Split('#');
            if (oPractitioner.Length == 2)
            {
                oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + oPractitioner[0], oPractitioner[1]));
            }
            else
            {
                oParameters.Add("practitioner-reference", new Hl7.Fhir.Model.ResourceReference("Practitioner/" + oBookingBean.Practitioner));
            }

            if (oBookingBean.Location.Length > 0)
            {
                string[] aLocation = oBookingBean.Location.Split('#');
                if (aLocation.Length == 2)
                {
                    oParameters.Add("location-reference", new Hl7.Fhir.Model.ResourceReference("Location/" + aLocation[0], aLocation[1]));
                }
                else
                {
                    oParameters.Add("location-reference", new Hl7.Fhir.Model.ResourceReference("Location/" + oBookingBean.Location));
                }
            }

            if (!bTestingOnly)
            {
                RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

                RestRequest request = new RestRequest();
                request.Method = Method.Post;

                string sResource = "Appointment/$bookOutScheduleByGp";

                request.Resource = sResource;
                request.RequestFormat = DataFormat.Json;
                sJSON = Hl7.Fhir.Serialization.PocoSerializationExtensions.ToJson(oParameters);
                request.AddParameter("application/json", sJSON, ParameterType.RequestBody);

                RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

                HandleResponse(response);

                LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

                Hl7.Fhir.Serialization.FhirJsonParser oParser = new Hl7.Fhir.Serialization.FhirJsonParser();
                sJSON = response.Content;
                Hl7.Fhir.Model.Resource oBundleResult = oParser.Parse<Hl7.Fhir.Model.Bundle>(sJSON);
                foreach (var oBundleEntry in (oBundleResult as Hl7.Fhir.Model.Bundle).Entry)
                {
                    if (oBundleEntry.Resource is Hl7.Fhir.Model.Appointment)
                    {
                        Hl7.Fhir.Model.Appointment oAppointment = (Hl7.Fhir.Model.Appointment)oBundleEntry.Resource;
                        string sID = oAppointment.Id;
                        string sNote = oAppointment.Comment;
                        string sCalendarID = oBookingBean.CalendarID;

                        var oXMLBooking = oXMLDoc.CreateElement("APPUNTAMENTO");
                        oXMLBooking.SetAttribute("id", sID);
                        oXMLBooking.SetAttribute("id_agenda", sCalendarID);
                        oXMLBooking.SetAttribute("nota", sNote);
                        oXMLBookings.AppendChild(oXMLBooking);
                    }
                }

                // An answer with no Appointment leaves the empty APPUNTAMENTI root alone.
                sXmlAfterXslt = oXMLDoc.InnerXml;

                LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);
            }

            return sXmlAfterXslt;
        }



        /// <summary>
        /// Gated by the AggiungiAppuntamento entry of IsFHIRMethod, because URLTelevisita is not in
        /// that list. The third argument is passed on as the appointment ID.
        /// </summary>
        public static string URLTelevisita(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("AggiungiAppuntamento"))
            {
                sXmlAfterXslt = URLTelevisita_FHIR(sJWTToken, sNoteBookID, sBookingXML);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// POSTs without a body to the appointment's $getAppointmentMeetingUrl operation and
        /// returns the raw response body, with no XML conversion.
        /// </summary>
        public static string URLTelevisita_FHIR(string sJWTToken, string sNoteBookID, string sAppointmentID)
        {
            string sXmlAfterXslt = "";
            string sOperation = "URLTelevisita";

            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "Appointment/{AppointmentID}/$getAppointmentMeetingUrl";

            RestRequest request = new RestRequest(sResource, Method.Post); ;
            request.RequestFormat = DataFormat.Json;
            // {AppointmentID} is filled when the request runs; the log stem keeps the template.
            request.AddUrlSegment("AppointmentID", sAppointmentID);
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sXmlAfterXslt = response.Content;

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        public static string LeggiNotaDelGiorno(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("LeggiNotaDelGiorno"))
            {
                sXmlAfterXslt = LeggiNotaDelGiorno_FHIR(sJWTToken, sNoteBookID, sDate);
            }
            else
            {
                sXmlAfterXslt = LeggiNotaDelGiorno_WEBAPI(sJWTToken, sNoteBookID, sDate);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Same gp-api/DailyNotes query as DistribuzioneNotePerAgenda_FHIR, but start and end are
        /// both sDate, so only that day is requested. sDate is sent as given, with no format check.
        /// </summary>
        public static string LeggiNotaDelGiorno_FHIR(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            string sOperation = "LeggiNotaDelGiorno";

            RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

            string sResource = "gp-api/DailyNotes";
            RestRequest request = new RestRequest();
            request.Method = Method.Get;
            request.AddParameter("calendarId", sNoteBookID, ParameterType.GetOrPost);
            request.AddParameter("start", sDate, ParameterType.GetOrPost);
            request.AddParameter("end", sDate, ParameterType.GetOrPost);
            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

            HandleResponse(response);

            LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

            sXmlAfterXslt = ConvertResponseWithXSLT(response.Content, sOperation, "");

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Single-day form of the calendar-notes query: both range bounds are sDate.
        /// </summary>
        public static string LeggiNotaDelGiorno_WEBAPI(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "LeggiNotaDelGiorno";
            string sJSON = "";

            string sResource = @"medical/calendar-notes";

            var oParameters = new List<MParameter>();
            oParameters.AddParameter("calendarId.in", sNoteBookID, ParameterType.GetOrPost);
            oParameters.AddParameter("date.greaterThanOrEqual", sDate, ParameterType.GetOrPost);
            oParameters.AddParameter("date.lessThanOrEqual", sDate, ParameterType.GetOrPost);

            sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, oParameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }

            LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, false);

            return sXmlAfterXslt;
        }





        public static string AggiungiNotaDelGiorno(string sJWTToken, string sNoteBookID, string sDate, string sAnnotation)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("AggiungiNotaDelGiorno"))
            {
                sXmlAfterXslt = AggiungiNotaDelGiorno_FHIR(sJWTToken, sNoteBookID, sDate, sAnnotation);
            }
            else
            {
                sXmlAfterXslt = AggiungiNotaDelGiorno_WEBAPI(sJWTToken, sNoteBookID, sDate, sAnnotation);
            }
            return sXmlAfterXslt;
        }

        /// <summary>
        /// Posts the FHIRAnnotationBean insert JSON, built with an empty ID and the given date and
        /// text, as a raw application/json body to gp-api/DailyNotes, then converts the answer with
        /// the AggiungiNotaDelGiorno stylesheet.
        /// </summary>
        public static string AggiungiNotaDelGiorno_FHIR(string sJWTToken, string sNoteBookID, string sDate, string sAnnotation)
        {
            string sXmlAfterXslt = "";
            string sOperation = "AggiungiNotaDelGiorno";
            string sResource = "";

            bool bTestingOnly = false;

            FHIRAnnotationBean oAnnotationBean = new FHIRAnnotationBean(sNoteBookID, "", sDate, sAnnotation);
            string sJSONRequest = oAnnotationBean.GetJSON(FHIRAnnotationBean.FHIRAnnotationOperation.Insert);
            if (!bTestingOnly)
            {
                RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

                sResource = "gp-api/DailyNotes";
                var request = new RestRequest(sResource, Method.Post);
                request.AddParameter("application/json", sJSONRequest, ParameterType.RequestBody);
                request.RequestFormat = DataFormat.Json;
                RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

                HandleResponse(response);

                LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

                sXmlAfterXslt = ConvertResponseWithXSLT(response.Content, sOperation, "");

                LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// POST medical/calendar-notes; MakePostRequest binds the insert JSON to AnnotationInsert.
        /// The final XML is saved as AggiungiNotaDelGiorno_mw.xml, a name without the type prefix
        /// or resource that LogXMLReturnedToMW would add.
        /// </summary>
        public static string AggiungiNotaDelGiorno_WEBAPI(string sJWTToken, string sNoteBookID, string sDate, string sAnnotation)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "AggiungiNotaDelGiorno";
            string sJSON = "";

            string sResource = "medical/calendar-notes";

            AnnotationBean oAnnotationBean = new AnnotationBean(sNoteBookID, "", sDate, sAnnotation);

            string sJSONRequest = oAnnotationBean.GetJSON(AnnotationBean.AnnotationOperation.Insert);
            sJSON = MakePostRequest(sJWTToken, sOperation, "", sResource, sJSONRequest);

            dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);
            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }
            if (LogXML())
            {
                File.WriteAllText(TempPath + @"\Responses\" + sOperation.Replace("/", "_") + "_mw.xml", sXmlAfterXslt);
            }
            return sXmlAfterXslt;
        }

        public static string EliminaNotaDelGiorno(string sJWTToken, string sNoteBookID, string sAnnotationID)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("EliminaNotaDelGiorno"))
            {
                sXmlAfterXslt = EliminaNotaDelGiorno_FHIR(sJWTToken, sNoteBookID, sAnnotationID);
            }
            else
            {
                sXmlAfterXslt = EliminaNotaDelGiorno_WEBAPI(sJWTToken, sNoteBookID, sAnnotationID);
            }
            return sXmlAfterXslt;
        }

        /// <summary>
        /// DELETE gp-api/DailyNotes/{ID}, with the ID taken from the bean built from the given
        /// annotation ID; the answer goes through the EliminaNotaDelGiorno stylesheet.
        /// </summary>
        public static string EliminaNotaDelGiorno_FHIR(string sJWTToken, string sNoteBookID, string sAnnotationID)
        {
            string sXmlAfterXslt = "";
            string sOperation = "EliminaNotaDelGiorno";

            bool bTestingOnly = false;

            FHIRAnnotationBean oAnnotationBean = new FHIRAnnotationBean(sNoteBookID, sAnnotationID, "", "");
            if (!bTestingOnly)
            {
                RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

                string sResource = "gp-api/DailyNotes/{ID}";
                RestRequest request = new RestRequest(sResource, Method.Delete);
                request.Resource = sResource;
                // The ID's text form fills {ID} when the request runs.
                request.AddUrlSegment("ID", oAnnotationBean.ID.ToString());
                request.RequestFormat = DataFormat.Json;
                RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

                HandleResponse(response);

                LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

                sXmlAfterXslt = ConvertResponseWithXSLT(response.Content, sOperation, "");

                LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// Web API delete: the bean's Delete JSON supplies the id for medical/calendar-notes/{ID},
        /// and MakeDelRequest's status summary is what gets converted.
        /// </summary>
        public static string EliminaNotaDelGiorno_WEBAPI(string sJWTToken, string sNoteBookID, string sAnnotationID)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "EliminaNotaDelGiorno";
            string sJSON = "";

            string sResource = @"medical/calendar-notes/{ID}";

            AnnotationBean oAnnotationBean = new AnnotationBean(sNoteBookID, sAnnotationID, "", "");

            string sJSONRequest = oAnnotationBean.GetJSON(AnnotationBean.AnnotationOperation.Delete);
            sJSON = MakeDelRequest(sJWTToken, sOperation, "", sResource, sJSONRequest);

            dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);
            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }
            if (LogXML())
            {
                File.WriteAllText(TempPath + @"\Responses\" + sOperation.Replace("/", "_") + "_mw.xml", sXmlAfterXslt);
            }
            return sXmlAfterXslt;
        }

        public static string ModificaNotaDelGiorno(string sJWTToken, string sNoteBookID, string sAnnotationID, string sAnnotation)
        {
            string sXmlAfterXslt = "";
            if (IsFHIRMethod("ModificaNotaDelGiorno"))
            {
                sXmlAfterXslt = ModificaNotaDelGiorno_FHIR(sJWTToken, sNoteBookID, sAnnotationID, sAnnotation);
            }
            else
            {
                sXmlAfterXslt = ModificaNotaDelGiorno_WEBAPI(sJWTToken, sNoteBookID, sAnnotationID, sAnnotation);
            }
            return sXmlAfterXslt;
        }

        /// <summary>
        /// PUT of the bean's update JSON to gp-api/DailyNotes/{ID}; the answer goes through the
        /// ModificaNotaDelGiorno stylesheet.
        /// </summary>
        public static string ModificaNotaDelGiorno_FHIR(string sJWTToken, string sNoteBookID, string sAnnotationID, string sAnnotation)
        {
            string sXmlAfterXslt = "";
            string sOperation = "ModificaNotaDelGiorno";

            bool bTestingOnly = false;

            FHIRAnnotationBean oAnnotationBean = new FHIRAnnotationBean(sNoteBookID, sAnnotationID, "", sAnnotation);
            string sJSONRequest = oAnnotationBean.GetJSON(FHIRAnnotationBean.FHIRAnnotationOperation.Update);
            if (!bTestingOnly)
            {
                RestClient client2 = GetRestClient(FHIRBaseURL, sJWTToken, 60000);

                string sResource = "gp-api/DailyNotes/{ID}";
                RestRequest request = new RestRequest();
                request.Method = Method.Put;
                request.Resource = sResource;
                request.AddUrlSegment("ID", oAnnotationBean.ID.ToString());
                request.AddParameter("application/json", sJSONRequest, ParameterType.RequestBody);
                request.RequestFormat = DataFormat.Json;
                RestResponse response = ExecuteRequest(ref client2, ref request, sResource, sOperation, "", true);

                HandleResponse(response);

                LogXMLRequestAndResponse(sResource, sOperation, "", client2, request, response, true);

                sXmlAfterXslt = ConvertResponseWithXSLT(response.Content, sOperation, "");

                LogXMLReturnedToMW(sResource, sOperation, "", sXmlAfterXslt, true);
            }

            return sXmlAfterXslt;
        }

        /// <summary>
        /// PUT medical/calendar-notes; MakePutRequest binds this annotation JSON to
        /// BookingFinalize, so only members of that class are sent.
        /// </summary>
        public static string ModificaNotaDelGiorno_WEBAPI(string sJWTToken, string sNoteBookID, string sAnnotationID, string sAnnotation)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "ModificaNotaDelGiorno";
            string sJSON = "";

            string sResource = @"medical/calendar-notes";

            AnnotationBean oAnnotationBean = new AnnotationBean(sNoteBookID, sAnnotationID, "", sAnnotation);

            string sJSONRequest = oAnnotationBean.GetJSON(AnnotationBean.AnnotationOperation.Update);
            sJSON = MakePutRequest(sJWTToken, sOperation, "", sResource, sJSONRequest);

            dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);
            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }
            if (LogXML())
            {
                File.WriteAllText(TempPath + @"\Responses\" + sOperation.Replace("/", "_") + "_mw.xml", sXmlAfterXslt);
            }
            return sXmlAfterXslt;
        }
        #endregion

        #region JWT

        /// <summary>
        /// Decodes the token and reads its first extension_CodiceFiscale claim. A token equal to
        /// the fixed placeholder string maps to a fixed fiscal code instead of being decoded. The
        /// code, null when the claim is absent, is passed together with the token to
        /// GetFHIRIDFromFiscalCode. A string that is not a JWT makes the JwtSecurityToken
        /// constructor throw.
        /// </summary>
        public static string GetFHIRIDFromJWT(string sJWTToken)
        {
            string sFiscalCode = "";
            if (sJWTToken.Equals(@"@@@@@@@@@@@@@@@@"))
            {
                sFiscalCode = "TSTTST00A01H501X";
            }
            else
            {
                sFiscalCode = new JwtSecurityToken(sJWTToken).Claims?.FirstOrDefault(e => e.Type.Equals("extension_CodiceFiscale"))?.Value;
            }
            return GetFHIRIDFromFiscalCode(sFiscalCode, sJWTToken);
        }

        /// <summary>
        /// Web API only, since the name is not in the FHIR list, so the JSON2XML stylesheet is
        /// used. The notebook ID is part of the path, and the query runs from the first to the last
        /// day of sDate's month.
        /// </summary>
        public static string ListaAppuntamentiPerAgenda(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "ListaAppuntamentiPerAgenda";

            string sResource = @"medical/bookings/calendar/" + sNoteBookID; ;

            string sFirstDay = sDate.FirstDayOfMonth();
            string sLastDay = sDate.LastDayOfMonth();
            var oParameters = new List<MParameter>();
            oParameters.AddParameter("date.greaterThanOrEqual", sFirstDay, ParameterType.GetOrPost);
            oParameters.AddParameter("date.lessThanOrEqual", sLastDay, ParameterType.GetOrPost);

            string sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, oParameters);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }
            if (LogXML())
            {
                File.WriteAllText(TempPath + @"\Responses\" + sOperation.Replace("/", "_") + "_mw.xml", sXmlAfterXslt);
            }
            return sXmlAfterXslt;
        }

        /// <summary>
        /// MakePostRequest sends only for its two listed operation names. AggiungiAppuntamento is
        /// not one of them, so this overload makes no request and returns sXML unchanged.
        /// </summary>
        public static string AggiungiAppuntamento(string sJWTToken, string sSurgeryID, string sNoteBookID, string sXML)
        {
            string sResource = "AggiungiAppuntamento";
            string sSubOperation = @"medical/bookings";

            return MakePostRequest(sJWTToken, sResource, "", sSubOperation, sXML);
        }

        /// <summary>
        /// Plain GET of medical/surgeries that returns the JSON body, with no logging, XSLT or
        /// replay.
        /// </summary>
        public static string ListaAmbulatori_old(string sJWTToken)
        {
            string sResource = @"medical/surgeries";

            var client = GetRestClient(BASE_URL, sJWTToken, 60000);

            RestRequest request = new RestRequest();

            request.Resource = sResource;
            request.Method = Method.Get;
            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            var response = client.Execute(request);

            HandleResponse(response);

            return response.Content;
        }

        /// <summary>
        /// Path-segment form of the schedule query: surgery ID, month and date become segments, as
        /// in medical/calendars/bookings/S1/month/D. An empty sDate is replaced by today's date as
        /// yyyy-MM-dd. The answer goes through the ListaAgendePerAmbulatorio stylesheet.
        /// </summary>
        public static string ListaAgendePerAmbulatorio_old(string sJWTToken, string sSurgeryID, string sDate = "")
        {
            string sXmlAfterXslt = "";
            bool bNewBehavior = true;
            string sOperation = "ListaAgendePerAmbulatorio";

            string sResource = @"medical/calendars/bookings";
            if (sDate.Equals(""))
            {
                sDate = DateTime.Now.ToString("yyyy-MM-dd");
            }

            string sJSON = MakeGetRequest(sJWTToken, sOperation, "", sResource, sSurgeryID, "month", sDate);

            if (bNewBehavior)
            {
                sXmlAfterXslt = ConvertResponseWithXSLT(sJSON, sOperation, "");
            }
            else
            {

                dynamic jsonObj = JsonConvert.DeserializeObject(sJSON);

                var oXMLDoc = new XmlDocument();
                var oXMLAgende = oXMLDoc.CreateElement("AGENDE");
                oXMLDoc.AppendChild(oXMLAgende);
                for (int i = 0; i < jsonObj.Count; i++)
                {
                    string sID = jsonObj[i].calendarId;
                    string sDescrizione = jsonObj[i].calendarTitle;

                    if (oXMLDoc.SelectSingleNode("//Agenda[@id='" + sID + "']") == null)
                    {
                        var oXMLAgenda = oXMLDoc.CreateElement("Agenda");
                        oXMLAgenda.SetAttribute("id", sID);
                        oXMLAgenda.SetAttribute("descrizione", sDescrizione);
                        oXMLAgenda.SetAttribute("id_ambulatorio", sSurgeryID);
                        oXMLAgende.AppendChild(oXMLAgenda);
                    }
                }
                sXmlAfterXslt = oXMLDoc.InnerXml;
            }

            if (LogXML())
            {
                File.WriteAllText(TempPath + @"\Responses\" + sOperation.Replace("/", "_") + "_mw.xml", sXmlAfterXslt);
            }
            return sXmlAfterXslt;
        }

        /// <summary>
        /// Plain GET of the day view, with the surgery ID, day and date appended to the resource as
        /// segments; the body is returned as is, without logging.
        /// </summary>
        static public string ListaAgendePerAmbulatorio_old_old(string sJWTToken, string sSurgeryID, string sDate)
        {
            string sResource = @"medical/calendars/bookings/";

            var client = GetRestClient(BASE_URL, sJWTToken, 60000);

            RestRequest request = new RestRequest();
            request.Method = Method.Get;
            request.Resource = sResource;
            request.RequestFormat = DataFormat.Json;
            request.Resource = request.Resource + "/" + sSurgeryID;
            request.Resource += "/day";
            request.Resource = request.Resource + "/" + sDate;
            var response = client.Execute(request);

            HandleResponse(response);

            return response.Content;
        }

        #endregion

        #region "NOT IMPLEMENTED"
        /// <summary>
        /// Maps the operation, and for Operation also the user ID, to a fixed local file path, then
        /// returns that file's text. An unknown operation or user leaves the path empty, and
        /// File.Exists is false for an empty path, so the result is then an empty string.
        /// </summary>
        static public string ElencoMessaggiCloud(string sUserID, string sOperation)
        {
            string sResource = "";

            switch (sOperation)
            {
                case "AgendaCloudSelected":
                    sResource = @"D:\Jira\MWIN-9004\messaggi\message_00011_agendacloudselected_all.xml";
                    break;
                case "Start":
                    sResource = BasePath + @"\messaggi\msg_A.xml";
                    break;
                case "Operation":
                    switch (sUserID)
                    {
                        case "RF6MQ7B":
                            sResource = @"D:\Jira\MWIN-9004\messaggi\message_00002_operation_bravo.xml";
                            break;
                        case "P5SRTVJ":
                            sResource = @"D:\Jira\MWIN-9004\messaggi\message_00003_operation_charlie.xml";
                            break;
                        case "Y3YY5NA":
                            sResource = @"D:\Jira\MWIN-9004\messaggi\message_00002_operation_delta.xml";
                            break;
                        case "X5KMTRF":
                            sResource = @"D:\Jira\MWIN-9004\messaggi\message_00005_operation_echo.xml";
                            break;
                        default:
                            sResource = "";
                            break;
                    }
                    break;
            }

            if (File.Exists(sResource))
            {
                return File.ReadAllText(sResource);
            }
            else
            {
                return "";
            }

        }
        #endregion
    }
}
