/*
 * Data classes that map certificate data to and from JSON through System.Text.Json names.
 * CertificatoBase holds certificate metadata, mostly under snake_case keys. Certificato is a name
 * and code pair. CertificatiGIMA groups such pairs into three lists.
 */
using QRCoder;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace MilleECG.GIMA
{
    public class CertificatoBase
    {
        [JsonPropertyName("tipologia_certificato")]
        public string TipologiaCertificato { get; set; }
        [JsonPropertyName("titolo_finesta")]
        public string TitoloFinesta { get; set; }
        [JsonPropertyName("rowid_accertamento")]
        public string RowIdAccertamento { get; set; }
        [JsonPropertyName("codice_paziente")]
        public string CodicePaziente { get; set; }
        [JsonPropertyName("versione")]
        public string Versione { get; set; }
        /// <summary>
        /// CertName and CertCode use the same "Nome" and "Codice" keys as Certificato, so one JSON
        /// object can fill either class.
        /// </summary>
        [JsonPropertyName("Nome")]
        public string CertName { get; set; }
        [JsonPropertyName("Codice")]
        public string CertCode { get; set; }
    }    
    public class Certificato
    {
        [JsonPropertyName("Nome")]
        public string Nome { get; set; }
        [JsonPropertyName("Codice")]
        public string Codice { get; set; }
    }   
    /// <summary>
    /// These lists have no JsonPropertyName, so the JSON keys must be exactly ecg, spiro and
    /// holter, since System.Text.Json matches names case-sensitively by default.
    /// </summary>
    public class CertificatiGIMA
    {        
        public List<Certificato> ecg { get; set; }
        public List<Certificato> spiro { get; set; }
        public List<Certificato> holter { get; set; }
    }
}
