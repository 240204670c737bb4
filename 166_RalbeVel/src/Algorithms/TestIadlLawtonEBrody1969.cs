/*
 * Scores an instrumental activities test from a string of answer digits and returns the Results
 * object as indented JSON. Each answer is compared with the threshold at the same position, and
 * every answer below its threshold adds one point. The count in messaggioAnalitycs therefore
 * ranges from 0 to the number of answers.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class TestIadlLawtonEBrody1969
    {

        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubTestIadlLawtonEBrody1969(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private class Valori
        {
            public string acc_val;
            public long tot;
        }

        private static void SubTestIadlLawtonEBrody1969(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            try
            {
                // Holds one threshold per item. An answer string longer than five characters makes
                // Substring throw, which ends in the catch.
                string pesi = "42423";
                valori.tot = 0;
                valori.acc_val = (parameters["valore"]).ToString().Trim();
                for (int riga = 0; riga < valori.acc_val.Length; riga++)
                {
                    if (long.Parse(valori.acc_val.Substring(riga, 1)) < long.Parse(pesi.Substring(riga, 1)))
                    {
                        valori.tot += 1;
                    }
                }
                results.messaggioAnalitycs = valori.tot.ToString();
            }
            catch
            {

                // A missing valore key or a non-digit character also lands here, leaving
                // messaggioAnalitycs unset.
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }
            results.riferimento_in_letteratura = "Lawton MP, Brody EM. Assessment of older people: self-maintaining and instrumental activities of daily living. Gerontologist. 1969 Autumn;9(3):179-86. PMID: 5349366";
        }
    }
}
