/*
 * Declares an internal startup hook with an empty static Initialize method.
 */
using App.Health.Gateway;
using System.Web.Services.Description;

namespace App.Core
{
    internal class StartupHelper
    {
        internal static void Initialize()
        {
        }
    }
}
