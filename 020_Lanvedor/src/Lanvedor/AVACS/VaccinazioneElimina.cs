namespace Lanvedor.AVACS
{
    /// <summary>
    /// Payload for deleting a record. The record is identified by the patient, the supplying unit
    /// and the IdAssociazione returned when it was inserted.
    /// </summary>
    public class VaccinazioneElimina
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
        /// Identificativo della associazione
        /// </summary>
        public string IdAssociazione { get; set; }
    }
}
