namespace SoleRpcClient
{
    /// <summary>What the user did in PasswordForm.</summary>
    internal enum CredentialAction
    {
        Skipped,
        Entered,
        Changed
    }
}
