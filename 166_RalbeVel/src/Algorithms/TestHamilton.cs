/*
 * Sums a rating score from a string of answer digits and returns the Results object as indented
 * JSON. Each digit counts as its value minus 1, so answers coded from 1 give 0 points for the
 * first option. The total goes to messaggioAnalitycs as text.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace RalbeVel.Algorithms
{
    public static class TestHamilton
    {
        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubTestHamilton(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private class Valori
        {
            public string acc_val;
            public long tot;
        }

        private static void SubTestHamilton(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            try
            {
                valori.tot = 0;
                valori.acc_val = (parameters["valore"]).ToString().Trim();
                for (int riga = 0; riga < valori.acc_val.Length; riga++)
                {
                    // Example: "3214" gives 2 + 1 + 0 + 3 = 6, and a 0 digit subtracts 1.
                    valori.tot += long.Parse(valori.acc_val.Substring(riga, 1)) - 1;
                }
                results.messaggioAnalitycs = valori.tot.ToString();
            }
            catch
            {

                // Reached on a missing valore key or a non-digit character; the reference below is
                // still set.
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }
            results.riferimento_in_letteratura = "Hamilton M. Development of a rating scale for primary depressive illness. Br J Soc Clin Psychol. 1967 Dec;6(4):278-96. doi: 10.1111/j.2044-8260.1967.tb00530.x. PMID: 6080235";
        }


    }
}
