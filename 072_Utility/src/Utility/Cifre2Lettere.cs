namespace Utility
{
    /// <summary>Numbers written in Italian words (as on prescriptions: "due", "ventuno", "centotre").</summary>
    public static class Cifre2Lettere
    {
        private static readonly string[] Units = { "zero", "uno", "due", "tre", "quattro", "cinque", "sei", "sette", "otto", "nove", "dieci",
            "undici", "dodici", "tredici", "quattordici", "quindici", "sedici", "diciassette", "diciotto", "diciannove" };
        private static readonly string[] Tens = { "", "", "venti", "trenta", "quaranta", "cinquanta", "sessanta", "settanta", "ottanta", "novanta" };

        public static string GetLettere(int n)
        {
            if (n < 0) return "meno " + GetLettere(-n);
            if (n < 20) return Units[n];
            if (n < 100)
            {
                string t = Tens[n / 10];
                int u = n % 10;
                if (u == 0) return t;
                if (u == 1 || u == 8) t = t.Substring(0, t.Length - 1);
                return t + (u == 3 ? "tré" : Units[u]);
            }
            if (n < 1000)
            {
                int r = n % 100;
                string h = (n / 100 == 1 ? "" : Units[n / 100]) + "cento";
                if (r == 0) return h;
                return (r / 10 == 8 ? h.Substring(0, h.Length - 1) : h) + GetLettere(r);
            }
            if (n < 1000000)
            {
                int r = n % 1000;
                string th = n / 1000 == 1 ? "mille" : GetLettere(n / 1000) + "mila";
                return r == 0 ? th : th + GetLettere(r);
            }
            int rest = n % 1000000;
            string m = n / 1000000 == 1 ? "unmilione" : GetLettere(n / 1000000) + "milioni";
            return rest == 0 ? m : m + GetLettere(rest);
        }
    }
}
