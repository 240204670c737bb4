/*
 * Classifies a blood pressure reading into one of six categories and returns the outcome as
 * indented JSON. Do creates fresh Results and Valori objects and lets PressioneOms read the
 * systolic and diastolic strings from the parameter dictionary, parse them, decide applicability
 * and pick a category. Do then serializes whatever PressioneOms left in Results. When the reading
 * is applicable, the category is written both as text and as a number from 1 to 6.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class ClassificazionePressioneOms
    {
        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            PressioneOms(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        /// <summary>
        /// Scratch holder for one call: the raw input strings and their parsed values, which stay 0
        /// when parsing is skipped.
        /// </summary>
        private class Valori
        {
            public string pressione_sistolica_o_max;
            public string pressione_diastolica_o_min;
            public double pressioneMax;
            public double pressioneMin;

        }

        private static void PressioneOms(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            results.riferimento_in_letteratura = "";

            // The casts require the dictionary values to be strings; a value of another type
            // throws InvalidCastException.
            valori.pressione_sistolica_o_max = parameters.ContainsKey("accertamento.risultato.blood_pressure_systolic") ? (string)parameters["accertamento.risultato.blood_pressure_systolic"] : null;
            valori.pressione_diastolica_o_min = parameters.ContainsKey("accertamento.risultato.blood_pressure_diastolic") ? (string)parameters["accertamento.risultato.blood_pressure_diastolic"] : null;

            // A missing key and an empty string are handled alike here, and both leave the numeric
            // values at 0.
            if (!parameters.ContainsKey("accertamento.risultato.blood_pressure_systolic") || !parameters.ContainsKey("accertamento.risultato.blood_pressure_diastolic") || String.IsNullOrEmpty(valori.pressione_sistolica_o_max) || String.IsNullOrEmpty(valori.pressione_diastolica_o_min))
            {
                results.applicabile = false;
                results.messaggioAnalitycs += "Dati non validi";
                results.risultato_numerico = 0;
            }
            else
            {
                // Double.Parse follows the current culture's number format.
                valori.pressioneMax = Double.Parse(valori.pressione_sistolica_o_max);
                valori.pressioneMin = Double.Parse(valori.pressione_diastolica_o_min);
            }

            // Applicability is reset here and decided only by the zero checks. When the input was
            // missing, both values are still 0, so the first branch replaces the earlier message
            // with its own.
            results.applicabile = true;
            if (valori.pressioneMax == 0 && valori.pressioneMin == 0)
            {
                results.applicabile = false;
                results.messaggioAnalitycs = "Pressione non valida";
            }
            else if (valori.pressioneMax == 0)
            {
                results.applicabile = false;
                results.messaggioAnalitycs += "Pressione_sistolica non valida";
            }
            else if (valori.pressioneMin == 0)
            {
                results.applicabile = false;
                results.messaggioAnalitycs += "Pressione_diastolica non valida";
            }


            if (results.applicabile)
            {
                // The two normal bands are tested first, then the grades from most to least
                // severe, so the worse of the two values decides. Example: 125/105 fails Ottimale
                // and Normale (105 ≥ 85), misses Grado 3 and lands in Grado 2 (105 ≥ 100) with 5.
                if (valori.pressioneMax < 120 & valori.pressioneMin < 80)
                {
                    results.risultato_testo = "Ottimale";
                    results.risultato_numerico = 1;
                    return;
                }
                if (valori.pressioneMax < 130 & valori.pressioneMin < 85)
                {
                    results.risultato_testo = "Normale";
                    results.risultato_numerico = 2;
                    return;
                }
                if (valori.pressioneMax >= 180 | valori.pressioneMin >= 110)
                {
                    results.risultato_testo = "Grado 3";
                    results.risultato_numerico = 6;
                    return;
                }
                if (valori.pressioneMax >= 160 | valori.pressioneMin >= 100)
                {
                    results.risultato_testo = "Grado 2";
                    results.risultato_numerico = 5;
                    return;
                }
                if (valori.pressioneMax >= 140 | valori.pressioneMin >= 90)
                {
                    results.risultato_testo = "Grado 1";
                    results.risultato_numerico = 4;
                    return;
                }
                // Reached only when neither normal band matched and both values stay below 140/90;
                // for example, 135/82 gives 3.
                results.risultato_testo = "Normale alta";
                results.risultato_numerico = 3;
            }
        }

    }
}
