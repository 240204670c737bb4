namespace SyncClient.Common
{
    /// <summary>HTTP-style statuses the sync calls return (the server's SyncMLResponse.Status).</summary>
    internal static class Constants
    {
        public const int OK_200 = 200;
        public const int NOCONTENT_204 = 204;
        public const int SERVERERROR_500 = 500;
    }
}
