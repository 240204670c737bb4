/*
 * Orders Assistito59Bis records by a full-name key made of the trimmed surname, a space and the
 * trimmed first name, with a null name part counted as empty. The FormEstr59Bis declaration here
 * adds no members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Beans;

namespace Flussi59BisCom
{
    public partial class FormEstr59Bis : Form
    {
    }

    #region SORTING_FOR_COLUMNS
    /// <summary>
    /// Ordering comparer, usable with List.Sort or similar, for sorting patients by surname and
    /// then first name.
    /// </summary>
    public class Assistito59BisComparerByFullName : IComparer<Assistito59Bis>
    {
        /// <summary>
        /// Both arguments must be non-null, because their Nome and Cognome are read directly.
        /// </summary>
        public int Compare(Assistito59Bis p1, Assistito59Bis p2)
        {

            string p1name = "";

            if (p1.Nome != null)
            {
                p1name = p1.Nome.Trim();
            }

            string p1lastName = "";

            if (p1.Cognome != null)
            {
                p1lastName = p1.Cognome.Trim();
            }

            string p2name = "";

            if (p2.Nome != null)
            {
                p2name = p2.Nome.Trim();
            }

            string p2lastName = "";

            if (p2.Cognome != null)
            {
                p2lastName = p2.Cognome.Trim();
            }

            // Cognome " Rossi " and Nome "Mario" give "Rossi Mario", so the surname decides first
            // and the first name breaks ties.
            string nomecomp1 = p1lastName + " " + p1name;
            string nomecomp2 = p2lastName + " " + p2name;

            if (nomecomp1.Equals("") && nomecomp2.Equals(""))
            {
                return 0;
            }
            // String.CompareTo compares with the current culture and is case-aware.
            return nomecomp1.CompareTo(nomecomp2);
        }
    }

    #endregion
}
