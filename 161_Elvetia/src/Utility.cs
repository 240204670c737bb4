/*
 * Static helpers for XML reading, integer checks and identifier generation. The XmlNode extension
 * turns a null node into an empty string. The identifier builder puts the region and ASL codes,
 * the fiscal code, the current time and five random digits into a fixed dotted prefix.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;


namespace Elvetia
{
    static class Utility
    {
        /// <summary>
        /// Metodo di estensione che ritorna stringa.empty quando il nodo è null
        /// </summary>
        internal static string ValueNull(this XmlNode xelement)
        {
            return xelement == null ? string.Empty : xelement.InnerText;
        }

        /// <summary>
        /// Metodo per verificare se la stringa in input è numerica
        /// </summary>
        internal static bool IsNumeric(string input)
        {
            int test;
            // Only strings that parse as Int32 pass, so "12.5" or values beyond the int range
            // return false.
            return int.TryParse(input, out test);
        }

        internal static string GeneraUID(string codiceFiscaleMedico, string codiceRegioneMedico, string codiceAslMedico)
        {
            // Region and ASL codes are joined with no separator, so "08" and "101" give segment
            // "08101".
            return string.Format("2.16.840.1.113883.2.9.2.{0}{1}.4.{2}.{3}.{4}",
                codiceRegioneMedico, codiceAslMedico, codiceFiscaleMedico,
                DateTime.Now.ToString("ddHHmmssMM"), GetUniqueKey(5));
        }

        private static string GetUniqueKey(int maxSize)
        {
            Random random = new Random();
            var chars = "1234567890";

            StringBuilder result = new StringBuilder();
            // Each position draws one digit independently, so repeats are possible, and maxSize 0
            // returns an empty string.
            for (int i = 0; i < maxSize; i++)
            {
                char c = chars[random.Next(0, chars.Length)];
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
