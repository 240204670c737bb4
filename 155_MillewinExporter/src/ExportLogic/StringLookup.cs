// Stand-in for the obfuscator's string lookup that ExportLogic and the launcher call. Nothing is
// decoded: every lookup returns string.Empty, so the texts it hides (file names, messages) are
// missing from the export.
namespace Q6XOiN2rVubXeNV7vGR
{
    internal static class StringLookup
    {
        internal static string IQ3HpMXntM(int id) { return string.Empty; }
    }
}
