// Missing from the part: the resource texts FOEngine reads. The option names are those of the
// argument lists FOEngine parses ("-q", "-c", "-o <output>"): -o is the value option that must be set,
// the font type is given with -fonttype <Link|Embed|Subset>.
namespace MilleCommons.Properties
{
    internal static class Resources
    {
        internal const string Arg_Keep_Fo = "q";
        internal const string Arg_Open_File = "c";
        internal const string Arg_Show_Result = "o";
        internal const string Arg_Kerning = "kerning";
        internal const string Arg_Block_Cache = "fonttype";
        internal const string KeepFO_SetFalse = "No output option given";
        internal const string OutputFile_NotOpen = "Cannot open the output file {0}";
        internal const string Error_Fomessage = "FO error: ";
        internal const string Error_Message = "Error: ";
        internal const string Error_Xml_Invalid = "The XML or the stylesheet is not valid";
        internal const string Error_Fo_Invalid = "The XSL-FO is not valid";
    }
}
