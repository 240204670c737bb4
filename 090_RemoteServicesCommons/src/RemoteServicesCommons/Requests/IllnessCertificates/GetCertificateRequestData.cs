/*
 * Fetches one certificate by id, with the OnlyPatientCopy flag and the inherited Locale.
 */
namespace RemoteServicesCommons.Requests.IllnessCertificates
{
    public class GetCertificateRequestData : BaseIllnessCertiicatesRequestData
    {
        public string CertificateId { get; set; }
        public bool OnlyPatientCopy { get; set; }
    }
}
