/*
 * Request carrying the Nre, Nrbe and PinNrbe strings, with no other added fields.
 */
namespace RemoteServicesCommons.Requests.Prescription
{
    public class StampaRequestData : BaseRequestData
    {
        public string Nre { get; set; }

        public string Nrbe { get; set; }

        public string PinNrbe { get; set; }
    }
}
