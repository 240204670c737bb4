namespace ELDEREL
{
    /// <summary>
    /// Members have implicit values: OK is 0, and each following member counts upward.
    /// </summary>
    public enum LoginResponse
    {
        OK,
        AUTH_FAILED,
        GENERIC_KO,
        PASSWORD_EXPIRED,
        INVALID_TIMESTAMP,
        CLIENT_ERROR,
        ACCOUNT_LOCKED,
        CONNECTION_REFUSED
    }
}
