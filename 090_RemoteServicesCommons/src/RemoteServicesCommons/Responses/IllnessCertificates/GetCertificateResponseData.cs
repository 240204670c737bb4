/*
 * Certificate fetch response holding the certificate info model together with a separate Data
 * string.
 */
using RemoteServicesCommons.Models.IllnessCertificates;

namespace RemoteServicesCommons.Responses.IllnessCertificates
{
    public class GetCertificateResponseData : BaseResponseData
    {
        public IllnessCertificateInfo IllnessCertificateInfo { get; set; }
        public string Data { get; set; }
    }
}
