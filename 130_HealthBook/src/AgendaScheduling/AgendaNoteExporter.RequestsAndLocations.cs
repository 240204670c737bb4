/*
 * Sends REST requests to outside services and hands the answers back as strings: a patient delete
 * call returns a JSON status summary, and a location query returns FHIR Location ids and names as
 * XML. ExecuteOrLoadFromFile either runs the HTTP call or, in one configured mode, rebuilds the
 * response from a file under the log directory, so callers get a RestResponse either way. Failures
 * go into the shared static field ex4abTThaf, through CaptureError or a parse catch, and
 * GetLastError reads it back. ResolveTemplate fills placeholders in a configured string.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Xml;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using Sylenor.FascicoloSanitario.Manager;
using DAO;
using Newtonsoft.Json;
using RestSharp;
using System.Web;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using Microsoft.IdentityModel.Tokens;

namespace AgendaScheduling
{
    static partial class AgendaNoteExporter
    {
        /// <summary>
        /// Issues a DELETE on the resource template and fills one URL segment with patientId, which
        /// is read from the json argument. The response body is dropped, and only the status and
        /// error fields come back, serialized as a new JSON object.
        /// </summary>
        static string SendPatientRequest(string token, string operation, string detail, string resource, string json)
        {
            var apiclient = CreateClient(StringTable.Decoder.B39Pl1jCsE(1539502898 ^ 1539473944), token, 60*1000);
            var request = new RestRequest(resource, Method.Delete);
            // With dynamic access to the parsed JSON, a missing patientId property gives null and
            // causes no error at this point.
            dynamic jo = JsonConvert.DeserializeObject(json);
            string patientId = jo.patientId;
            request.Resource = resource;
            request.AddUrlSegment(StringTable.Decoder.B39Pl1jCsE(-1073676704 << 2 ^ 231510), patientId);
            request.RequestFormat = DataFormat.Json;
            var xftbresp = apiclient.Execute(request);
            // Records any transport error message before the summary is built, so GetLastError
            // agrees with the ErrorMessage in the returned JSON.
            CaptureError(xftbresp, false);
           
            json = JsonConvert.SerializeObject(new { StatusCode = xftbresp.StatusCode, StatusDescription = xftbresp.StatusDescription, ResponseStatus = xftbresp.ResponseStatus, ErrorMessage = xftbresp.ErrorMessage, ErrorException = xftbresp.ErrorException }); ;
            TraceExchange(resource, operation, detail, apiclient, request, xftbresp, false);
            return json;
           
        }

        /// <summary>
        /// Gives the caller a RestResponse from one of two sources. In live mode the client
        /// executes the request and the call is timed. In replay mode a saved text file is parsed
        /// instead. The ref parameters are not reassigned here.
        /// </summary>
        static RestResponse ExecuteOrLoadFromFile(ref RestClient client, ref RestRequest request, string resource, string operation, string detail, bool alternate)
        {
            RestResponse response = null;
            // The configured mode is compared against one fixed value, ignoring case; only a match
            // selects file replay, and any other value, including null, makes the live call.
            string mode = (string)(DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(StringTable.Decoder.B39Pl1jCsE(unchecked(1880781389 + 1452946474) ^ -961223687), StringTable.Decoder.B39Pl1jCsE(461650575 ^ -1320476316 ^ -1429244395)));
            string elapsed = "";
           
            if (!StringTable.Decoder.B39Pl1jCsE(554331307 ^ 554324883).Equals(mode, StringComparison.OrdinalIgnoreCase))
            {
                CurrentSession?.LogLine(StringTable.Decoder.B39Pl1jCsE(490411347 ^ 490431629) + operation + StringTable.Decoder.B39Pl1jCsE(unchecked(1214363267 + 681959485) ^ 1896342722), HealthBook.SalutePersonale.DebugLevel.Info);
                Stopwatch sw1 = new Stopwatch();
                sw1.Start();
                response = client.Execute(request);
                sw1.Stop();
                // Elapsed is set only in live mode, so the closing log line shows an empty time
                // for replayed responses.
                elapsed = sw1.ElapsedMilliseconds.ToString();
            }
            else
            {
                string fileKey = "";
                // The file key is operation alone when detail is empty; for example operation "A"
                // with detail "B" gives "A", a fixed separator, then "B".
                if (string.IsNullOrEmpty(detail))
                {
                    fileKey = operation;
                }
                else
                {
                    fileKey = operation + StringTable.Decoder.B39Pl1jCsE(1215330914 << 2 ^ 566352164) + detail;
                }
                response = new RestResponse();
               
                // The alternate flag picks one of two fixed name parts, so the two kinds of caller
                // read from different files.
                string suffix = alternate == true ? StringTable.Decoder.B39Pl1jCsE(unchecked(166453038 + 347876605) ^ 514351743) : StringTable.Decoder.B39Pl1jCsE(-704957389 ^ -704947593);
                // The path is the log directory, fixed parts, the suffix, the file key, and the
                // resource with one character swapped for another, then a fixed ending.
                string filePath = unchecked(GetLogDirectory() + StringTable.Decoder.B39Pl1jCsE(-1559449280 - -1404393074 ^ -155031222) + suffix +
                    StringTable.Decoder.B39Pl1jCsE(-909020705 - 2057826855 ^ 1328107284) + fileKey + StringTable.Decoder.B39Pl1jCsE(-1372061266 << 2 ^ -1193252672) + resource.Replace(StringTable.Decoder.B39Pl1jCsE(2023890449 ^ 2023907187), StringTable.Decoder.B39Pl1jCsE(-1158750469 ^ -1158746537)) + StringTable.Decoder.B39Pl1jCsE(-285917766 << 4 ^ -279726816));

                CurrentSession?.LogLine(StringTable.Decoder.B39Pl1jCsE(-1701807710 >> 5 ^ -53153261) + operation + StringTable.Decoder.B39Pl1jCsE(unchecked(1423222305 + 1463352010) ^ -1408380175) + filePath, HealthBook.SalutePersonale.DebugLevel.Info);
                string[] text = File.ReadAllLines(filePath);
                StringBuilder responseText = new StringBuilder();
                // Starts at index 3 so the three header lines are kept out of the body.
                for (int i = 3; i < text.Length; i++)
                {
                    responseText.AppendLine(text[i]);
                }
                response.ResponseUri = new System.Uri(text[0]);
                // Enum.Parse accepts either the member name or its number, so "OK" and "200" both
                // give HttpStatusCode.OK.
                response.StatusCode = (System.Net.HttpStatusCode)Enum.Parse(typeof(System.Net.HttpStatusCode), text[1]);
                response.ErrorMessage = text[2];
                response.Content = responseText.ToString();
            }

            CurrentSession?.LogLine(StringTable.Decoder.B39Pl1jCsE(-1776483021 ^ -1776454419) + operation + StringTable.Decoder.B39Pl1jCsE(unchecked(-1971464976 - -1386983790) ^ -584453116) + elapsed + StringTable.Decoder.B39Pl1jCsE(-1830299063 ^ -1830311879), HealthBook.SalutePersonale.DebugLevel.Info);
            return response;
        }

        static string BuildEndpoint(string patientData, string organizationCode, string mpiUrl, params string[] aParams)
        {
            string sReturn = "";


            return sReturn;

        }


        /// <summary>
        /// Overwrites the shared error only when the response carries an exception; otherwise the
        /// earlier value is kept, so GetLastError can still show an older failure.
        /// </summary>
        static void CaptureError(RestResponse response, bool showConsole)
        {
            if (response.ErrorException != null)
            {
                ex4abTThaf = response.ErrorMessage;
            }
        }


        /// <summary>
        /// Reads a configured template and, when it is empty, builds one from three fixed parts.
        /// Placeholders are then replaced with url, organization and mpi, in that order.
        /// </summary>
        public static string ResolveTemplate(string id, string organization, string mpi, string url)
        {
            string path = string.Empty;
            path = (string)DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", StringTable.Decoder.B39Pl1jCsE(-1309053638 ^ -1309073600));

            if (string.IsNullOrEmpty(path))
            {
                string[] aFileConfig = { StringTable.Decoder.B39Pl1jCsE(-430073508 ^ -430052454), StringTable.Decoder.B39Pl1jCsE(258907120 ^ 258926832), StringTable.Decoder.B39Pl1jCsE(2051291203 << 4 ^ -1539049710) };
                // Joins the three fallback parts with two fixed separators.
                path = aFileConfig[0] + StringTable.Decoder.B39Pl1jCsE(unchecked(907014133 - 440495409) ^ 466535334) + aFileConfig[1] + StringTable.Decoder.B39Pl1jCsE(-1768291082 ^ -1768284044) + aFileConfig[2];
            }

            // parametri dinamici passati dal sistema 
            path = path.Replace(StringTable.Decoder.B39Pl1jCsE(unchecked(1784443307 - -322798168) ^ 2107213749), url);
            path = path.Replace(StringTable.Decoder.B39Pl1jCsE(-252452002 ^ -252473202), organization);
            // String.Replace with a null new value removes the placeholder instead of throwing.
            path = path.Replace(StringTable.Decoder.B39Pl1jCsE(unchecked(-(1858693731)) ^ -1858673049), mpi);

            return path;
        }

        /// <summary>
        /// Returns whatever CaptureError or the Bundle parse catch stored last; successful calls do
        /// not clear it.
        /// </summary>
        public static string GetLastError()
        {
            return ex4abTThaf;
        }


        /// <summary>
        /// A configured-list check picks the FHIR location query; otherwise the result comes from
        /// RunQueryAsXml with the token alone, and both organization and practitioner are ignored.
        /// </summary>
        public static string ListaAmbulatori(string sJWTToken, string sFHIRRefOrganization = "", string sFHIRRefPractitioner = "")
        {
            string sReturn = "";
            if (IsInConfiguredList(StringTable.Decoder.B39Pl1jCsE(unchecked(-(-928607522)) ^ 928590730)))
            {
                sReturn = ListLocationsAsXml(sJWTToken, sFHIRRefOrganization, sFHIRRefPractitioner);
            }
            else
            {
                sReturn = RunQueryAsXml(sJWTToken);
            }

            return sReturn;
        }



        /// <summary>
        /// Posts a FHIR Parameters body holding organization and practitioner references and parses
        /// the reply as a Bundle. It writes one child element per Location entry under a single
        /// root element and returns the document as a string.
        /// </summary>
        public static string ListLocationsAsXml(string jwtToken, string organizationRef, string practitionerRef)
        {
            string sReturn = "";

            string sUrlApi = StringTable.Decoder.B39Pl1jCsE(1098082556 ^ 1098067540);
            string sPayload = "";

            XmlDocument xmlReq = new XmlDocument();
            XmlElement xmlElem = xmlReq.CreateElement(StringTable.Decoder.B39Pl1jCsE(-318528544 ^ -318515212));
            xmlReq.AppendChild(xmlElem);

            Parameters parameters = new Parameters();
            // Each reference is a fixed prefix followed by the caller's value; empty defaults give
            // just the prefix.
            parameters.Add(StringTable.Decoder.B39Pl1jCsE(836461355 ^ 836441863), new ResourceReference(StringTable.Decoder.B39Pl1jCsE(1008215846 ^ 1008227194) + organizationRef));
            parameters.Add(StringTable.Decoder.B39Pl1jCsE(-286922840 ^ 682494447 ^ -968123843), new ResourceReference(StringTable.Decoder.B39Pl1jCsE(-1532275367 ^ -1532288525) + practitionerRef));

            var apiClient = CreateClient(W1Has0bI6Q, jwtToken, 60 * 1000);
            string method = StringTable.Decoder.B39Pl1jCsE(unchecked(-1020872468 - 1324667192) ^ 1949405900);
            RestRequest request = new RestRequest();
            request.Method = Method.Post;

            sPayload = parameters.ToJson();
            request.AddParameter(StringTable.Decoder.B39Pl1jCsE(-1855731839 ^ -70399614 ^ 1789810381), sPayload, ParameterType.RequestBody);
            request.Resource = method;
            request.RequestFormat = DataFormat.Json;

            // The method string is passed as the resource and sUrlApi as the operation, so in
            // replay mode sUrlApi alone forms the file key, because detail is empty.
            var response = ExecuteOrLoadFromFile(ref apiClient, ref request, method, sUrlApi, "", true);
            CaptureError(response, false);
            TraceExchange(method, sUrlApi, "", apiClient, request, response, true);

            Hl7.Fhir.Serialization.FhirJsonParser jp = new Hl7.Fhir.Serialization.FhirJsonParser();
            sPayload = response.Content;
            // When the content is not a valid Bundle, for example when the call failed and
            // returned an error body or nothing, the parse error is stored and an empty string
            // is returned.
            Bundle bundle;
            try
            {
                bundle = jp.Parse<Bundle>(sPayload);
            }
            catch (System.Exception ex)
            {
                ex4abTThaf = ex.Message;
                return sReturn;
            }
            // Entries that are not Location resources are skipped. A bundle with no locations
            // gives a document holding only the root element.
            foreach (var entry in bundle.Entry)
            {
                if (entry.Resource is Location)
                {
                    Location org = (Location)entry.Resource;
                    string idLoc = org.Id;
                    string name = org.Name;
                    XmlElement elements = xmlReq.CreateElement(StringTable.Decoder.B39Pl1jCsE(1098082556 ^ 1098062868));
                    elements.SetAttribute(StringTable.Decoder.B39Pl1jCsE(-653526454 >> 6 ^ -10212035), idLoc);
                    elements.SetAttribute(StringTable.Decoder.B39Pl1jCsE(-1104626195 ^ -1104623377), name);
                    xmlElem.AppendChild(elements);
                }
            }

            // InnerXml returns the markup without an XML declaration.
            sReturn = xmlReq.InnerXml;

            // Writes the final XML to the log under the same method and operation names used for
            // tracing.
            WriteLogFile(method, sUrlApi, "", sReturn, true);

            return sReturn;
        }
    }
}
