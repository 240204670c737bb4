/*
 * Compares and validates clock times written as "HH:mm" or "HH.mm" text. LessOrEquals and Less
 * first check both arguments with TimeIsValid and throw ArgumentException on a bad value rather
 * than returning false. They then read hours and minutes with TimeSplit and compare the hours
 * before the minutes.
 */
using System;
using System.Text.RegularExpressions;

namespace Elvetia.Scheduler
{
    /// <summary>
    /// Contains some utility methods used to manipulate and
    /// extract informations from time expressions.
    /// </summary>
    public class TimeUtils
    {
        /// <summary>
        /// Returns true when begin is at or before end; equal times such as "08:30" and "08.30"
        /// give true, because TimeSplit ignores the separator character.
        /// </summary>
        public static bool LessOrEquals(string begin, string end)
        {
            if (!TimeIsValid(begin.Replace('.', ':'))) {
                throw new ArgumentException("Invalid time: " + begin, "begin");
            }

            if (!TimeIsValid(end.Replace('.', ':'))) {
                throw new ArgumentException("Invalid time: " + end, "end");
            }

            int beginH, beginM, endH, endM;

            TimeSplit(begin, out beginH, out beginM);
            TimeSplit(end, out endH, out endM);

            if (beginH < endH) {
                return true;
            } else if (endH < beginH) {
                return false;
            }

            if (beginM < endM) {
                return true;
            } else if (endM < beginM) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Strict version: identical times give false, so "10:00" against "10:00" is false while
        /// LessOrEquals gives true.
        /// </summary>
        public static bool Less(string begin, string end)
        {
            if (!TimeIsValid(begin.Replace('.', ':'))) {
                throw new ArgumentException("Invalid time: " + begin, "begin");
            }

            if (!TimeIsValid(end.Replace('.', ':'))) {
                throw new ArgumentException("Invalid time: " + end, "end");
            }

            int beginH, beginM, endH, endM;

            TimeSplit(begin, out beginH, out beginM);
            TimeSplit(end, out endH, out endM);

            if (beginH < endH) {
                return true;
            } else if (endH < beginH) {
                return false;
            }

            if (beginM < endM) {
                return true;
            } else if (endM < beginM || endM == beginM) {
                return false;
            }

            return true;
        }

        public static bool TimeIsValid(string time)
        {
            if (time == null) {
                return false;
            }

            Regex re = new Regex(@"^\d+[\.\:]\d+$");
            if (!re.IsMatch(time)) {
                return false;
            }

            int hours;
            // Hours come from the first two characters, so "7:05" fails because "7:" does not
            // parse as a number; "07:05" passes.
            if (!int.TryParse(time.Substring(0,2), out hours)) {
                return false;
            }

            int minutes;
            // Minutes are the two characters after the separator; the length check keeps
            // Substring(3,2) from throwing on a string like "12:5".
            if (time.Length < 5 || !int.TryParse(time.Substring(3,2), out minutes)) {
                return false;
            }

            if (0 > hours || hours > 23) {
                return false;
            }

            if (0 > minutes || minutes > 59) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does no checking of its own, so callers validate first; a short or non-numeric string
        /// makes Substring or int.Parse throw. "23:07" gives 23 and 7.
        /// </summary>
        public static void TimeSplit(string time, out int hours, out int minutes)
        {
            hours = int.Parse(time.Substring(0, 2));
            minutes = int.Parse(time.Substring(3, 2));
        }
    }
}
