namespace Eu.Teltaza.MilleCommons.Utility
{
    public static partial class MilleUtilsExtensionMethods
    {
        /// <summary>The text with its first character upper case ("la regione" -> "La regione").</summary>
        public static string ToUpperFirstChar(this string text) =>
            string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
    }
}
