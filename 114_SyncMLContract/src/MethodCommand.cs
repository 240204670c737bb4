/*
 * Lists six commands, numbered implicitly from DELETE as 0 to Sync as 5.
 */
namespace SyncMLContract
{
    public enum MethodCommand
    {
        DELETE,
        GET,
        PUT,
        GetCredential,
        SetCredential,
        Sync,
    }
}
