/*
 * Certificate update response returning only the certificate id.
 */
using RemoteServicesCommons.Models.IllnessCertificates;

namespace RemoteServicesCommons.Responses.IllnessCertificates
{
    public class UpdateCertificateResponseData : BaseResponseData
    {
        public string CertificateId { get; set; }
    }
}
