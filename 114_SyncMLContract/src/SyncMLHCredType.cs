namespace SyncMLContract
{
    /// <summary>
    /// Lists nine credential types, numbered implicitly from Trust as 0 to HRN as 8.
    /// </summary>
    public enum SyncMLHCredType
    {
        Trust,
        Basic,
        X509,
        NONE,
        MILLENET,
        JWT,
        SARA,
        CredentAuth,
        HRN,
    }
}
