namespace Utility
{
    /// <summary>Time stamps of a sync run; SyncClient (133, Sync.UserAndPatientData.cs) imports the name only.</summary>
    public static class TimeStamps
    {
    }
}
