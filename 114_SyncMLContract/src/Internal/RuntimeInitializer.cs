/*
 * Declares an internal static Initialize method alongside a private static boolean flag.
 */
namespace SyncMLContract.Internal
{
    internal class RuntimeInitializer
    {
        private static bool initialized;

        internal static void Initialize()
        {
        }
    }
}
