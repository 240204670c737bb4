// Stand-ins for the obfuscator's runtime helpers that RalreDor calls (module initialiser and string
// lookup). Nothing is decoded: Loader.Initialize does nothing and Strings.Get returns
// string.Empty, so the success-code checks of RalreDorCom (OTP_request, OpenSignSession, SignDoc*,
// SignPdf, CloseSignSession) and the texts of frmToken lack their values.
namespace ModuleInit
{
    internal static class Loader
    {
        internal static void Initialize() { }
    }
}

namespace EncodedText
{
    internal static class Strings
    {
        internal static string Get(int id) { return string.Empty; }
    }
}
