/*
 * Stages renal function from a creatinine clearance value and a proteinuria flag and returns the
 * Results object as indented JSON. SubStadiazioneInsufficienzaRenaleSimg2004 reads both inputs
 * through two local helpers, which map missing or empty values to 0 and to "false". It marks the
 * case not applicable when no clearance is available. Otherwise it writes one stage text into
 * risultato_testo and leaves risultato_numerico untouched.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class StadiazioneInsufficienzaRenaleSimg2004
    {
        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubStadiazioneInsufficienzaRenaleSimg2004(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private class Valori
        {
            public double clearance_creatinina_cc_min;
            public string proteinuria_24h_maggiore_3_gr;
        }

        private static void SubStadiazioneInsufficienzaRenaleSimg2004(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            valori.clearance_creatinina_cc_min = GetParametroAsDouble(parameters, "accertamento.risultato.clearance_creatinina");

            // Only the exact text "true" counts as positive later on.
            valori.proteinuria_24h_maggiore_3_gr = GetParametroAsString(parameters, "parametro.stato3.proteinuria_24h_maggiore_5_gr");

            results.riferimento_in_letteratura = "";

            if (valori.clearance_creatinina_cc_min == 0)
            {
                results.applicabile = false;
                results.messaggioAnalitycs += "Applicabile solo se: Clearence della creatinina disponibile";
            }


            // Applicability follows whether any message has been recorded, so a clearance of 0,
            // including a missing one, is what blocks the staging here.
            if (string.IsNullOrEmpty(results.messaggioAnalitycs))
                results.applicabile = true;
            else
                results.applicabile = false;

            if (results.applicabile)
            {
                // Thresholds fall through from highest to lowest: above 89 is stage 1 or normal
                // depending on proteinuria, 60 up to 89 is stage 2, 30 to under 60 is stage 3, 15
                // to under 30 is stage 4, and anything lower is stage 5. Example: 45 gives stage
                // 3, and 89.5 counts as above 89.
                if (valori.clearance_creatinina_cc_min > 89)
                {
                    if (valori.proteinuria_24h_maggiore_3_gr == "true")
                        results.risultato_testo = "Insufficienza renale stadio 1";
                    else
                        results.risultato_testo = "Funzione renale nella norma";
                }
                else if (valori.clearance_creatinina_cc_min >= 60)
                    results.risultato_testo = "Insufficienza renale stadio 2";
                else if (valori.clearance_creatinina_cc_min >= 30)
                    results.risultato_testo = "Insufficienza renale stadio 3";
                else if (valori.clearance_creatinina_cc_min >= 15)
                    results.risultato_testo = "Insufficienza renale stadio 4";
                else
                    results.risultato_testo = "Insufficienza renale stadio 5";
            }
        }

        private static double GetParametroAsDouble(Dictionary<string, object> parameters, string key)
        {
            object value;
            if (parameters.TryGetValue(key, out value))
            {

                if (String.IsNullOrEmpty(value.ToString()))
                    return 0;

                // Double.Parse uses the current culture and throws on unreadable text.
                return Double.Parse(value.ToString());
            }
            else
            {
                return 0;
            }
        }
        private static string GetParametroAsString(Dictionary<string, object> parameters, string key)
        {
            object value;
            if (parameters.TryGetValue(key, out value))
            {

                if (String.IsNullOrEmpty(value.ToString()))
                    return "false";

                return value.ToString();
            }
            else
            {
                return "false";
            }
        }
    }

}
