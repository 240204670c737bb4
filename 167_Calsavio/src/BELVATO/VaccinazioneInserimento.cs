/*
 * Mutable carrier in which every property is a string, including those named for dates, an amount
 * and yes-or-no values, so callers must format each value as text before assigning it. The
 * Newtonsoft.Json import is used only for the attribute on DataPrimoTamponePositivoCovid.
 */
using Newtonsoft.Json;

namespace Calsavio.BELVATO
{
    public class VaccinazioneInserimento
    {
        public string CodiceFiscalePaziente { get; set; }
        public string CodiceUnitaErogatrice { get; set; }
        /// <summary>
        /// No DateTime conversion happens here, so whatever text is assigned is exactly what gets
        /// serialized.
        /// </summary>
        public string DataEffettuazione { get; set; }
        public string Gravidanza { get; set; }
        public string CodiceLotto { get; set; }
        public string DataScadenzaLotto { get; set; }
        public string CodiceAssociazione { get; set; }
        public string CodiceViaSomministrazione { get; set; }
        public string CodiceSitoInoculazione { get; set; }
        public string CodiceCondizioneSanitaria { get; set; }
        public string CodiceCondizioneRischio { get; set; }
        public string CodiceUsl { get; set; }
        public string CodiceNomeCommerciale { get; set; }
        public string CodiceAic { get; set; }
        public string CodiceIstatComuneEffettuazione { get; set; }
        public string Importo { get; set; }
        public string TipoPagamento { get; set; }
        public string TipoErogatore { get; set; }
        public string CodiceFiscaleVaccinatore { get; set; }
        public string CognomeVaccinatore { get; set; }
        public string NomeVaccinatore { get; set; }
        public string CodiceStruttura { get; set; }
        public string ADomicilio { get; set; }
        public string InfezionePregressaCovid { get; set; }
        /// <summary>
        /// With NullValueHandling.Ignore, a null value omits this key from the JSON, while the
        /// other null properties are written as explicit nulls under default settings.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DataPrimoTamponePositivoCovid { get; set; }
        public string DoseAssociazione { get; set; }
        public string DoseVaccinazione { get; set; }
        public string CodiceFiscaleResponsabile { get; set; }
    }
}
