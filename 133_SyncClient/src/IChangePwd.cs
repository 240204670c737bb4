/*
 * Declares a contract for aligning a user on a front-end host and changing passwords, where each
 * operation returns a string.
 */
namespace SyncClient
{

     /// <summary>
     /// interfaccia del SyncClient
     /// </summary>
     public interface IChangePwd
    {            
        string AlignsUser(string feHost, string fePort, string feServerName, int feType, string username, string password);
        string ChangeRRSNetPasswordFromHelpDesk(string rrsUserName, string ssrPassword, bool IsTemporary);
        string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan);
        /// <summary>
        /// Same parameters as the overload above, plus a System.Net.WebProxy.
        /// </summary>
        string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan, System.Net.WebProxy proxy);
    }
}
