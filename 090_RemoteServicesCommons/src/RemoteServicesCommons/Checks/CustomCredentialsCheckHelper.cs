/*
 * Concrete credentials check helpers, one per credential type plus a fallback. ONVAC, PELRELIO,
 * MILLENET and SAR keep the base rule of non-empty username and password, MELSARIX also needs a
 * pincode, IDSESSIONE needs only a pincode, and the fallback accepts every input.
 */
using RemoteServicesCommons.Models;

namespace RemoteServicesCommons.Checks
{
    class ONVACCredentialsCheckHelper : BaseAbstractCredentialsCheckHelper
    {
    }
    /// <summary>
    /// MELSARIX also requires a non-empty pincode.
    /// </summary>
    class MELSARIXCredentialsCheckHelper : BaseAbstractCredentialsCheckHelper
    {
        public override bool CheckCredentials(Credentials credentials)
        {
            return !string.IsNullOrEmpty(credentials.Username)
                && !string.IsNullOrEmpty(credentials.Password)
                && !string.IsNullOrEmpty(credentials.Pincode);
        }
    }
    class PELRELIOCredentialsCheckHelper : BaseAbstractCredentialsCheckHelper
    {
    }
    class NullCredentialsCheckHelper : BaseAbstractCredentialsCheckHelper
    {
        /// <summary>
        /// Returned by the factory for missing or unknown types; returns true without reading
        /// credentials, so even null passes.
        /// </summary>
        public override bool CheckCredentials(Credentials credentials)
        {
            return true;
        }
    }
    class MILLENETCredentialsCheckHelper : BaseAbstractCredentialsCheckHelper
    {
    }
    class IDSESSIONECredentialsCheckHelper : BaseAbstractCredentialsCheckHelper
    {
        public override bool CheckCredentials(Credentials credentials)
        {
            // Username and password are not read at all here.
            return !string.IsNullOrEmpty(credentials.Pincode);
        }
    }
    class SARCredentialsCheckHelper : BaseAbstractCredentialsCheckHelper
    {
    }
}
