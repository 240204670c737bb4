/*
 * Issues GET requests for calendar and FHIR data. DownloadFhirResource passes one name/value pair,
 * whose value defaults to today's date, to GetRequestWithParams. It then converts the returned
 * text with TransformResponse and, when logging is on, writes the result to a file.
 * ExecuteGetRequest calls a fixed calendar path through a client from CreateClient, lets
 * CaptureError inspect the response and returns the body.
 */
using RestSharp;

namespace AgendaScheduling
{
    using System;
    using static StringTable.Decoder;

    internal static partial class AgendaNoteExporter
    {
        #region API FHIR

        public static string DownloadFhirResource(string endpoint, string header, string queryParameter = "")
        {
            string output = "";
            string debugName = B39Pl1jCsE(-681851634 ^ -681868348);
            string requestOption = B39Pl1jCsE(1825739168 << 2 ^ -1286946288);

            // Only an exact empty string triggers the default, which uses the local clock in
            // day-month-year order.
            if (queryParameter.Equals(""))
            {
                queryParameter = DateTime.Now.ToString("dd-MM-yyyy");
            }

            string queryString = GetRequestWithParams(endpoint,
                debugName,
                requestOption,
                header,
                new[]
                {
                    B39Pl1jCsE(-565764298 ^ -565746420),
                    queryParameter
                });

            output = TransformResponse(queryString, debugName, "");

            if (IsLoggingEnabled())
            {
                // The file name comes from debugName with one substring replaced, and WriteAllText
                // overwrites any earlier log of that name.
                System.IO.File.WriteAllText(GetLogDirectory() + B39Pl1jCsE(1539502898 ^ 1539481034) + debugName.Replace(B39Pl1jCsE(-318528544 ^ -318512510), B39Pl1jCsE(~-1193294355 ^ 1193282238)) + B39Pl1jCsE(unchecked(950269193 - 1567780205) ^ -617482170), output);
            }

            return output;

        }

        public static string ExecuteGetRequest(string token, string subsystem, string data)
        {
            var resource = "/api/getsalutepersonale/calendar";

            var client = CreateClient("GET", token, 60000);

            var request = new RestRequest();
            request.Method = Method.Get;
            request.Resource = resource;
            request.RequestFormat = DataFormat.Json;

            // Values are appended without URL encoding, so subsystem and data must already be
            // valid in a query string.
            request.Resource += $"?subsystem={subsystem}";
            request.Resource += $"&isMobile=F";
            request.Resource += $"&data={data}";

            var response = client.Execute(request);

            CaptureError(response, false);

            return response.Content;
        }

        #endregion
    }
}
