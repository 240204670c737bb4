/*
 * Scores an ischemic test from a string of per-item answer digits and returns the Results object
 * as indented JSON. SubTestHachinskiIschemicScore adds an item's weight whenever its answer digit
 * is above 1. It writes the total as text to messaggioAnalitycs and leaves risultato_numerico
 * unset.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class TestHachinskiIschemicScore
    {
        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubTestHachinskiIschemicScore(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private class Valori
        {
            public string acc_val;
            public long tot;
        }

        private static void SubTestHachinskiIschemicScore(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            try
            {
                valori.tot = 0;
                valori.acc_val = (parameters["valore"]).ToString().Trim();
                // Holds one weight character per item, matched to the answer at the same position.
                // An answer string longer than this table throws inside Substring and ends in the
                // catch below.
                String pesi = "2121111112122";
                for (int riga = 0; riga < valori.acc_val.Length; riga++)
                {
                    // Digits 0 and 1 add nothing; for example, the answers "21" add only the first
                    // weight.
                    if (long.Parse(valori.acc_val.Substring(riga, 1)) > 1)
                    {
                        valori.tot += long.Parse(pesi.Substring(riga, 1));
                    }
                }
                results.riferimento_in_letteratura = "Hachinski VC, Iliff LD, Zilhka E, Du Boulay GH, McAllister VL, Marshall J, Russell RW, Symon L.  (1975) Cerebral blood flow in dementia. Arch Neurol. 1975;32:632-7.";
                results.messaggioAnalitycs = valori.tot.ToString();
            }
            catch
            {
                // A missing valore key or a non-digit character also lands here, and
                // messaggioAnalitycs is then left unset.
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }
            // The reference is set after the try block, so it is present even when reading the
            // answers failed.
            results.riferimento_in_letteratura = "Hachinski VC, Iliff LD, Zilhka E, Du Boulay GH, McAllister VL, Marshall J, Russell RW, Symon L.  (1975) Cerebral blood flow in dementia. Arch Neurol. 1975;32:632-7.";

        }
    }
}
