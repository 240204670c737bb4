/*
 * Groups what is kept for one managed patient: a Paziente string, a display name, the patient DTO,
 * and the pending requests with their summary.
 */
using MyHealthBook.Web.Api.Dto;

namespace HealthBook
{
    public class PazienteGestito
    {

        private string _paziente;

        public string Paziente
        {
            get { return _paziente; }
            set { _paziente = value; }
        }

        private string _nominativo;

        public string Nominativo
        {
            get { return _nominativo; }
            set { _nominativo = value; }
        }

        /// <summary>
        /// DatiPaziente has no initializer and stays null until set.
        /// </summary>
        private PatientDto4 _datiPaziente;

        public PatientDto4 DatiPaziente
        {
            get { return _datiPaziente; }
            set { _datiPaziente = value; }
        }

        /// <summary>
        /// Both pending-request properties start as new DTO instances, so they are non-null until a
        /// caller assigns null.
        /// </summary>
        private PendingRequestsDto _pendenzePaziente = new PendingRequestsDto();
        public PendingRequestsDto PendenzePaziente
        {
            get { return _pendenzePaziente; }
            set { _pendenzePaziente = value; }
        }

        private PendingRequestSummaryDto _summaryPendenzePaziente = new PendingRequestSummaryDto();
        public PendingRequestSummaryDto SummaryPendenzePaziente
        {
            get { return _summaryPendenzePaziente; }
            set { _summaryPendenzePaziente = value; }
        }

    }
}
