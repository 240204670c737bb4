/*
 * Stateless helpers that map test-outcome strings to one-letter codes and check whether two
 * optional dates cover exactly one whole calendar month.
 */
using System;

namespace Flussi59BisCom
{
    public static class FlussiUtils
    {
        // A risk value that is not a number is sent as this exclusion code ("2", as ManagerPdta15
        // sends it for the same value).
        public const string MOTIVO_ESCLUSIONE = "2";

        /// <summary>
        /// The match ignores case, so "POS" gives "P", "Neg" gives "N" and any other text is
        /// returned unchanged. A null argument throws at ToLower.
        /// </summary>
        public static string CodificaEsitoAccertamento(string vuale)
        {
            if (!vuale.ToLower().Equals("pos"))
            {
                if (!vuale.ToLower().Equals("neg"))
                {
                    return vuale;
                }
                return "N";
            }
            return "P";
        }
        /// <summary>
        /// Returns true only if both dates are set, share year and month, start on day 1 and end on
        /// that month's last day; the time of day is ignored.
        /// </summary>
        public static bool CheckIfValidMonth(DateTime? dateInizioEstrazione, DateTime? dateFineEstrazione)
        {
            bool res = false;
            if (dateInizioEstrazione != null && dateFineEstrazione != null)
            {
                // The length comes from the end date's year and month, so leap years count: in a
                // 29-day February, an end on day 28 gives false.
                int daysInMonth = DateTime.DaysInMonth(dateFineEstrazione.Value.Year, dateFineEstrazione.Value.Month);
                if (dateInizioEstrazione.Value.Year == dateFineEstrazione.Value.Year)
                {
                    if (dateInizioEstrazione.Value.Month == dateFineEstrazione.Value.Month)
                    {
                        if (dateInizioEstrazione.Value.Day == 1)
                        {
                            if (dateFineEstrazione.Value.Day == daysInMonth)
                            {
                                res = true;
                            }
                        }
                    }
                }
            }
            return res;
            
        }
    }
}
