namespace X1V1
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
        CONNECTION_REFUSED,
        // The names the connectors and their callers use (X1V1Gateway.X1V1ConnectionGateway, DocumentSender,
        // X1V1Direct, X1V1DirectGateway, the queue plug-in and the NORVATEC gate): a synonym has the value
        // above that it names; the others are outcomes of their own.
        Ok = OK,
        Success = OK,
        Succeeded = OK,
        AuthenticationFailed = AUTH_FAILED,
        AutenticazioneFallita = AUTH_FAILED,
        InvalidCredentials = AUTH_FAILED,
        WrongCredentials = AUTH_FAILED,
        LoginError = GENERIC_KO,
        NoAccess = GENERIC_KO,
        PasswordScaduta = PASSWORD_EXPIRED,
        AccountLocked = ACCOUNT_LOCKED,
        UtenteBloccato = ACCOUNT_LOCKED,
        Suspended = ACCOUNT_LOCKED,
        RequestTimedOut = CONNECTION_REFUSED,
        // Service temporarily out of operation: a warning, the login may go on offline.
        SuspendedWarning = 8,
        PasswordNotValid = 9,
        CanRequestXSAML2 = 10
    }
}
