using System.Linq;
using RestSharp;

namespace HealthBook
{
    static partial class MilleCalendar_Service
    {
        /// <summary>
        /// The calendar (FHIR) id of the practitioner with that fiscal code: the first Practitioner of
        /// GET Practitioner?identifier=&lt;fiscal code&gt;, or null when none is found.
        /// </summary>
        public static string GetFHIRIDFromFiscalCode(string sFiscalCode, string sJWTToken)
        {
            var client = GetRestClient(FHIRBaseURL, sJWTToken, 60000);
            var request = new RestRequest("Practitioner", Method.Get);
            request.AddQueryParameter("identifier", sFiscalCode ?? string.Empty);
            var response = client.Execute(request);
            HandleResponse(response);
            if (string.IsNullOrEmpty(response.Content))
                return null;
            var bundle = new Hl7.Fhir.Serialization.FhirJsonParser().Parse<Hl7.Fhir.Model.Bundle>(response.Content);
            return bundle.Entry.Select(e => e.Resource).OfType<Hl7.Fhir.Model.Practitioner>().Select(p => p.Id).FirstOrDefault();
        }
    }
}
