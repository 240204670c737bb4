namespace Eu.Teltaza.MilleCommons.Utility
{
    // Plug-in 142: the extension form of MilleUtils.RemoveXmlInvalidChar.
    public static partial class MilleUtilsExtensionMethods
    {
        public static string RemoveXmlInvalidChar(this string xml)
        {
            return MilleUtils.RemoveXmlInvalidChar(xml);
        }
    }
}
