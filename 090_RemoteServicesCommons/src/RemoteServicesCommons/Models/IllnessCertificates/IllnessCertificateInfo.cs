/*
 * Illness certificate summary. Start, end and release dates are non-nullable and default to
 * DateTime.MinValue; Trauma and WorkedDay are nullable, so they may be null when not given.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace RemoteServicesCommons.Models.IllnessCertificates
{
    public class IllnessCertificateInfo
    {
        public string CertificateId { get; set; }
        public string DiagnosisCode { get; set; }
        public string DiagnosisNotes { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime ReleaseDate { get; set; }
        public bool Deleted { get; set; }
        public bool? Trauma { get; set; }
        public bool? WorkedDay { get; set; }
        /// <summary>
        /// StringEnumConverter makes Json.NET write these three enums by member name rather than
        /// number, and read them back from names.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public CertificateType CertificateType { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ExaminationType ExaminationType { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public Facilitation Facilitation { get; set; }

    }
}
