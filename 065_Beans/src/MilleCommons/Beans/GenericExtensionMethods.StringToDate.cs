using System;
using System.Globalization;

namespace Eu.Teltaza.MilleCommons.Beans.Beans
{
    public static partial class GenericExtensionMethods
    {
        /// <summary>
        /// Date in the text (current culture, then invariant, then yyyyMMdd), or null when the text
        /// is blank or holds no date.
        /// </summary>
        public static DateTime? StringToDate(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            if (DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)
                || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParseExact(value.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }
    }
}
