// Added: frmProprieta reads and writes its yes/no options as extension calls (value.StrToYesNo(false),
// flag.YesNoToStr()), which no part declares: the host's forms of Elvetia.Millewin.Contract.Utils under those names.
using Elvetia.Millewin.Contract;

namespace MilleACN
{
    internal static class YesNoExtensions
    {
        public static bool StrToYesNo(this string value, bool defaultValue) => Utils.StrToYesNo(value, defaultValue);

        public static string YesNoToStr(this bool value) => Utils.YesNoToStr(value);
    }
}
