/*
 * Plain property bag describing one prescription, passed to AllineaRicetteElettroniche and held by
 * SalutePersonale; the class itself neither validates nor sets any property.
 */
using System;
using Beans;

namespace Elvetia.NORVATEC.Contract
{
    public class PrescriptionSummary
    {
        public string NRE { get; set; }
        public string NRBE { get; set; }
        public string PinNRBE { get; set; }
        public string CodiceIdentificativo { get; set; }
        /// <summary>
        /// Left unset, it stays DateTime.MinValue; nothing here fills it in.
        /// </summary>
        public DateTime DataInserimento { get; set; }
        public string base64Promemoria { get; set; }
        public string Descrizione { get; set; }
        public string IdPrescrizione { get; set; }
        /// <summary>
        /// Defaults to 0 when a caller leaves it unset, as does ErrorCode.
        /// </summary>
        public int Status { get; set; }
        public int ErrorCode { get; set; }
        public string StatusDescr { get; set; }
        public string DatasetVersion { get; set; }
        public string Id { get; set; }
        public string DisposizioniRegionali { get; set; }
        public string IdPaziente { get; set; }
        public Boolean IsTherapy { get; set; }
        public bool IsConcessoSSN { get; set; }
        public string PublImpegnativa { get; set; }
        /// <summary>
        /// Null unless a caller assigns it.
        /// </summary>
        public QueueRow prescrDone { get; set; }
    }
}
