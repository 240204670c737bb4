/*
 * Bodies for a reporting request and its reply. RichiestaRefertazioneDaCentrale fixes every JSON
 * key to a lowercase snake_case name with JsonProperty, so its serialized form does not depend on
 * the C# names. RispostaRefertazioneDaCentrale has no attributes and relies on default name
 * matching, which ignores case when deserializing.
 */
namespace MilleECG.GIMA
{
    public class RichiestaRefertazioneDaCentrale
    {
        [Newtonsoft.Json.JsonProperty("file_id")]
        public string file_id { get; set; }
        [Newtonsoft.Json.JsonProperty("destination")]
        public string destination { get; set; }
        [Newtonsoft.Json.JsonProperty("doctor_id")]
        public string doctor_id { get; set; }
        [Newtonsoft.Json.JsonProperty("customer_id")]
        public string customer_id { get; set; }

        [Newtonsoft.Json.JsonProperty("medications")]
        public string medications { get; set; }

        [Newtonsoft.Json.JsonProperty("request_reason")]
        public string request_reason { get; set; }

        [Newtonsoft.Json.JsonProperty("medical_history")]
        public string medical_history { get; set; }

        [Newtonsoft.Json.JsonProperty("notes")]
        public string notes { get; set; }

        [Newtonsoft.Json.JsonProperty("measure_type")]
        public string measure_type { get; set; }
    };

    /// <summary>
    /// Compared with the request, this class adds Patient_Id and Request_status and lacks
    /// customer_id and measure_type.
    /// </summary>
    public class RispostaRefertazioneDaCentrale
    {
        public string File_Id { get; set; }
        public string Destination { get; set; }
        public string Doctor_id { get; set; }
        public string Medications { get; set; }
        public string Request_reason { get; set; }
        public string Medical_history { get; set; }
        public string Notes { get; set; }
        public string Patient_Id { get; set; }
        public string Request_status { get; set; }
    };
}
