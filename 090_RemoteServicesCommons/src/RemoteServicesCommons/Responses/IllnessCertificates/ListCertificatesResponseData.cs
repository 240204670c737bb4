/*
 * Certificate list response whose constructor creates an empty IllnessCertificateInfo list, so a
 * result with no certificates is an empty list rather than null.
 */
using RemoteServicesCommons.Models.IllnessCertificates;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.IllnessCertificates
{
    public class ListCertificatesResponseData : BaseResponseData
    {
        public List<IllnessCertificateInfo> IllnessCertificateInfo { get; set; }

        public ListCertificatesResponseData()
        {
            IllnessCertificateInfo = new List<IllnessCertificateInfo>();
        }
    }
}
