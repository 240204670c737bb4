using DAO.Millewin;

namespace DAO_BASE
{
    // Members HealthBook (130) calls.
    public partial class SSOAccountManager
    {
        /// <summary>For calls about accounts in general (ExistAccountForCF), with no user.</summary>
        public SSOAccountManager() : this(string.Empty)
        {
        }

        /// <summary>The user's access token kept on this workstation (ReadWrite caching), or null when none is kept.</summary>
        public string GetAccessTokenSilent()
        {
            return ManagerProxy.getInstance().TokenManager.GetToken<string>(TokenName, userId);
        }
    }
}
