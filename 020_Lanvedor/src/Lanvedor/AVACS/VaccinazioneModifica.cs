namespace Lanvedor.AVACS
{
    /// <summary>
    /// Payload for changing an existing record. IdAssociazione identifies which record is changed,
    /// and it is the value returned in VaccinazioneResponse when the record was inserted. This
    /// class carries only a subset of the insertion fields. Unlike the insertion class,
    /// DataPrimoTamponePositivoCovid has no null-handling attribute, so a null value is serialized
    /// as an explicit null rather than being omitted.
    /// </summary>
    public class VaccinazioneModifica
    {
        /// <summary>
        /// Identificativo della associazione
        /// </summary>
        public string IdAssociazione { get; set; }
        /// <summary>
        /// Codice Fiscale del Paziente
        /// </summary>
        public string CodiceFiscalePaziente { get; set; }
        /// <summary>
        /// CodiceUnitaErogatrice
        /// </summary>
        public string CodiceUnitaErogatrice { get; set; }
        /// <summary>
        /// Segnalazione gravidanza
        /// </summary>
        public string Gravidanza { get; set; }
        /// <summary>
        /// Erogazione della vaccinazione a domicilio
        /// </summary>
        public string ADomicilio { get; set; }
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
        /// Numero del lotto del vaccino
        /// </summary>
        public string CodiceLotto { get; set; }
        /// <summary>
        /// Data di scadenza del lotto del vaccino
        /// </summary>
        public string DataScadenzaLotto { get; set; }
        /// <summary>
        /// Codice nome Commerciale
        /// </summary>
        public string CodiceNomeCommerciale { get; set; }
        /// <summary>
        /// Segnala se il paziente ha avuto una diagnosi di COVID (infezione tra 2 giorni prima dell'ultima somministrazione e 90 giorni prima della vaccinazione)
        /// </summary>
        public string InfezionePregressaCovid { get; set; }
        /// <summary>
        /// Data in cui il paziente ha tamponato il primo tampone (rapido o rt-PCR) con esito positivo 
        /// </summary>
        public string DataPrimoTamponePositivoCovid { get; set; }
    }
}
