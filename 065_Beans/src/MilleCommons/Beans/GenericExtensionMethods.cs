using System.Collections.Generic;

namespace Eu.Teltaza.MilleCommons.Beans.Beans
{
    /// <summary>
    /// Helpers the older callers reach under this name. The hex conversions are Beans.Utils'
    /// ConvertToHex/ConvertHexToString under their older names.
    /// </summary>
    public static partial class GenericExtensionMethods
    {
        public static string StringToHex(this string value)
        {
            return global::Beans.Utils.ConvertToHex(value);
        }

        public static string HexToString(this string hex)
        {
            return global::Beans.Utils.ConvertHexToString(hex);
        }

        /// <summary>Hex ("esa") form to plain text; the same as HexToString.</summary>
        public static string esa2string(this string esa)
        {
            return global::Beans.Utils.ConvertHexToString(esa);
        }

        /// <summary>
        /// Value stored under key, or null when the collection is null or lacks the key.
        /// </summary>
        public static string GetParameter(this IDictionary<string, string> parameters, string key)
        {
            string value;
            if (parameters != null && key != null && parameters.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
