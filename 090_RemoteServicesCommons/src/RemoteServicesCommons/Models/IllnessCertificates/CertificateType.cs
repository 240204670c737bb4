/*
 * Four certificate kinds; START is default zero, UNKNOWN is last.
 */
namespace RemoteServicesCommons.Models.IllnessCertificates
{
    public enum CertificateType
    {
        START,
        CONTINUATION,
        RELAPSE,
        UNKNOWN
    }
}
