/*
 * Three-value response status, OK, KO and UNKNOWN, with OK as the default zero value.
 */
namespace CommonUtils.Notifications
{
    public enum ResponseStatus
    {
        OK,
        KO,
        UNKNOWN
    }
}
