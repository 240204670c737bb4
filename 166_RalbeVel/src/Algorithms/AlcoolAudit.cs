/*
 * Totals a string of digit answers. Do creates a Results marked found, SubAlcoolAudit sums a value
 * for each character of the "valore" parameter into messaggioAnalitycs, and Do returns the Results
 * as indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class AlcoolAudit
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubAlcoolAudit(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubAlcoolAudit(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try
            {
                valori.tot = 0;
                valori.acc_val = parameters["valore"].ToString().Trim();
                for (int i = 0; i < valori.acc_val.Length; i++)
                {
                    // Each character must be a single digit d and adds d − 1, so "3412" gives 2 +
                    // 3 + 0 + 1 = 6. Any other character throws and lands in the catch.
                    valori.tot = valori.tot + (long.Parse(valori.acc_val.Substring(i, 1)) - 1);
                }
                results.messaggioAnalitycs = valori.tot.ToString();
            }
            catch
            {
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }

            // This is set outside the try, so the reference is returned whether or not the total
            // was computed.
            results.riferimento_in_letteratura = "Babor TF, Higgins-Biddle JC, Saunders JB, Monteiro MG. The Alcohol Use Disorders Identification Test Guidelines for Use in Primary Care. World Health Organization. 2001";  
        }


        private class Valori
        {
            public string acc_val;
            public long tot;
        }
    }
}
