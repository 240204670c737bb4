/*
 * Routes daily-note operations (read, add, delete, update) for a notebook to one of two paths: a
 * REST call built here with RestSharp, or a legacy helper. Each dispatcher picks the path by
 * passing the operation's Invoke_ key to IsInConfiguredList. The REST variants build a client from
 * W1Has0bI6Q and the JWT, shape a request, and then call ExecuteOrLoadFromFile, CaptureError and
 * X8hdgun0vd in that order. Except in DropAnnotationFhir, the content then passes through
 * TransformResponse before WriteLogFile. The legacy variants serialize a bean to JSON or collect
 * named parameters, and hand them with a uri_ key to shared sender helpers. Alongside these sit a
 * canned-response lookup, FHIR ID extraction from a JWT, an agenda appointment listing,
 * appointment creation and a server metadata request.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

using System.Xml.XPath;
using System.Web;
using System.Net.Sockets;
using System.Linq;

using Logger;
using Logger.DTO;
using Logger.LogManager;
using Logger.ParameterManager;

using Allegati;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Net.Http;

using System.IdentityModel.Tokens.Jwt;
using System.Collections.Concurrent;

using ParameterModels;

namespace AgendaScheduling
{
    static partial class AgendaNoteExporter{

        /// <summary>
        /// Sends a POST with no body whose path is the annotation ID alone. Unlike the other REST
        /// calls here, it returns response.Content as received instead of passing it through
        /// TransformResponse.
        /// </summary>
        public static string DropAnnotationFhir(string sJWTToken, string sNoteBookID, string sAnnotationID)
        {
            
            string sResult = "";
            string sMethod = "Invoke_dropAnnotationFHIRCloud";
            // The client comes from CreateClient with the W1Has0bI6Q base and the caller's JWT.
            // Each request path below is a resource relative to that client.
            var client = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
            var sResource = ("{annotation_id}");
            var request = new RestSharp.RestRequest(sResource, RestSharp.Method.Post);
            request.RequestFormat = RestSharp.DataFormat.Json;
            // With sAnnotationID abc, the resource {annotation_id} becomes abc.
            request.AddUrlSegment("annotation_id", sAnnotationID); // replaces matching token in request.Resource
            // Client and request are passed by ref, so ExecuteOrLoadFromFile may replace either
            // one. Every later call in this method uses whatever the variables hold on return, and
            // the same holds in the other REST variants.
            RestSharp.RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, sResource, sMethod, "", true);
            CaptureError(response, false);
           
            X8hdgun0vd(sResource, sMethod, "", client, request, response, true);
            sResult = response.Content;
            WriteLogFile(sResource, sMethod, "", sResult, true);

            return sResult;

        }
        
        /// <summary>
        /// Both variants use Invoke_readAnnotationForDate as sMethod, and that same key decides
        /// which one runs. The three dispatchers below follow this pattern with their own keys.
        /// </summary>
        public static string LeggiNotaDelGiorno(string sJWTToken, string sNoteBookID, string sDate)
        {
            String result = "";
            if (IsInConfiguredList("Invoke_readAnnotationForDate")) { result = ReadDailyNoteFhir(sJWTToken, sNoteBookID, sDate); }
            else { result = ReadDailyNoteLegacy(sJWTToken, sNoteBookID, sDate); }
            return result;
        }

        public static string ReadDailyNoteFhir(string sJWTToken, string sNoteBookID, string sDate)
        {

            string sResult = "";
            string sMethod = "Invoke_readAnnotationForDate";
            var client = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
            var sResource = ("{body}");
            var request = new RestSharp.RestRequest();
            request.Method = RestSharp.Method.Get;
            
            // On a GET, RestSharp sends GetOrPost parameters as the query string. With sNoteBookID
            // 7 and sDate D, the query carries patient_id=7, date=D and date-time=D, so one date
            // fills both keys.
            request.AddParameter("patient_id", sNoteBookID, RestSharp.ParameterType.GetOrPost);
            request.AddParameter("date", sDate, RestSharp.ParameterType.GetOrPost);
            request.AddParameter("date-time", sDate, RestSharp.ParameterType.GetOrPost);
            request.Resource = sResource;
            request.RequestFormat = RestSharp.DataFormat.Json;

            RestSharp.RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, sResource, sMethod, "", true);
            CaptureError(response, false);
            X8hdgun0vd(sResource, sMethod, "", client, request, response, true);
            sResult = TransformResponse(response.Content, sMethod, "");
            
            WriteLogFile(sResource, sMethod, "", sResult, true);
            return sResult;
        }
        
        /// <summary>
        /// In the legacy read, the notebook goes out as id rather than patient_id. The parameter
        /// list goes with the uri_readAnnotationForDate key to GUba7GGUEC, and TransformResponse
        /// then shapes the text it returns.
        /// </summary>
        public static string ReadDailyNoteLegacy(string sJWTToken, string sNoteBookID, string sDate)
        {

            string sResult = "";
            int iProceed = 1;
            string sMethod = "Invoke_readAnnotationForDate";
            string sOperationURI = "uri_readAnnotationForDate";
            List<NamedValueRecord> parameters = new List<NamedValueRecord>();
            AddRequestParameter(parameters, "id", sNoteBookID, RestSharp.ParameterType.GetOrPost);
            AddRequestParameter(parameters, "date", sDate, RestSharp.ParameterType.GetOrPost);
            AddRequestParameter(parameters, "date-time", sDate, RestSharp.ParameterType.GetOrPost);
            

            String sResponse =
                GUba7GGUEC(sJWTToken, sMethod, "", sOperationURI, parameters);

            if (iProceed != 0)
            {
                sResult = TransformResponse(sResponse, sMethod, "");
            }
            // The last WriteLogFile argument is false here, where every REST path passes true.
            WriteLogFile(sOperationURI, sMethod, "", sResult, false);

            return sResult;
        }
        
        public static string AggiungiNotaDelGiorno(string sJWTToken, string sNoteBookID, string sDate, string sAnnotation)
        {
            string result = "";
            if (IsInConfiguredList("Invoke_createAnnotation")) { result = InsertDailyNoteFhir(sJWTToken, sNoteBookID, sDate, sAnnotation); }
            else { result = InsertDailyNoteLegacy(sJWTToken, sNoteBookID, sDate, sAnnotation); }
            return result;
        }
        
        /// <summary>
        /// Builds the body from a FHIRAnnotationBean with the annotation ID left empty. The bean's
        /// Insert JSON is then POSTed.
        /// </summary>
        public static string InsertDailyNoteFhir(String sJWTToken, String sNoteBookID, String sDate, String sAnnotation)
        {

            string sResult = "";
            string sMethod = "Invoke_createAnnotation";
            int iErrorCode = 0;
            
            HealthBook.FHIRAnnotationBean annotation = new HealthBook.FHIRAnnotationBean(sNoteBookID, "", sDate, sAnnotation);
            string sBody = annotation.GetJSON(HealthBook.FHIRAnnotationBean.FHIRAnnotationOperation.Insert);

            if (iErrorCode == 0)
            {
                var client = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
                var sResource = ("{body}");
                var request = new RestSharp.RestRequest(sResource, RestSharp.Method.Post);
                // A RequestBody parameter named application/json makes RestSharp send sBody as the
                // body with that content type.
                request.AddParameter("application/json", sBody, RestSharp.ParameterType.RequestBody);
                request.RequestFormat = RestSharp.DataFormat.Json;

                RestSharp.RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, sResource, sMethod, "", true);

                CaptureError(response, false);

                X8hdgun0vd(sResource, sMethod, "", client, request, response, true);
                sResult = TransformResponse(response.Content, sMethod, "");

                WriteLogFile(sResource, sMethod, "", sResult, true);
            }

            return sResult;
        }
        
        /// <summary>
        /// The legacy insert serializes the non-FHIR AnnotationBean with its Insert operation and
        /// sends it through QI9aKTSkus under uri_createAnnotation.
        /// </summary>
        public static string InsertDailyNoteLegacy(String sJWTToken, String sNoteBookID, String sDate, String sAnnotation)
        {

            string sResult = "";
            int iProceed = 1;
            string sMethod = "Invoke_createAnnotation";
            string sOperationURI = "uri_createAnnotation";

            HealthBook.AnnotationBean annotation = new HealthBook.AnnotationBean(sNoteBookID, "", sDate, sAnnotation);
            string sBody = annotation.GetJSON(HealthBook.AnnotationBean.AnnotationOperation.Insert);

            string sResponse = QI9aKTSkus(sJWTToken, sMethod, "", sOperationURI, sBody);
            Newtonsoft.Json.JsonConvert.DeserializeObject(sResponse);


            if (iProceed != 0)
            {
                sResult = TransformResponse(sResponse, sMethod, "");
            }

            // When logging is on, the transformed result overwrites one fixed file per operation.
            // For Invoke_createAnnotation the file is
            // AggiungiNotaDelGiorno_ServiceResponse_createAnnotation__Return.txt, and the double
            // underscore comes from the empty literal between the two separators.
            if (IsLoggingEnabled())
            {
                File.WriteAllText(GetLogDirectory() + "\\AggiungiNotaDelGiorno_ServiceResponse_" + sMethod.Replace("Invoke_", "") + "_" + "_Return.txt", sResult);
            }

            return sResult;
        }
        
        public static string EliminaNotaDelGiorno(string sJWTToken, string sNoteBookID, string sAnnotationID)
        {
            String result = "";
            if (IsInConfiguredList("Invoke_deleteAnnotation")) { result = DeleteDailyNoteFhir(sJWTToken, sNoteBookID, sAnnotationID); }
            else { result = DeleteDailyNoteLegacy(sJWTToken, sNoteBookID, sAnnotationID); }
            return result;
        }
        
        /// <summary>
        /// The DELETE path segment comes from annotation.ID of a bean built from sAnnotationID, not
        /// from sAnnotationID directly, so the bean's handling of that value decides the path. No
        /// body is sent.
        /// </summary>
        public static string DeleteDailyNoteFhir(String sJWTToken, String sNoteBookID, String sAnnotationID)
        {

            string sResult = "";
            string sMethod = "Invoke_deleteAnnotation";
            int iErrorCode = 0;
            
            HealthBook.FHIRAnnotationBean annotation = new HealthBook.FHIRAnnotationBean(sNoteBookID, sAnnotationID, "", "");

            if (iErrorCode == 0)
            {
                var client = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
                var sResource = ("{annotation_id}");
                var request = new RestSharp.RestRequest();
                request.Method = RestSharp.Method.Delete;
                request.Resource = sResource;
                request.AddUrlSegment("annotation_id", annotation.ID.ToString()); // replaces matching token in request.Resource
                request.RequestFormat = RestSharp.DataFormat.Json;

                RestSharp.RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, sResource, sMethod, "", true);

                CaptureError(response, false);

                X8hdgun0vd(sResource, sMethod, "", client, request, response, true);
                sResult = TransformResponse(response.Content, sMethod, "");

                WriteLogFile(sResource, sMethod, "", sResult, true);
            }

            return sResult;
        }
        
        /// <summary>
        /// Unlike the REST delete, this sends a body: the Delete JSON of an AnnotationBean, passed
        /// to PrXadaN0P5 under uri_deleteAnnotation.
        /// </summary>
        public static string DeleteDailyNoteLegacy(String sJWTToken, String sNoteBookID, String sAnnotationID)
        {

            string sResult = "";
            int iProceed = 1;
            string sMethod = "Invoke_deleteAnnotation";
            string sOperationURI = "uri_deleteAnnotation";

            HealthBook.AnnotationBean annotation = new HealthBook.AnnotationBean(sNoteBookID, sAnnotationID, "", "");
            string sBody = annotation.GetJSON(HealthBook.AnnotationBean.AnnotationOperation.Delete);

            string sResponse = PrXadaN0P5(sJWTToken, sMethod, "", sOperationURI, sBody);
            Newtonsoft.Json.JsonConvert.DeserializeObject(sResponse);


            if (iProceed != 0)
            {
                sResult = TransformResponse(sResponse, sMethod, "");
            }

            if (IsLoggingEnabled())
            {
                // For Invoke_deleteAnnotation the file is
                // EliminaNotaDelGiorno_ServiceResponse_deleteAnnotation__Return.txt, overwritten
                // on each logged call.
                File.WriteAllText(GetLogDirectory() + "\\EliminaNotaDelGiorno_ServiceResponse_" + sMethod.Replace("Invoke_", "") + "_" + "_Return.txt", sResult);
            }

            return sResult;
        }
        
        public static string ModificaNotaDelGiorno(string sJWTToken, string sNoteBookID, string sAnnotationID, string sAnnotation)
        {

            String result = "";
            if (IsInConfiguredList("Invoke_updateAnnotation")) { result = UpdateDailyNoteFhir(sJWTToken, sNoteBookID, sAnnotationID, sAnnotation); }
            else { result = UpdateDailyNoteLegacy(sJWTToken, sNoteBookID, sAnnotationID, sAnnotation); }


            return result;
        }
        
        /// <summary>
        /// Sends a PUT to the path given by the bean's ID, carrying the bean's Update JSON with the
        /// new text. The bean's date slot is passed empty.
        /// </summary>
        public static string UpdateDailyNoteFhir(String sJWTToken, String sNoteBookID, String sAnnotationID, String sAnnotation)
        {

            string sResult = "";
            string sMethod = "Invoke_updateAnnotation";
            int iErrorCode = 0;

            HealthBook.FHIRAnnotationBean annotation = new HealthBook.FHIRAnnotationBean(sNoteBookID, sAnnotationID, "", sAnnotation);
            string sBody = annotation.GetJSON(HealthBook.FHIRAnnotationBean.FHIRAnnotationOperation.Update);

            if (iErrorCode == 0)
            {
                var client = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
                var sResource = ("{annotation_id}");
                var request = new RestSharp.RestRequest();
                request.Method = RestSharp.Method.Put;
                request.Resource = sResource;
                // As in the delete, the segment value is annotation.ID rather than the raw
                // sAnnotationID.
                request.AddUrlSegment("annotation_id", annotation.ID.ToString()); // replaces matching token in request.Resource
                request.AddParameter("application/json", sBody, RestSharp.ParameterType.RequestBody);
                request.RequestFormat = RestSharp.DataFormat.Json;

                RestSharp.RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, sResource, sMethod, "", true);

                CaptureError(response, false);

                X8hdgun0vd(sResource, sMethod, "", client, request, response, true);
                sResult = TransformResponse(response.Content, sMethod, "");

                WriteLogFile(sResource, sMethod, "", sResult, true);
            }

            return sResult;
        }
        
        /// <summary>
        /// The legacy update serializes an AnnotationBean with its Update operation and hands it to
        /// PutBookingData under uri_updateAnnotation.
        /// </summary>
        public static string UpdateDailyNoteLegacy(String sJWTToken, String sNoteBookID, String sAnnotationID, String sAnnotation)
        {

            string sResult = "";
            int iProceed = 1;
            string sMethod = "Invoke_updateAnnotation";
            string sOperationURI = "uri_updateAnnotation";

            HealthBook.AnnotationBean annotation = new HealthBook.AnnotationBean(sNoteBookID, sAnnotationID, "", sAnnotation);
            string sBody = annotation.GetJSON(HealthBook.AnnotationBean.AnnotationOperation.Update);

            string sResponse = PutBookingData(sJWTToken, sMethod, "", sOperationURI, sBody);
            Newtonsoft.Json.JsonConvert.DeserializeObject(sResponse);

            if (iProceed != 0)
            {
                sResult = TransformResponse(sResponse, sMethod, "");
            }

            if (IsLoggingEnabled())
            {
                // For Invoke_updateAnnotation the file is
                // ModificaNotaDelGiorno_ServiceResponse_updateAnnotation__Return.txt.
                File.WriteAllText(GetLogDirectory() + "\\ModificaNotaDelGiorno_ServiceResponse_" + sMethod.Replace("Invoke_", "") + "_" + "_Return.txt", sResult);
            }

            return sResult;
        }

        /// <summary>
        /// Returns stored response text instead of calling a service. The operation name selects a
        /// file path, and for GetNoteBookAnnotations the user ID does too; the file's content is
        /// returned when the file exists. An unmatched operation or user leaves the path empty,
        /// File.Exists returns false for it, and the result is the empty string. A missing file
        /// gives the same result.
        /// </summary>
        public static string ElencoMessaggiCloud(string sUserID, string sOperation)
        {
            String result = "";
            string sFilePath = "";
            if (sOperation == "LeggiNotaDelGiorno")
            {
                sFilePath = "jU631nQHPSgpW6C9TSQ";
            }
            else if (sOperation == "AggiungiNotaDelGiorno")
            {
                // This is the only branch that builds its path from BaseFolder.
                sFilePath = BaseFolder + "\\AggiungiNotaDelGiorno_Return_createAnnotationFHIRCloud.txt";
            }
            else if (sOperation == "GetNoteBookAnnotations")
            {
                // Only four user IDs map to a file; any other falls to default and gets an empty
                // path.
                switch (sUserID)
                {
                    case "HBOOK_1":
                        sFilePath = @"C:\FHIR_Cloud\GetNoteBookAnnotations_Return_readAnnotationForDateFHIRCloud__patient-1.txt";
                        break;

                    case "HBOOK_5":
                        sFilePath = @"C:\FHIR_Cloud\GetNoteBookAnnotations_Return_readAnnotationForDateFHIRCloud__patient-5.txt";
                        break;

                    case "HBOOK_6":
                        sFilePath = @"C:\FHIR_Cloud\GetNoteBookAnnotations_Return_readAnnotationForDateFHIRCloud__patient-6.txt";
                        break;

                    case "HBOOK_7":
                        sFilePath = @"C:\FHIR_Cloud\GetNoteBookAnnotations_Return_readAnnotationForDateFHIRCloud__patient-7.txt";
                        break;
                    default:
                        sFilePath = "";
                        break;
                }
            }
            if (File.Exists(sFilePath))
            {
                result = File.ReadAllText(@sFilePath);
            }
            return result;
        }

        /// <summary>
        /// The literal TestPatient maps to a fixed key without any parsing. Any other token is
        /// parsed by JwtSecurityToken, which throws on text that is not a well-formed JWT. Its
        /// first sub claim becomes the key, or null when there is no such claim. A null sJWTToken
        /// throws at Equals. ManageFHIRID receives the key and the raw token, and its return value
        /// is the result.
        /// </summary>
        public static string GetFHIRIDFromJWT(string sJWTToken)
        {
            string sFHIRPatientKey = "";

            if (sJWTToken.Equals("TestPatient"))
            {
                sFHIRPatientKey = "healthbook-1";
            }
            else
            {
                var claims = new JwtSecurityToken(sJWTToken).Claims;
                sFHIRPatientKey = claims?.FirstOrDefault(x => x.Type == "sub")?.Value;
            }

            return ManageFHIRID(sFHIRPatientKey, sJWTToken);
        }
        /// <summary>
        /// Lists appointments over the span from ToFirstDayString to ToLastDayString of sDate. The
        /// start goes out as date and the end as date-time.
        /// </summary>
        public static string ListaAppuntamentiPerAgenda(string sJWTToken, string sNoteBookID, string sDate)
        {


            String risultato = "";
            int procedi = 1;

            // For sNoteBookID 12 the agenda ID is healthcare-service-12. The agenda ID takes the
            // operation-URI slot of GUba7GGUEC, where the other legacy calls put a uri_ key.
            String idAgenda = "healthcare-service-" + sNoteBookID;
            String datainizio = ToFirstDayString(sDate);
            String datafine = ToLastDayString(sDate);

            string method = "invoke_getAppointmentListForAgenda";

            List<NamedValueRecord> queryParameters = new List<NamedValueRecord>();
            AddRequestParameter(queryParameters, "date", datainizio, RestSharp.ParameterType.GetOrPost);
            AddRequestParameter(queryParameters, "date-time", datafine, RestSharp.ParameterType.GetOrPost);
            
            String response = GUba7GGUEC(sJWTToken,
                               method,
                               "",
                               idAgenda,
                               queryParameters);

            if (procedi != 0)
            {
                risultato = TransformResponse(response, method, "");
            }
            if (IsLoggingEnabled())
            {
                // The method key starts with lowercase invoke_, and string.Replace is
                // case-sensitive. The file is therefore
                // ListaAppuntamentiPerAgenda_ServiceResponse_invoke_getAppointmentListForAgenda__Return.txt.
                File.WriteAllText(GetLogDirectory() + "\\ListaAppuntamentiPerAgenda_ServiceResponse_" + method.Replace("Invoke_", "") + "_" + "_Return.txt", risultato);
            }
            
            return risultato;
        }

        /// <summary>
        /// Passes sXML unchanged as the body argument of QI9aKTSkus under URI_createAppointment.
        /// The response comes back as received, with no TransformResponse or logging in this
        /// method.
        /// </summary>
        public static string AggiungiAppuntamento(string sJWTToken, string sSurgeryID, string sNoteBookID, string sXML)
        {
            string method = "invoke_createAppointment";
            string operationURI = "URI_createAppointment";

            
            String response = QI9aKTSkus(sJWTToken,
                                      method,
                                      "",
                                      operationURI,
                                      sXML);

            return response;
        }
        /// <summary>
        /// Requests the Metadata resource from a base address fixed in the code rather than
        /// W1Has0bI6Q. It calls client.Execute directly, so there is no ExecuteOrLoadFromFile,
        /// X8hdgun0vd or WriteLogFile step.
        /// </summary>
        public static string GetServerInfo(string sJWTToken)
        {
            
            var sResource = ("Metadata");
            var client = CreateClient("https://fhir-server.example/fhir/", sJWTToken, 60000);

            var request = new RestSharp.RestRequest();
            request.Resource = sResource;
            request.Method = RestSharp.Method.Get;
            request.Resource = sResource;
            request.RequestFormat = RestSharp.DataFormat.Json;
                        
            RestSharp.RestResponse response = client.Execute(request);
            // CaptureError still runs on the response, with false as in every other call here,
            // before the raw content is returned.
            CaptureError(response, false);
            return response.Content;
        }
    }
}
