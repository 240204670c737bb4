// Missing obfuscator helpers the riceviPip clients call. Their texts are not in the code and are not
// decoded: zHXFYJFsji returns string.Empty and the initialiser MEcEzULuZu does nothing.
namespace KbunWTFBIKxAmA2uFSv
{
    internal static class lQajhhFsitL8tnpX7Ba
    {
        internal static string zHXFYJFsji(int id) { return string.Empty; }
    }
}

namespace tP0jjWjIt4s1dqgCsMm
{
    internal static class jZ7Yrsjwh2VU7nHbRhr
    {
        internal static void MEcEzULuZu() { }
    }
}
