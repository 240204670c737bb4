/*
 * Sums a generic score from a string of answer digits, each counting as its value minus 1, and
 * returns the Results object as indented JSON with the total as text in messaggioAnalitycs.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class TestVari
    {
        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubTestVari(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private class Valori
        {
            public string acc_val;
            public long tot;
            public string livello_istruzione;
            public int livelloIstruzione;
            public int def_livello_istruzione_media = 2;
        }

        private static void SubTestVari(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
 
            // There is no try/catch here, so a missing valore key or a non-digit character throws
            // out of Do to its caller.
            valori.tot = 0;
            valori.acc_val = (parameters["valore"]).ToString().Trim();
            for (int riga = 0; riga < valori.acc_val.Length; riga++)
            {
                valori.tot += long.Parse(valori.acc_val.Substring(riga, 1)) - 1;
            }

            results.messaggioAnalitycs = valori.tot.ToString();

        }
    }
}
