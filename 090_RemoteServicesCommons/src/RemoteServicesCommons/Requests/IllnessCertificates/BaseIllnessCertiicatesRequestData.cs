/*
 * Shared base for the certificate requests, adding a Locale that each certificate request below
 * inherits.
 */
using RemoteServicesCommons.Models.IllnessCertificates;

namespace RemoteServicesCommons.Requests.IllnessCertificates
{
    public class BaseIllnessCertiicatesRequestData : BaseRequestData
    {
        public Locale Locale { get; set; }
    }
}
