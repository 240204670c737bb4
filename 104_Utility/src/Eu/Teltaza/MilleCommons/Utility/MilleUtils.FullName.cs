using System.Globalization;

namespace Eu.Teltaza.MilleCommons.Utility
{
    // DradeVia shows the users of its login list with it.
    public static partial class MilleUtils
    {
        /// <summary>Order of the parts of a person's displayed name.</summary>
        public enum FullNameFormat
        {
            /// <summary>"Mario ROSSI": name in title case, then surname in capitals.</summary>
            NomeCognome = 0,
            /// <summary>"ROSSI Mario": surname in capitals, then name in title case.</summary>
            CognomeNome = 1
        }

        public static string GetFormattedFullName(string nome, string cognome, FullNameFormat format)
        {
            string name = CultureInfo.GetCultureInfo("it-IT").TextInfo.ToTitleCase((nome ?? string.Empty).Trim().ToLower());
            string surname = (cognome ?? string.Empty).Trim().ToUpper();
            string full = format == FullNameFormat.CognomeNome ? surname + " " + name : name + " " + surname;
            return full.Trim();
        }
    }
}
