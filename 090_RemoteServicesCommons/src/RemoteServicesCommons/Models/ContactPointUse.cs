/*
 * Five contact point uses, with OFFICIAL as default zero value.
 */
namespace RemoteServicesCommons.Models
{
    public enum ContactPointUse
    {
        OFFICIAL,
        WORK,
        HOME,
        MOBILE,
        UNKNOWN
    }
}
