using System;
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    /// <summary>
    /// Katz ADL index. "valore" is a digit string with one answer per activity, up to six.
    /// </summary>
    public static class TestAdlKatz1970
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
            SubTestAdlKatz1970(ref r, parameters, ref v);

            // Converto il risultato in json
            return JsonConvert.SerializeObject(r, Formatting.Indented);
        } // TestAdlKatz1970

        /// <summary>
        /// A digit of 0, a digit above the option count, a non-digit, or more than six digits
        /// throws and is reported as missing data.
        /// </summary>
        private static void SubTestAdlKatz1970(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try
            {
                // Interrogo i valori in ingresso
                // Costruisco i parametri
                String[] aMax = new String[] { "110", "110", "100", "100", "100", "110" };
                int iRisp;

                // Calcoli
                valori.tot = 0;
                valori.acc_val = parameters["valore"].ToString().Trim();
                for (int i = 0; i < valori.acc_val.Length; i++)
                {
                    iRisp = int.Parse(valori.acc_val.Substring(i, 1));
                    // Example: "111111" gives 6 and "333333" gives 0.
                    valori.tot += long.Parse(aMax[i].Substring(iRisp - 1, 1));
                } // for i

                // Riporto il valore
                results.messaggioAnalitycs = valori.tot.ToString();
            }
            catch
            {
                // Gestione dell'errore, ci suno dati assenti
                results.risultato_informazione = "Mancano dati nell'ingresso";
            } // try

            // Il riferimento alla letteratura dell'algoritmo
            results.riferimento_in_letteratura = "Katz S, Downs TD, Cash HR, et al: “Progress in the development of the index of ADL.” Gerontologist 10:20-30, 1970. Copyright © The Gerontological Society of America.";
        } // SubTestAdlKatz1970

        class Valori
        {
            public string acc_val;
            public long tot;
        } // Valori
    } // TestAdlKatz1970
} // namespace RalbeVel.Algorithms
