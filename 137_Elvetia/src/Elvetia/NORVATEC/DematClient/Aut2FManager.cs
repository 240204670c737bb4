/*
 * Chooses the two-factor authentication implementation from the gate parameters, so callers
 * receive an IAuth without naming a concrete class.
 */
using MilleAuth;
using Elvetia.Security;
using System.Windows.Forms;
using Utility;
namespace Elvetia.NORVATEC.DematClient
{
    /// <summary>
    /// Segregate MilleAuth and Millewin.
    /// </summary>

    internal static class Aut2FManager
    {
        internal static IAuth getIAuth(GateParameters glb_params)
        {
            IAuth iaut2F;

            // Only the key's presence matters and its value is not read, so any value selects
            // MghtAuth2F.
            if (glb_params.Parameter.ContainsKey("MlAuth2F"))
            {
                iaut2F = new MghtAuth2F();
            }
            else
            {
                iaut2F = new MwinAuth2F();
            }

            return iaut2F;
        }
    }
}
