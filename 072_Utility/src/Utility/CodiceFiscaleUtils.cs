using System.Text.RegularExpressions;

namespace Utility
{
    public static class CodiceFiscaleUtils
    {
        private static readonly int[] OddValues = { 1, 0, 5, 7, 9, 13, 15, 17, 19, 21, 2, 4, 18, 20, 11, 3, 6, 8, 12, 14, 16, 10, 22, 25, 24, 23 };

        /// <summary>
        /// True for an Italian fiscal code: 16 characters (omocodia letters allowed) with the right
        /// check letter, or an 11-digit code with the right check digit.
        /// </summary>
        public static bool Check(string cf)
        {
            cf = (cf ?? string.Empty).Trim().ToUpperInvariant();
            if (Regex.IsMatch(cf, @"^\d{11}$"))
            {
                int sum = 0;
                for (int i = 0; i < 10; i++)
                {
                    int d = cf[i] - '0';
                    if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
                    sum += d;
                }
                return (10 - sum % 10) % 10 == cf[10] - '0';
            }
            if (!Regex.IsMatch(cf, @"^[A-Z]{6}[0-9LMNPQRSTUV]{2}[A-Z][0-9LMNPQRSTUV]{2}[A-Z][0-9LMNPQRSTUV]{3}[A-Z]$")) return false;
            int total = 0;
            for (int i = 0; i < 15; i++)
            {
                char c = cf[i];
                int v = char.IsDigit(c) ? c - '0' : c - 'A';
                total += i % 2 == 0 ? OddValues[v] : v;
            }
            return (char)('A' + total % 26) == cf[15];
        }
    }
}
