using Newtonsoft.Json;

namespace Lanvedor.AVACS
{
    /// <summary>
    /// Payload for inserting a vaccination record with the registry service. Every field is a
    /// string, so dates, amounts and flags are sent exactly as the caller formats them, with no
    /// conversion or validation here. Only DataPrimoTamponePositivoCovid is left out of the JSON
    /// when null; every other unset property is serialized as an explicit null. Keep that attribute
    /// when editing the property, or a missing swab date will be sent as a null value instead of
    /// being omitted. The batch fields (CodiceLotto, DataScadenzaLotto, CodiceAic,
    /// CodiceNomeCommerciale, CodiceAssociazione) mirror the ones returned in LottiResponse, so
    /// values picked from a returned batch can be copied across. Note that DataScadenza arrives
    /// there as a DateTime, so it must be turned into a string before it is set here.
    /// </summary>
    public class VaccinazioneInserimento
    {
        /// <summary>
        /// Codice Fiscale del Paziente
        /// </summary>
        public string CodiceFiscalePaziente { get; set; }
        /// <summary>
        /// CodiceUnitaErogatrice
        /// </summary>
        public string CodiceUnitaErogatrice { get; set; }
        /// <summary>
        /// Data di effettuazione della vaccinazione
        /// </summary>
        public string DataEffettuazione { get; set; }
        /// <summary>
        /// Segnalazione gravidanza
        /// </summary>
        public string Gravidanza { get; set; }
        /// <summary>
        /// Numero del lotto del vaccino
        /// </summary>
        public string CodiceLotto { get; set; }
        /// <summary>
        /// Data di scadenza del lotto del vaccino
        /// </summary>
        public string DataScadenzaLotto { get; set; }
        /// <summary>
        /// Codice dell'associazione del vaccino
        /// </summary>
        public string CodiceAssociazione { get; set; }
        /// <summary>
        /// ViaSomministrazione eseguita
        /// </summary>
        public string CodiceViaSomministrazione { get; set; }
        /// <summary>
        /// Sede dell’inoculazione del vaccino
        /// </summary>
        public string CodiceSitoInoculazione { get; set; }
        /// <summary>
        /// Sede della condizione di rischio sanitario
        /// </summary>
        public string CodiceCondizioneSanitaria { get; set; }
        /// <summary>
        /// Condizione di rischio indicata 
        /// </summary>
        public string CodiceCondizioneRischio { get; set; }
        /// <summary>
        /// Codice della USL territoriale 
        /// </summary>
        public string CodiceUsl { get; set; }
        /// <summary>
        /// Codice nome Commerciale
        /// </summary>
        public string CodiceNomeCommerciale { get; set; }
        /// <summary>
        /// Codice AIC
        /// </summary>
        public string CodiceAic { get; set; }
        /// <summary>
        /// Codice Istat del comune in cui è stata effettuata la vaccinazione
        /// </summary>
        public string CodiceIstatComuneEffettuazione { get; set; }
        /// <summary>
        /// Importo della vaccinazione
        /// </summary>
        public string Importo { get; set; }
        /// <summary>
        /// Metodo di pagamento della vaccinazione
        /// </summary>
        public string TipoPagamento { get; set; }
        /// <summary>
        /// Natura della struttura presa in esame 
        /// </summary>
        public string TipoErogatore { get; set; }
        /// <summary>
        /// Codice del Vaccinatore che ha eseguito la vaccinazione
        /// </summary>
        public string CodiceVaccinatore { get; set; }
        /// <summary>
        /// Codice della struttura dove è stata eseguita la vaccinazione
        /// </summary>
        public string CodiceStruttura { get; set; }
        /// <summary>
        /// Segnala se la vaccinazione è avvenuta a domicilio
        /// </summary>
        public string ADomicilio { get; set; }
        /// <summary>
        /// Segnala se il paziente ha avuto una diagnosi di COVID (infezione tra 2 giorni prima dell'ultima somministrazione e 90 giorni prima della vaccinazione)
        /// </summary>
        public string InfezionePregressaCovid { get; set; }
        /// <summary>
        /// Data in cui il paziente ha tamponato il primo tampone (rapido o rt-PCR) con esito positivo 
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DataPrimoTamponePositivoCovid { get; set; }
        /// <summary>
        /// Dose della vaccinazione
        /// </summary>
        public string DoseAssociazione { get; set; }

        /// <summary>
        /// Dose della vaccinazione al paziente
        /// </summary>
        public string DoseVaccinazione { get; set; }

        /// <summary>
        /// Codice del responsabile
        /// </summary>
        public string CodiceResponsabile { get; set; }
    }
}
