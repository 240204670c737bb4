using System.Collections.Generic;

namespace Jalvebex.FSE
{
    // JSON bodies of the regional vaccination service and of the per-patient attachment, with the
    // members JalvebexVaccinazioni reads and writes.

    /// <summary>The per-patient JSON attachment: every vaccination sent.</summary>
    public class JsonReference
    {
        public List<JsonImmunization> Data { get; set; }
    }

    public class JsonImmunization
    {
        public string ImmunizationId { get; set; }
        public string PatientId { get; set; }
        public string MwId { get; set; }
        public string ImmuDescription { get; set; }
        public string ImmuCheckData { get; set; }
        public bool Deleted { get; set; }
        public bool ToBeDeleted { get; set; }
        public string Error { get; set; }
    }

    public class VaccinazioneResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string Certificato { get; set; }
    }

    public class ConvocazioniResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public List<Convocazioni> Convocazioni { get; set; }
    }

    public class Convocazioni
    {
        public string IdAppuntamento { get; set; }
        public string DataAppuntamento { get; set; }
        public string DescrizioneConsultorio { get; set; }
        public string DescrizioneAmbulatorio { get; set; }
        public List<Vaccini> Vaccini { get; set; }
    }

    public class Vaccini
    {
        public string DescrizioneVaccinazione { get; set; }
        public string NumeroDoseVaccinazione { get; set; }
    }

    public class DatiVaccinaliExportJalvebex
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
