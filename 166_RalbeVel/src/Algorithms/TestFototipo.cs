using System;
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    /// <summary>
    /// Skin phototype test. Answer points are summed and then mapped to phototype 1 to 6.
    /// </summary>
    public static class TestFototipo
    {
        public static String Do(Dictionary<String, Object> parameters)
        {
            // Inizializzo l'oggetto risultato
            Results r = new Results();

            // Dichiaro le variabili locali
            Valori v = new Valori();

            // Imposto found = true
            r.found = true;

            // Richiamo il routo per il calcolo
            SubTestFototipo(ref r, parameters, ref v);

            // Converto il risultato in json
            return JsonConvert.SerializeObject(r, Formatting.Indented);
        } // TestFototipo

        /// <summary>
        /// Unlike the other tests this has no try/catch, so bad or missing input throws to the
        /// caller.
        /// </summary>
        private static void SubTestFototipo(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // Interrogo i valori in ingresso
            // Costruisco i parametri
            String[] aMax = new String[] { "012", "012", "0123", "01234", "0123", "0123" };
            int iRisp;

            // Calcoli
            valori.tot = 0;
            valori.acc_val = parameters["valore"].ToString().Trim();
            for (int i = 0; i < valori.acc_val.Length; i++)
            {
                iRisp = int.Parse(valori.acc_val.Substring(i, 1));
                valori.tot += long.Parse(aMax[i].Substring(iRisp - 1, 1));
            } // for i
            // Ranges: 0-1 maps to 1, 2-7 to 2, 8-12 to 3, 13 to 4, 14-15 to 5, and 16 or more to
            // 6. For example, a total of 10 gives phototype 3.
            if (valori.tot < 2) { valori.tot = 1; }
            else if (valori.tot < 8) { valori.tot = 2; }
            else if (valori.tot < 13) { valori.tot = 3; }
            else if (valori.tot < 14) { valori.tot = 4; }
            else if (valori.tot < 16) { valori.tot = 5; }
            else { valori.tot = 6; }

            // Riporto il valore
            results.messaggioAnalitycs = valori.tot.ToString();
        } // SubTestFototipo

        class Valori
        {
            public string acc_val;
            public long tot;
        } // Valori
    } // TestFototipo
} // namespace RalbeVel.Algorithms
