/*
 * Bundles Paziente and GUID strings with four typed lists of request items.
 */
using System.Collections.Generic;
using jalmeBex.Web.Api.Dto;

namespace MyHealthBook.Web.Api.Dto
{
    public class PendingRequestsDto
    {
        /// <summary>
        /// Creates all four lists empty, so callers can add to them or iterate without null checks;
        /// Paziente and GUID stay null.
        /// </summary>
        public PendingRequestsDto()
        {
            this.Appuntamenti = new List<AppointmentRequest>();
            this.Prescrizioni = new List<PrescriptionRequest>();
            this.Messaggi = new List<Message>();
            this.Misure = new List<Measure>();
        }

        public string Paziente { get; set; }
        public string GUID { get; set; }

        public List<AppointmentRequest> Appuntamenti { get; set; }
        public List<PrescriptionRequest> Prescrizioni { get; set; }
        public List<Message> Messaggi { get; set; }
        /// <summary>
        /// Typed as the Measure base class, so it can hold PA, SPO2, Temperatura or other subtypes.
        /// </summary>
        public List<Measure> Misure { get; set; }
    }
}
