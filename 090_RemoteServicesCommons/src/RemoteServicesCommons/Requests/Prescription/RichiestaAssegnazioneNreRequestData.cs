/*
 * Request built from the IdMessaggio string, the non-nullable Data date and the TipoRichiestaNre
 * string.
 */
using System;

namespace RemoteServicesCommons.Requests.Prescription
{
    public class RichiestaAssegnazioneNreRequestData : BaseRequestData
    {
        public string IdMessaggio { get; set; }

        public DateTime Data { get; set; }

        public string TipoRichiestaNre { get; set; }
    }
}
