using System;
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class TestAdlKurianskyGurland1976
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
            SubTestAdlKurianskyGurland(ref r, parameters, ref v);

            // Converto il risultato in json
            return JsonConvert.SerializeObject(r, Formatting.Indented);
        } // TestAdlKurianskyGurland1976

        /// <summary>
        /// Each character is one answered item scored as digit minus 1, so "1" counts 0 points.
        /// </summary>
        private static void SubTestAdlKurianskyGurland(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try
            {
                // Interrogo i valori in ingresso

                // Calcoli
                valori.tot = 0;
                valori.acc_val = parameters["valore"].ToString().Trim();
                for (int i = 0; i < valori.acc_val.Length; i++)
                {
                    // Example: "123" gives 0 + 1 + 2 = 3. A non-digit throws and is reported as
                    // missing data.
                    valori.tot += long.Parse(valori.acc_val.Substring(i, 1)) - 1;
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
            results.riferimento_in_letteratura = "Kuriansky J, Gurland B. The performance test of activities of daily living. Int J Aging Hum Dev. 1976;7(4):343-52. doi: 10.2190/x45l-tww7-wxxy-ka6k. PMID: 1024104";
        } // SubTestAdlKurianskyGurland

        class Valori
        {
            public string acc_val;
            public long tot;
        } // Valori
    } // TestAdlKurianskyGurland1976
} // namespace RalbeVel.Algorithms
