/*
 * UNKNOWN comes first, so a default value reads as unknown.
 */
namespace RemoteServicesCommons.Models.IllnessCertificates
{
    public enum Facilitation
    {
        UNKNOWN,
        LIFE_SAVING_THERAPY,
        CAUSE_OF_SERVICE,
        RECOGNIZED_DISABILITY
    }
}
