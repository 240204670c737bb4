namespace MilleBridge
{
    /// <summary>What a sync lock (MilleDbStorage.SyncMLInProgress*) holds; the other names are the same kinds under the callers' older spellings.</summary>
    public enum SyncLockType
    {
        Patient,
        User,
        User_From_Server,
        Queue,
        PATIENT = Patient,
        Paziente = Patient,
        Utente = User,
    }
}
