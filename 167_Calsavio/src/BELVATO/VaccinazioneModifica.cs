/*
 * Unlike the insertion class, Gravidanza and ADomicilio are bool here, so they serialize as true
 * or false rather than as strings.
 */
namespace Calsavio.BELVATO
{
    public class VaccinazioneModifica
    {
        public string IdAssociazione { get; set; }
        public string CodiceFiscalePaziente { get; set; }
        public string CodiceUnitaErogatrice { get; set; }
        /// <summary>
        /// A bool defaults to false, so an unset value cannot be told apart from an explicit false.
        /// </summary>
        public bool Gravidanza { get; set; }
        public string CodiceLotto { get; set; }
        public string DataScadenzaLotto { get; set; }

        public string CodiceViaSomministrazione { get; set; }
        public string CodiceSitoInoculazione { get; set; }
        public string CodiceCondizioneSanitaria { get; set; }
        public string CodiceCondizioneRischio { get; set; }
        public string CodiceNomeCommerciale { get; set; }
        public bool ADomicilio { get; set; }
        public string InfezionePregressaCovid { get; set; }
        /// <summary>
        /// This property has no NullValueHandling attribute, so a null is written as an explicit
        /// null.
        /// </summary>
        public string DataPrimoTamponePositivoCovid { get; set; }
    }
}
