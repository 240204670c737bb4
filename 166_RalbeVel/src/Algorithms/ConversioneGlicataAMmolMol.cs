/*
 * Converts glycated haemoglobin from percent to mmol/mol and returns the Results as indented JSON,
 * with the value in risultato_numerico.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class ConversioneGlicataAMmolMol
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            GlicataAMmolMol(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void GlicataAMmolMol(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // The key is read by indexer with no try/catch, so a missing key throws out of Do.
            valori.glicata_in_perc = string.IsNullOrEmpty((string)parameters["glicata_in_perc"]) ? 0 : ParametersUtils.TryParse.Double((string)parameters["glicata_in_perc"]);

            // This inverts the linear map perc = 0.0915 × mmol/mol + 2.15, so 7% gives (7 − 2.15)
            // / 0.0915 ≈ 53.0 mmol/mol.
            valori.glicata_in_mmol_mol = ((valori.glicata_in_perc - 2.15) / 0.0915);

            results.risultato_numerico = valori.glicata_in_mmol_mol;
        }


        private class Valori
        {
            public double glicata_in_mmol_mol;
            public double glicata_in_perc;

        }
    }
}
