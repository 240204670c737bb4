/*
 * Chooses the IAuth implementation for a gate request by checking whether the request's parameter
 * collection has a "DataExpiration" key.
 */
using MilleAuth;
using Utility;

namespace Authentication.Selection
{
    internal static class AuthenticatorFactory
    {

        internal static IAuth SelectAuthenticator(GateParameters parameters)
        {
            IAuth result;
            if (parameters.Parameter.ContainsKey("DataExpiration"))
            {
                result = new MghtAuth2F();
            }
            else
            {
                // Any request without that key gets MwinAuth2F.
                result = new MwinAuth2F();
            }
            return result;
        }
    }
}
