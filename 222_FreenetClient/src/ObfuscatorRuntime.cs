// Stand-in for the obfuscator's runtime initialiser that ResourceDecoder's TagHolder calls
// (the obfuscator's own runtime is not in the repo). It decodes nothing and does nothing.
namespace X9ryeMk18kiNnMwRZI
{
    internal static class AOw4ynARPqfZ7nghcj
    {
        internal static void VrgK6JG4l()
        {
        }
    }
}
