// The obfuscator's runtime helpers that PassMaker calls; not in the repo. Called signatures only:
// the string lookup decodes nothing and returns string.Empty, the initialiser does nothing.
namespace vLifLX77Hr3Dksoish0
{
    internal static class YJtGcA79hIADNjdyYxl
    {
        internal static string bEo7PY3Gi3(int index) { return string.Empty; }
    }
}

namespace RPfmf7q58DdTZPfYanW
{
    internal static class kpPTJwqyWWn3OhfvvZ4
    {
        internal static void FhQTtRl6Vj() { }
    }
}
