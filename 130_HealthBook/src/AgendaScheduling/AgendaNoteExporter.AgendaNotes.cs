/*
 * Fetches notebook and agenda-note data from a REST service and returns it as transformed text,
 * logging each exchange. Each method gathers request parameters, sends them through shared
 * partial-class helpers (CallService or ExecuteOrLoadFromFile), passes the raw content to
 * TransformResponse under its method name, and logs the result before returning it.
 * DistribuzioneNotePerAgenda picks the agenda-note path by checking a configured list.
 */
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;
using MilleBridge;
using ParameterModels;

namespace AgendaScheduling
{
    internal static partial class AgendaNoteExporter
    {
        public static string BuildNotesXml(string jwtToken, string fiscalCode, string clientId)
        {
            string result = "";
            string methodName = "getNotebooks";

            string extra = "";
            string response = "";
            string resource = "1";

            List<NamedValueRecord> parameters = new List<NamedValueRecord>();

            // Both values go as GetOrPost parameters, and CallService receives them with method
            // name "getNotebooks" and resource "1".
            AddRequestParameter(parameters, "CFiscale", fiscalCode, ParameterType.GetOrPost);
            AddRequestParameter(parameters, "idCliente", clientId, ParameterType.GetOrPost);

            response = CallService(jwtToken, methodName, extra, resource, parameters);

            result = TransformResponse(response, methodName, extra);

            // The final flag is false here, while GetAgendaNotes passes true.
            WriteLogFile(resource, methodName, extra, result, false);

            return result;
        }

        public static string DistribuzioneNotePerAgenda(
            string sJWTToken,
            string sNoteBookID,
            string sDate)
        {
            string sXMLNotesDistribution = "";
            // When "DistribuzioneNPA", the name GetAgendaNotes logs under, is in the list, the
            // direct request below runs; otherwise GetDistributedAgendaNotes gets the same three
            // arguments.
            if (IsInConfiguredList("DistribuzioneNPA"))
            {
                sXMLNotesDistribution = GetAgendaNotes(sJWTToken, sNoteBookID, sDate);
            }
            else
            {
                sXMLNotesDistribution = GetDistributedAgendaNotes(sJWTToken, sNoteBookID, sDate);
            }
            return sXMLNotesDistribution;
        }

        public static string GetAgendaNotes(string sJWTToken, string sNoteBookID, string sDate)
        {
            string result = "";

            string methodName = "DistribuzioneNPA";

            RestClient client = CreateClient(
                W1Has0bI6Q,
                sJWTToken,
                60000);

            string extra = "";

            string resource = "strQRyTmNtLlqvV";

            RestRequest request = new RestRequest();

            request.Method = Method.Get;

            request.AddParameter("NoteBookID", sNoteBookID, ParameterType.GetOrPost);
            // One input date yields two values: Data gets the first-day string and OraX the
            // last-day string, both derived from sDate.
            request.AddParameter("Data", ToFirstDayString(sDate), ParameterType.GetOrPost);
            request.AddParameter("OraX", ToLastDayString(sDate), ParameterType.GetOrPost);

            request.Resource = resource;
            request.RequestFormat = DataFormat.Json;

            RestResponse response = ExecuteOrLoadFromFile(ref client, ref request, resource, methodName, extra, true);
            // Errors are captured first; the exchange log and the transform both read this same
            // response afterwards.
            CaptureError(response, false);

            WriteExchangeLog(resource, methodName, extra, client, request, response, true);
            result = TransformResponse(response.Content, methodName, extra);

            WriteLogFile(resource, methodName, extra, result, true);
            return result;
        }
    }

}
