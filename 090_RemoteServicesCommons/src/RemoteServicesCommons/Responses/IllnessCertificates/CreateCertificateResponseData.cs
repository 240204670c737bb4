/*
 * Certificate creation response returning the certificate id and a Data string.
 */
namespace RemoteServicesCommons.Responses.IllnessCertificates
{
    public class CreateCertificateResponseData : BaseResponseData
    {
        public string CertificateId { get; set; }
        public string Data { get; set; }
    }
}
