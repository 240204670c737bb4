/*
 * UNKNOWN comes first, so a default value reads as unknown.
 */
namespace RemoteServicesCommons.Models.IllnessCertificates
{
    public enum ExaminationType
    {
        UNKNOWN,
        HOME,
        AMBULATORIAL
    }
}
