/*
 * Update request shaped like create and delete: certificate info, the OnlyPatientCopy flag and the
 * inherited Locale.
 */
using RemoteServicesCommons.Models.IllnessCertificates;

namespace RemoteServicesCommons.Requests.IllnessCertificates
{
    public class UpdateCertificateRequestData : BaseIllnessCertiicatesRequestData
    {
        public IllnessCertificateInfo IllnessCertificateInfo { get; set; }
        public bool OnlyPatientCopy { get; set; }
    }
}
