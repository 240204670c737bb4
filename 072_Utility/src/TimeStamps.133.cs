namespace Utility
{
    /// <summary>Time stamps of a sync run; SyncClient (133, Sync.4.cs) imports the name only.</summary>
    public static class TimeStamps
    {
    }
}
