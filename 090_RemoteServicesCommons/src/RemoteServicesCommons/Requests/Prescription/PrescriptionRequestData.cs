using RemoteServicesCommons.Models.Prescription;
using System.Collections.Generic;

namespace RemoteServicesCommons.Requests.Prescription
{
    public class PrescriptionRequestData : BaseRequestData
    {
        /// <summary>
        /// Defaults to 1 when the caller does not set it.
        /// </summary>
        public int Version { get; set; } = 1;
        public Header Header { get; set; }

        public List<PrescriptionRow> Rows { get; set; }

        /// <summary>
        /// Session obtained beforehand through GetSessionIdRequestData.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// if creating a new prescription, Id is null; in order to update or cancel a prescription this field allows
        /// the actor to indicate the state table ETS_TRATT_PREN.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Flag sent with the prescription as Forced.
        /// </summary>
        public bool Forced { get; set; }
    }
}
