/*
 * Other aliases UNKNOWN with value 3; MSP follows as 4.
 */
namespace RemoteServicesCommons.Models
{
    public enum Role
    {
        SSN,
        PLS,
        PRIVATE,
        UNKNOWN, MSP, Other = UNKNOWN
    }
}
