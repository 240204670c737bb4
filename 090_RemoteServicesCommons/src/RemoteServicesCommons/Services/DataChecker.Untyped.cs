namespace RemoteServicesCommons.Services
{
    /// <summary>
    /// Untyped form of DataChecker&lt;T&gt;, the type DataCheckerFactory hands out.
    /// </summary>
    public interface DataChecker
    {
    }
}
