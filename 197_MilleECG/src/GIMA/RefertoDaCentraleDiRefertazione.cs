/*
 * Data shapes for report JSON. Metadata maps keys that contain characters invalid in C# names,
 * such as "P/QRS/T" and "RV5+SV1", onto properties through JsonProperty.
 * RefertoDaCentraleDiRefertazione carries a report with base64 content plus its length, type and
 * times. RefertoDaCentraleConErrore keeps a subset of the same fields. The last two classes have
 * no attributes and rely on default name matching, which ignores case when deserializing.
 */
using System;
using Newtonsoft.Json;

namespace MilleECG.GIMA
{
    /// <summary>
    /// Every field is a string, so numeric readings stay as text exactly as received.
    /// </summary>
    public class Metadata
    {
        [JsonProperty("diagnosis")]
        public string Diagnosis { get; set; }
        [JsonProperty("HR")]
        public string HR { get; set; }
        [JsonProperty("info")]
        public string Info { get; set; }
        [JsonProperty("P/QRS/T")]
        public string PQrsT { get; set; }
        [JsonProperty("Pd")]
        public string Pd { get; set; }
        [JsonProperty("PR")]
        public string PR { get; set; }
        [JsonProperty("QRS")]
        public string QRS { get; set; }
        [JsonProperty("QT/QTC")]
        public string QtQtc { get; set; }
        [JsonProperty("RV5+SV1")]
        public string RV5pSV1 { get; set; }
        [JsonProperty("RV5/SV1")]
        public string RV5sSV1 { get; set; }
        [JsonProperty("RV6/SV2")]
        public string RV6sSV2 { get; set; }
    }

    public class RefertoDaCentraleDiRefertazione
    {
        public string File_Id { get; set; }
        public string Parent_File_Id { get; set; }
        public string Report_Status { get; set; }
        /// <summary>
        /// Report_Date is read as a DateTime, while the times and the content length are Int64
        /// numbers; a JSON value that cannot convert to these types makes deserialization fail.
        /// </summary>
        public DateTime Report_Date { get; set; }
        public Int64 Report_Time { get; set; }
        public string Report_Text { get; set; }
        public string Doctor_Name { get; set; }
        public string Doctor_Surname { get; set; }
        public string Doctor_Infos { get; set; }
        public Int64 Content_Length { get; set; }
        public string Content_Type { get; set; }
        public string Content_Base64 { get; set; }
        public Int64 Create_Time { get; set; }
        public string Extension { get; set; }
        public string Filename { get; set; }
        public string Patient_Id { get; set; }
        public int Ttl { get; set; }
        public string Measure_Type { get; set; }

        public RefertoDaCentraleDiRefertazione() { }
    }

    public class RefertoDaCentraleConErrore
    {
        public string File_Id { get; set; }
        public string Report_Status { get; set; }
        public DateTime Report_Date { get; set; }
        public Int64 Report_Time { get; set; }
        public string Report_Text { get; set; }
        public string Patient_Id { get; set; }
        public string Measure_Type { get; set; }
    }
}
