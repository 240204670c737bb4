/*
 * Base credentials check: passes only when username and password are both non-empty; subclasses
 * override CheckCredentials for other rules.
 */
using RemoteServicesCommons.Models;

namespace RemoteServicesCommons.Checks
{
    public abstract class BaseAbstractCredentialsCheckHelper
    {
        public virtual bool CheckCredentials(Credentials credentials)
        {
            return !string.IsNullOrEmpty(credentials.Username)
                && !string.IsNullOrEmpty(credentials.Password);
        }
    }
}
