/*
 * Supplies the initialization hook the COM client calls first; every body here is empty.
 */
using System.Runtime.CompilerServices;
using System.Reflection.Emit;

namespace Startup 
{
    class Bootstrapper
    {
        internal static void EnsureInitialized()
        {
        }

        public Bootstrapper()
        {
        }

        static Bootstrapper()
        {
        }
    }

}
