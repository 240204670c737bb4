namespace Eu.Teltaza.MilleCommons.Utility
{
    public static partial class MilleUtilsExtensionMethods
    {
        /// <summary>Name of the document's root element (the start of the XPaths into it).</summary>
        public static string DocumentElement(this string xml) => MilleUtils.DocumentElement(xml);

        public static string GetValue(this string xml, string xPath) => MilleUtils.GetValue(xml, xPath);

        public static int GetOccurrences(this string xml, string xPath) => MilleUtils.GetOccurrences(xml, xPath);
    }
}
