/*
 * Startup hook with a static Initialize method and a private flag that starts false.
 */
namespace Startup
{
    using System.Runtime.CompilerServices;
    using PrescriptionGateway;

    internal class Bootstrapper
    {
        private static bool initialized = false;

        internal static void Initialize()
        {
        }
    }
}
