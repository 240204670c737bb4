/*
 * Converts glycated haemoglobin from mmol/mol to percent, reversing the percent-to-mmol/mol
 * conversion. It returns the Results as indented JSON, with the value in risultato_numerico.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class ConversioneGlicataAPerc
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            GlicataAPerc(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void GlicataAPerc(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // A missing key throws out of Do, and empty text is read as 0.
            valori.glicata_in_mmol_mol = string.IsNullOrEmpty((string)parameters["glicata_in_mmol_mol"]) ? 0 : ParametersUtils.TryParse.Double((string)parameters["glicata_in_mmol_mol"]);

            // 53 mmol/mol gives 0.0915 × 53 + 2.15 ≈ 7.0%.
            valori.glicata_in_perc = 0.0915 * valori.glicata_in_mmol_mol + 2.15;

            results.risultato_numerico = valori.glicata_in_perc;
        }


        private class Valori
        {
            public double glicata_in_mmol_mol;
            public double glicata_in_perc;

        }
    }
}
