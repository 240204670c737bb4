/*
 * Fetches agenda data (participants, appointment occurrences or a single resource) from a REST
 * scheduling service and returns it as transformed text. Every request method builds a RestSharp
 * request on a client from CreateClient with timeout argument 60000. Each then runs the same
 * sequence in the same order: ExecuteOrLoadFromFile, CaptureError, X8hdgun0vd, TransformResponse
 * and WriteLogFile, passing the same resource string and message type to each. The two public
 * entry points with Italian names first check IsInConfiguredList("0") to decide whether to send a
 * FHIR Parameters POST.
 */
namespace AgendaScheduling {
    using Hl7.Fhir.Model;
    using Hl7.Fhir.Serialization;
    using RestSharp;

    internal static partial class AgendaNoteExporter {
        /// <summary>
        /// Fetches one resource by name and id with a GET, unlike the two POST queries below, which
        /// send a JSON body.
        /// </summary>
        public static string GetByUrlSegment(string jwtToken, string resourceName, string id) {
            string result = "";
            string messageType = "|RSR^R04^RSR_R04|";
            RestClient client = CreateClient(W1Has0bI6Q, jwtToken, 60000);
            string resource = "^WebRSR/rest/v1.0/Resources/{ResourceName}/{Id}";
            RestRequest request = new RestRequest(resource, Method.Get);
            // Both placeholders are filled when the request is built.
            request.AddUrlSegment("ResourceName", resourceName, true);
            request.AddUrlSegment("Id", id, true);
            // Resource is reassigned to the same template; the segments above still fill it.
            request.Resource = resource;
            request.RequestFormat = DataFormat.Json;
            // Client and request are passed by ref, so the steps after this one use whatever
            // instances ExecuteOrLoadFromFile leaves in these variables.
            RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, resource, messageType, "", true);
            CaptureError(response, false);
            X8hdgun0vd(resource, messageType, "", client, request, response, true);
            // The returned value is the transformed content, not the raw response body; the same
            // transformed value is what gets logged.
            result = TransformResponse(response.Content, messageType, "");
            WriteLogFile(resource, messageType, "", result, true);
            return result;
        }
        /// <summary>
        /// Returns an empty string unless IsInConfiguredList("0") is true; unlike
        /// DistribuzioneAppuntamentiPerAgenda there is no fallback branch.
        /// </summary>
        public static string PartecipantiAgenda(string sJWTToken, string sNoteBookID) {
            string result = "";
            if (IsInConfiguredList("0")) {
                result = PostParticipantsQuery(sJWTToken, sNoteBookID);
            }
            return result;
        }
        public static string PostParticipantsQuery(string jwtToken, string noteBookId) {
            string result = "";
            string messageType = "|RSR^R04^RSR_R04|";
            string body = "";
            Parameters parameters = new Parameters();
            // The location goes out as a FHIR reference, so a noteBookId of "42" becomes
            // "Location/42".
            parameters.Add("location", new ResourceReference("Location/" + noteBookId));
            RestClient client = CreateClient(W1Has0bI6Q, jwtToken, 60000);
            string resource = "^WebRSR/rest/v1.0/Location/$expand?_format=json";
            RestRequest request = new RestRequest();
            request.Method = Method.Post;
            body = parameters.ToJson();
            // The serialized Parameters JSON is sent as the request body, under a parameter named
            // with the string form of ParameterType.RequestBody.
            request.AddParameter(ParameterType.RequestBody.ToString(), body, ParameterType.RequestBody, true);
            request.Resource = resource;
            request.RequestFormat = DataFormat.Json;
            RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, resource, messageType, "", true);
            CaptureError(response, false);
            X8hdgun0vd(resource, messageType, "", client, request, response, true);
            // The body variable is reused to hold the raw response content before it is
            // transformed.
            body = response.Content;
            result = TransformResponse(body, messageType, "");
            WriteLogFile(resource, messageType, "", result, true);
            return result;
        }
        public static string DistribuzioneAppuntamentiPerAgenda(string sJWTToken, string sNoteBookID, string sDate) {
            string result = "";
            // When the configured-list check fails, the same token, notebook id and date go to
            // BuildNotesXml instead of the REST query.
            if (IsInConfiguredList("0")) {
                result = PostOccurrencesQuery(sJWTToken, sNoteBookID, sDate);
            } else {
                result = BuildNotesXml(sJWTToken, sNoteBookID, sDate);
            }
            return result;
        }
        public static string PostOccurrencesQuery(string jwtToken, string noteBookId, string date) {
            string result = "";
            string messageType = "|RSR^R04^RSR_R04|";
            string body = "";
            Parameters parameters = new Parameters();
            // The date and end parameters bound the query with values that ToFirstDayString and
            // ToLastDayString derive from the single date argument.
            parameters.Add("date", new FhirDateTime(ToFirstDayString(date)));
            parameters.Add("end", new FhirDateTime(ToLastDayString(date)));
            parameters.Add("location", new ResourceReference("Location/" + noteBookId));
            RestClient client;
            string resource;
            RestRequest request;
            RestResponse response;
            client = CreateClient(W1Has0bI6Q, jwtToken, 60000);
            resource = "^WebRSR/rest/v1.0/Location/$occurrences?_format=json";
            request = new RestRequest();
            request.Method = Method.Post;
            body = parameters.ToJson();
            request.AddParameter(ParameterType.RequestBody.ToString(), body, ParameterType.RequestBody, true);
            request.Resource = resource;
            request.RequestFormat = DataFormat.Json;
            // This runs the same execute, error capture, transform and log sequence as
            // PostParticipantsQuery, differing only in the resource path and body.
            response = ExecuteOrLoadFromFile(ref client, ref request, resource, messageType, "", true);
            CaptureError(response, false);
            X8hdgun0vd(resource, messageType, "", client, request, response, true);
            body = response.Content;
            result = TransformResponse(body, messageType, "");
            WriteLogFile(resource, messageType, "", result, true);
            return result;
        }
    }
}
