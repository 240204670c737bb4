using System.Net;
using DAO.Millewin;
using Newtonsoft.Json.Linq;
using Utility;

namespace SyncClient
{
    /// <summary>
    /// RRS.Net password changes (Sync's IChangePwd): each call posts its values as JSON to the cloud
    /// sync server (address from the cloud properties) and returns the server's answer.
    /// </summary>
    public class ChangePwd : IChangePwd
    {
        private static readonly BReq Requester = new BReq();

        public string AlignsUser(string feHost, string fePort, string feServerName, int feType, string username, string password)
        {
            return Post("AlignsUser", new JObject { ["feHost"] = feHost, ["fePort"] = fePort, ["feServerName"] = feServerName, ["feType"] = feType, ["username"] = username, ["password"] = password }, null);
        }

        public string ChangeRRSNetPasswordFromHelpDesk(string rrsUserName, string ssrPassword, bool IsTemporary)
        {
            return Post("ChangePasswordFromHelpDesk", new JObject { ["username"] = rrsUserName, ["password"] = ssrPassword, ["temporary"] = IsTemporary }, null);
        }

        public string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan)
        {
            return ChangeRRSNetPassword(userId, newPassword, IsTemporary, pwdSpan, null);
        }

        public string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan, WebProxy proxy)
        {
            return Post("ChangePassword", new JObject { ["userId"] = userId, ["password"] = newPassword, ["temporary"] = IsTemporary, ["days"] = pwdSpan }, proxy);
        }

        private static string Post(string action, JObject body, WebProxy proxy)
        {
            CloudUtility.ReadCloudProperties(out string endpoint, out string port, out bool useHttps);
            string url = CloudUtility.GetCloudUrl(useHttps, endpoint, port) + "/Sync/Lib/V1/SyncUser/" + action;
            return Requester.HttpPost(url, body.ToString(), string.Empty, string.Empty, null, 60000, proxy);
        }
    }
}
