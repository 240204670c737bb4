/*
 * Deletion response with the certificate id, a deletion id and a receive date; ReceiveDate is
 * non-nullable.
 */
using System;

namespace RemoteServicesCommons.Responses.IllnessCertificates
{
    public class DeleteCertificateResponseData : BaseResponseData
    {
        public string CertificateId { get; set; }
        public string DeletionId { get; set; }
        public DateTime ReceiveDate { get; set; }
    }
}
