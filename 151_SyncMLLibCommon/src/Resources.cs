namespace SyncMLLibCommon
{
    /// <summary>
    /// Results of the engine's Do methods that SyncClient (133) tests, and the origin it gives
    /// new tokens. Unspecified is what the engine returns when a write fails.
    /// </summary>
    public static class Resources
    {
        public const string Unspecified = "-1";
        public const string UserPresent = "UserPresent";
        public const string CompletePatientAlreadyExists = "CompletePatientAlreadyExists";
        public const string IdSConnessione = MilleBridge.MilleDbStorage.gettoni_origin_client;
    }
}
