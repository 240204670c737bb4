/*
 * Siss response types: the refresh and access-token responses inherit the token info from the
 * token response, the logout response adds nothing, and the credential response carries a
 * Credential.
 */
using RemoteServicesCommons.Models.ContextManager;

namespace RemoteServicesCommons.Responses.ContextManager
{
    public class SissTokenResponseData:BaseResponseData
    {
        public TokenInfo tokenInfo { get; set; }
    }

    public class SissRefreshTokenResponseData : SissTokenResponseData
    {
    }

    public class SissLogoutResponseData : BaseResponseData
    {
    }

    public class SissCredentialResponseData:BaseResponseData
    {
        public Credential Credential { get;set; }
    }

    public class SissAccessTokenResponseData : SissTokenResponseData
    {
    }
}
