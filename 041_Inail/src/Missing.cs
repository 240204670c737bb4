// Missing from the part: the namespace Page3 names (Millewin.Contract, declared nowhere) and the obfuscator's helpers
// Page1 calls: the start-up initialiser (does nothing) and the string table (decodes nothing, returns string.Empty,
// so Page1's texts, its nation combo's member names and the codes it compares with are not available).
namespace Millewin.Contract
{
}

internal static class TmfXGblMHYafl1PQ0SI
{
    internal static class mCANLHlsQ6nH9k51OGA
    {
        internal static void LIwI0yEHW9()
        {
        }
    }
}

internal static class WKr2KUMuK1RDjDX0sGf
{
    internal static class a3HDsrMCdpBbMOVGOsq
    {
        internal static string tPTMgKDdjM(int index)
        {
            return string.Empty;
        }
    }
}
