// Stand-in for the obfuscator's runtime classes (Bootstrapper, ResourceManager), which are not in
// the repo: only the signatures SharedResource and LazySingleton call, doing nothing.

internal static class Bootstrapper
{
    internal static void YSf28QGWUM() { }
}

internal static class ResourceManager
{
    internal static void AOtJyl8H1D() { }

    internal static void YUnJeh6pnf() { }

    internal static class ResourceHandle
    {
        internal static void lZoOs35J0x() { }

        internal static void u4FOZaG6ug() { }
    }
}
