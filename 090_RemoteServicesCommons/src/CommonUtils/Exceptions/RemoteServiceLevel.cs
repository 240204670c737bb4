/*
 * Four level names whose underlying values run 0 to 3 in declared order.
 */
namespace CommonUtils.Exceptions
{
    public enum RemoteServiceLevel
    {
        ERROR,
        WARNING,
        INFO,
        DANGER
    }

}
