/*
 * String values for the two token kinds, access and refresh.
 */
namespace RemoteServicesCommons.Models.ContextManager
{
    public static class TokenType
    {
        public const string ACCESS = "access_token";
        public const string REFRESH = "refresh_token";
    }
}
