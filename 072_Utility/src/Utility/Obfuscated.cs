// Stand-ins for the obfuscator's string helpers that the compiled files call but that were not
// shipped: they decode nothing and return string.Empty. The jobs that need those texts (the SISS
// registry key, marker and address, the device message name) lack them.
internal static class ResourceLookup
{
    internal static class Decoder
    {
        internal static string oj3EhGSpW3(int id) => string.Empty;
    }
}

internal static class Strings
{
    internal static string Get(int id) => string.Empty;
}

namespace hflNh28D2oFKlL5vRbX
{
    internal static class bXQ2Dd8VL3CnBSKdd28
    {
        internal static string POFr8UOJdW(int id) => string.Empty;
    }
}

namespace SmartCardLib
{
    // The obfuscated flag/parameter enums of the CryptoAPI declarations; their members were not shipped.
    internal static partial class NativeMethods
    {
        internal enum xMK8dA99S2E1T3OvlYx : uint { }
        internal enum aSjGWi9V5F5sxCDb7hy : uint { }
        internal enum XVb66R9TRnP2OQgF1Wm : uint { }
    }
}
