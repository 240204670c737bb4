/*
 * Bundles one patient's results from three service proxies (registry record, income exemptions,
 * pathology exemptions) into one object, with no logic beyond settable properties.
 */
using SAR_Lazio.EsenzioniPatologiaAssistitoService;
using SAR_Lazio.EsenzioniRedditoAssistitoService;
using SAR_Lazio.RicercaAssistitoService;

namespace SAR_Lazio
{
    public class AssistitoEsenzioni
    {
        #region Proprietà
        public AssistitoDTO Anagrafica { get; set; }
        public EsenzioneRedditoDTO[] EsenzioniReddito { get; set; }
        /// <summary>
        /// Unlike the income list above, this holds the pathology service's whole result object,
        /// not an array of items.
        /// </summary>
        public RisultatoEsenzioniPatologiaAssistito EsenzioniPatologia { get; set; }
        #endregion
    }
}
