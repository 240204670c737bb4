/*
 * Holds the reference state stored as JSON for one practitioner: the FHIR resource references
 * reused across sends and, in Data, one JsonMonthReference per period key. Each month entry
 * records ids, creation and update times in ticks, error details and queue state.
 */
namespace Elvetia.Selrivo
{
    public class JsonReference
    {
        private System.Collections.Generic.List<JsonReference> history = new System.Collections.Generic.List<JsonReference>();

        public string PatientResource { get; set; }
        public string PractitionerResource { get; set; }
        public string PractitionerMGI { get; set; }
        public string OrganizationResource { get; set; }

        public System.Collections.Generic.Dictionary<string, JsonMonthReference> Data { set; get; }
    }

    public class JsonMonthReference
    {
        public string ResourceId { get; set; }
        public long DateCreation { get; set; }
        public long LastUpdate { set; get; }
        public string Status { get; set; }
        /// <summary>
        /// Maps an observation's first coding code to "Observation/{id}"; the first id found per
        /// code is kept.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> PattiAziendali { get; set; }
        public System.Collections.Generic.List<JsonReference> History { get; set; }
        public string ErrorValueBase64 { get; set; }
        public string MessageHeader { get; set; }
        public string ErrorDescription { get; set; }
        public bool IsInError { get; set; }
        public bool IsInQueue { get; set; }
    }
}
