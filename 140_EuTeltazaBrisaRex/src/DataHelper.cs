namespace Eu.Teltaza.BrisaRex
{
    using System;
    using System.Globalization;
    using System.Data;
    using System.Security;

    /// <summary>
    /// Helper class for data type conversions/translations.
    /// </summary>
    internal static class DataHelper
    {
        /// <summary>
        /// Converts a <see cref="DateTime"/> to a string.
        /// </summary>
        /// <param name="dateTime">The <see cref="DateTime"/> to be converted.</param>
        /// <param name="format">The format of the string.</param>
        /// <param name="provider">The format provider.</param>
        /// <returns>The <see cref="DateTime"/> converted to a string using the specified format.</returns>
        /// <remarks>If dateTime is not set, an empty string is returned.</remarks>
        public static String ToString(DateTime? dateTime, String format, IFormatProvider provider)
        {
            if (!dateTime.HasValue)
            {
                return String.Empty;
            }

            return dateTime.Value.ToString(format, provider);
        }

        /// <summary>
        /// Converts a string to a nullable <see cref="DateTime"/>.
        /// </summary>
        /// <param name="dateTime">The string to be converted.</param>
        /// <param name="format">The date format.</param>
        /// <returns>The converted string or a null reference if dateTime is null or empty.</returns>
        public static DateTime? ToNullableDateTime(String dateTime, String format)
        {
            if (String.IsNullOrEmpty(dateTime))
            {
                return null;
            }

            return DateTime.ParseExact(dateTime, format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a <see cref="DataRow"/> field value to the specified type. Nullable types are handled and ensured to be non empty.
        /// </summary>
        /// <typeparam name="T">The type to convert to.</typeparam>
        /// <param name="row">A <see cref="DataRow"/>.</param>
        /// <param name="fieldName">A field name in the <see cref="DataRow"/>.</param>
        /// <returns>A value.</returns>
        public static T CastField<T>(DataRow row, String fieldName)
        {
            try
            {
                // A column that is missing is treated the same as a DBNull value, so both give the
                // default.
                if (row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
                {
                    Type t = typeof(T);
                    // Convert.ChangeType does not accept Nullable<T> as a target, so the
                    // conversion uses the underlying type.
                    Type u = Nullable.GetUnderlyingType(t);
                    if (u != null)
                    {
                        t = u;
                    }

                    return (T)Convert.ChangeType(row[fieldName], t);
                }
                else
                {
                    // For string the missing value becomes empty instead of null. Other types get
                    // default(T), which is null for nullable types.
                    if (typeof(T) == typeof(String))
                    {
                        return (T)Convert.ChangeType(String.Empty, typeof(T));
                    }
                    else
                    {
                        return default(T);
                    }
                }
            }
            catch (Exception ex)
            {
                // Conversion failures are wrapped with the field name, and the original exception
                // is kept as the inner exception.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    $@"Il campo di nome {fieldName} non può essere convertito al tipo {typeof(T).Name}", ex);
            }
        }

        /// <summary>
        /// Converts a nullable type to its non nullable equivalent.
        /// </summary>
        /// <param name="type">A nullable <see cref="Type"/>.</param>
        /// <returns>The nullable type converted into its non nullable equivalent.</returns>
        /// <remarks>If the type is not a nullable type, its unmodified value is returned.</remarks>
        public static Type ToNonNullableType(Type type)
        {
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        /// <summary>
        /// Converts null to <see cref="DBNull.Value"/>.
        /// </summary>
        /// <param name="o">An object.</param>
        /// <returns>If the object is null, <see cref="DBNull.Value"/> is returned.</returns>
        public static Object NullToDBNullValue(Object o)
        {
            if (o == null)
            {
                return DBNull.Value;
            }

            return o;
        }

        /// <summary>
        /// Convert an exception and its inner exceptions into a string by concatenating exception messages. Good for error notification.
        /// </summary>
        /// <param name="ex">The exception to be processed.</param>
        /// <returns>All the exception messages concatenated. </returns>
        public static String GetAllExceptionMessages(Exception ex)
        {
            if (ex == null)
            {
                return "";
            }
            // Each message is preceded by a space, so the result starts with a space when ex is
            // not null.
            return " " + ex.Message + GetAllExceptionMessages(ex.InnerException);
        }

        /// <summary>
        /// Converts a generic string into a LHA compliant string
        /// </summary>
        public static String TranslateToLHAFormat(String s)
        {
            // Null and empty input both give an empty string, so callers never receive null.
            if (String.IsNullOrEmpty(s))
            {
                return String.Empty;
            }

            // prima il DBCS must be
            s = s.ToUpper(CultureInfo.InvariantCulture);

            // REGOLE COMUNI A TUTTI GI PARAMETRI DOVE E' APPLICABILE IL DBCS

            // REGOLA S.E. "è" -> "e"
            s = s.Replace("È", "e");

            // REGOLA S.O. caratteri \ " -> " "
            s = s.Replace("\"", " ");
            // Apostrophes are replaced with spaces, so a name such as D'ANGELO is stored as D
            // ANGELO.
            s = s.Replace("'", " ");

            // Only ", " is replaced, by a single space. A comma with no space after it is left as
            // it is.
            s = s.Replace(", ", " ");

            // REGOLA SOTTOLINEATURA (underscore) -> "-"
            s = s.Replace("_", " ");

            // REGOLA CARATTERI SPECIALI
            s = s.Replace("©", "OO");
            // This runs after upper-casing, so the replacement text is added in the exact case
            // written here.
            s = s.Replace("Š", "S'");
            s = s.Replace("„", "a''");
            s = s.Replace("€", "e''");

            //significa spazio di sopra
            s = s.Replace("¯", " ");

            // The replacements do not change the length, except where the text grows (for example
            // © becomes OO). No length limit is applied here.
            return s;
        }

        /// <summary>
        /// Converts a generic string into a LHA XML compliant string (XML indicates that the agreement is not to limit the string to 39 chars)
        /// </summary>
        public static String TranslateToLHAFormatXML(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                return String.Empty;
            }

            // Escaping happens after the translation, so XML special characters added or left by
            // the rules are escaped as well.
            return SecurityElement.Escape(TranslateToLHAFormat(s));
        }
    }
}
