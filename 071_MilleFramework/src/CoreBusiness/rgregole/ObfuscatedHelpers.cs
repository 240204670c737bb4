// Stand-ins for the obfuscator's runtime helpers that RGRBridge calls (string lookup and
// initialiser). Nothing is decoded: the lookup returns string.Empty and the initialiser does
// nothing. Jobs that need these texts (column types of GetTableFromQuery, event/error prefixes,
// the query of line 577) lack them.
namespace Jgj1sTYO6ndCNK5pAgy
{
    internal static class p5JDFpYSgaq0IB2O9oO
    {
        internal static string yyAY0RLeRj(int n) { return string.Empty; }
    }
}

namespace igcmiWkiWhIf01lohEI
{
    internal static class oSg2iHk5vUS5hmdwbHv
    {
        internal static void tsn7R1udnP() { }
    }
}
