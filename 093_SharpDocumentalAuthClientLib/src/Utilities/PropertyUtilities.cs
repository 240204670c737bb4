/*
 * Encodes values as type-tagged strings and decodes them back. ConvertValue turns a DateTime,
 * double or int into text that starts with SD, SL or SI, passes strings through unchanged, and
 * returns null for null or any other type. ConvertValueO reads that tag to rebuild the typed
 * value. Encoded doubles always have the same length.
 */
using CommonLib.Exceptions;
using System;

namespace SharpDocumentalAuthClientLib.Utilities
{
    public class PropertyUtilities
    {
        public static string ConvertValue(object valueToConvert)
        {
            string result = null;

            if (valueToConvert == null)
            {
                return result;
            }

            if (valueToConvert is DateTime)
            {
                DateTime date = (DateTime)valueToConvert;

                // A DateTime is stored as its tick count, so a date one tick after
                // DateTime.MinValue encodes as SD1.
                result = "SD" + date.Ticks.ToString();
            }

            if (valueToConvert is double)
            {
                // The integer digits are padded to 47 characters and the fraction to 48, so the
                // body is a sign letter, 47 digits, a comma and 48 digits: 97 characters.
                Int32 sizeOfBigPart = 48;
                Int32 sizeOfDecimalPart = 47;

                String posPrefix = "S";
                String negPrefix = "Q";

                // The sign is carried by the prefix, so only the absolute value is formatted; any
                // dot becomes a comma, giving one fixed separator whatever the culture.
                string valueStr = Math.Abs((double)valueToConvert).ToString().Replace(".", ",");

                if (!valueStr.Contains(","))
                {
                    valueStr += ",";
                }

                // These zeros make the fraction longer than 48 characters, so the cut below always
                // yields exactly 48 digits.
                valueStr += "0000000000000000000000000000000000000000000000000";

                string intPart = valueStr.Substring(0, valueStr.IndexOf(","));

                // Prepends zeros until the integer part is 47 characters long, so 12.5 gets 45
                // zeros before 12.
                for (int i = 0; i < sizeOfDecimalPart; i++)
                {
                    intPart = "0" + intPart;

                    if (intPart.Length == sizeOfDecimalPart)
                    {
                        break;
                    }
                }

                int start = valueStr.IndexOf(",") + 1;
                string decPart = valueStr.Substring(start);

                // The fraction is already longer than 48, so the length check never matches and 48
                // zeros are added before the cut.
                for (int i = 0; i < sizeOfBigPart; i++)
                {
                    decPart = decPart + "0";

                    if (decPart.Length == sizeOfBigPart)
                    {
                        break;
                    }
                }

                decPart = decPart.Substring(0, sizeOfBigPart);

                 valueStr = intPart + "," + decPart;

                if ((Double)valueToConvert >= 0)
                {
                    valueStr = posPrefix + valueStr;
                }
                else
                {
                    valueStr = negPrefix + valueStr;
                }

                // Throws when the integer part began with 47 or more characters, because the loop
                // adds a zero before it checks the width.
                if (valueStr.Length != 2 + sizeOfDecimalPart + sizeOfBigPart)
                {
                    throw new DocumentalException("Campo double com tamanho inválido: " + valueStr, ErrorCodes.BAD_FORMAT);
                }

                result = "SL" + valueStr;
            }

            if (valueToConvert is int)
            {
                result = "SI" + valueToConvert.ToString();
            }

            if (valueToConvert is string)
            {
                result = (string)valueToConvert;
            }

            return result;
        }

        public static object ConvertValueO(string valueToConvert)
        {
            object result = null;

            if (valueToConvert == null)
            {
                return result;
            }

            // When a parse fails, continue restarts the loop with the tag already stripped, so the
            // remaining text is returned as a plain string unless it now starts with another tag.
            while (true)
            {
                if (valueToConvert.StartsWith("SD"))
                {
                    long temp = 0;

                    try
                    {
                        // Replace removes every occurrence of the tag, not only the leading one.
                        valueToConvert = valueToConvert.Replace("SD", "");
                        temp = Int64.Parse(valueToConvert);
                    }
                    catch
                    {
                        continue;
                    }

                    result = new DateTime(temp);
                    break;
                }


                if (valueToConvert.StartsWith("SL"))
                {
                    double temp = 0;

                    try
                    {
                        valueToConvert = valueToConvert.Replace("SL", "");
                        // Q marks a negative value and S a positive one. One sign letter is
                        // dropped and the sign is applied after parsing, so SLQ…12,5000… yields
                        // -12.5.
                        bool negative = valueToConvert.StartsWith("Q");
                        if (negative || valueToConvert.StartsWith("S"))
                        {
                            valueToConvert = valueToConvert.Substring(1);
                        }
                        // Double.Parse uses the current culture, so the comma is swapped for that
                        // culture's decimal separator.
                        valueToConvert = valueToConvert.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

                        temp = Double.Parse(valueToConvert);
                        if (negative)
                        {
                            temp = -temp;
                        }
                    }
                    catch
                    {
                        continue;
                    }

                    result = temp;
                    break;
                }


                if (valueToConvert.StartsWith("SI"))
                {
                    int temp = 0;

                    try
                    {
                        valueToConvert = valueToConvert.Replace("SI", "");
                        temp = Int32.Parse(valueToConvert);
                    }
                    catch
                    {
                        continue;
                    }

                    result = temp;
                    break;
                }


                // Untagged input comes back unchanged as a string.
                result = valueToConvert;
                break;
            }

            return result;
        }
    }
}
