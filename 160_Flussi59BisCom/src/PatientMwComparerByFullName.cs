/*
 * Orders PazienteMW records by surname, then first name, by comparing one trimmed "surname name"
 * string built for each patient.
 */
using Beans;
using System.Collections.Generic;

namespace Flussi59BisCom
{
    public class PatientMwComparerByFullName : IComparer<PazienteMW>
    {
        public int Compare(PazienteMW p1, PazienteMW p2)
        {
            string p1_nome = "";
            if (p1.Nome != null)
            {
                p1_nome = p1.Nome.Trim();
            }
            string p1_cognome = "";
            if (p1.Cognome != null)
            {
                p1_cognome = p1.Cognome.Trim();
            }
            string p2_nome = "";
            if (p2.Nome != null)
            {
                p2_nome = p2.Nome.Trim();
            }
            string p2_cognome = "";
            if (p2.Cognome != null)
            {
                p2_cognome = p2.Cognome.Trim();
            }

            // Null names become empty and outer spaces are trimmed, so a surname of Rossi and a
            // name of Mario give "Rossi Mario", which sorts by surname first.
            string p1_fullName = p1_cognome + " " + p1_nome;
            string p2_fullName = p2_cognome + " " + p2_nome;

            if (p1_fullName.Equals("") && p2_fullName.Equals(""))
                return 0;

            // String.CompareTo orders the strings using the current culture.
            return p1_fullName.CompareTo(p2_fullName);
        }
    }
}
