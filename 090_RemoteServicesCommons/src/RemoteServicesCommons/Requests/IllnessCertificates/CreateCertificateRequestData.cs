/*
 * Certificate creation request carrying the certificate info and an OnlyPatientCopy flag, plus the
 * inherited Locale.
 */
using RemoteServicesCommons.Models.IllnessCertificates;

namespace RemoteServicesCommons.Requests.IllnessCertificates
{
    public class CreateCertificateRequestData : BaseIllnessCertiicatesRequestData
    {
        public IllnessCertificateInfo IllnessCertificateInfo { get; set; }
        public bool OnlyPatientCopy { get; set; }
    }
}
