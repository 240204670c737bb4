/*
 * Holds an empty static Initialize method that does nothing when called.
 */
namespace Startup
{
    internal class Bootstrap
    {
        internal static void Initialize()
        {
        }
    }
}
