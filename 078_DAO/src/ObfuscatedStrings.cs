// The string-table and start-up helpers of the obfuscated pieces (ComAutomation, Interop.Automation,
// LateBoundCom, DradeVia): they are not in the code. Only the called signatures are here; every
// lookup returns string.Empty and the initialiser does nothing, so the texts, ProgIds and member
// names they stood for are unknown.

namespace Strings
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return string.Empty;
        }

        public static string nVmOk8Fy6K(int id)
        {
            return string.Empty;
        }
    }
}

namespace Interop.Automation
{
    internal static class TextResolver
    {
        public static string zdHnfojpgb(int id)
        {
            return string.Empty;
        }
    }

    internal static class RuntimeWarmup
    {
        public static void F7sppb81wn()
        {
        }
    }
}

namespace x4HEsfATNInsltMntbO
{
    internal static class sEVRSOAvgRgrKTACtQg
    {
        public static string MijAYco5qc(int id)
        {
            return string.Empty;
        }
    }
}
