/*
 * Contact point kinds EMAIL, TELEPHONE and UNKNOWN; EMAIL is default zero.
 */
namespace RemoteServicesCommons.Models
{
    public enum ContactPointType
    {
        EMAIL,
        TELEPHONE,
        UNKNOWN
    }
}
