/*
 * Scores a mental state test from a string of answer digits and returns the Results object as
 * indented JSON. When education is known, the score is adjusted for age and years of education.
 * SubTestMMSE keeps the raw total in ris_base and the adjusted one in ris_agg, writes the final
 * total to messaggioAnalitycs and builds risultato_testo from one or both. Any failure while
 * reading or parsing the inputs is caught and reported in risultato_informazione instead.
 */
using RalbeVel.Algorithms.ParametersUtils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class TestMMSE
    {
        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubTestMMSE(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        /// <summary>
        /// ris_agg stays null unless the adjustment step ran, and that decides whether the text
        /// shows one score or two.
        /// </summary>
        private class Valori
        {
            public string acc_val;
            public double tot;
            public string livello_istruzione;
            public int livelloIstruzione;

            public double anni_educazione;
            public double eta_in_anni;

            public double? ris_base;
            public double? ris_agg;
        }

        private static void SubTestMMSE(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            try
            {
                // The keys eta_in_anni, valore and anni_educazione must all exist; a missing one
                // throws and is reported by the catch.
                valori.eta_in_anni = Double.Parse((string)parameters["eta_in_anni"]);

                valori.tot = 0;
                valori.acc_val = (parameters["valore"]).ToString().Trim();

                // The value -1 marks unknown education. Text that TryParse.Double cannot read
                // becomes 0 and is treated as 0 years.
                valori.anni_educazione = (String.IsNullOrEmpty((string)parameters["anni_educazione"])) ? -1 : ParametersUtils.TryParse.Double((string)parameters["anni_educazione"]);
                
                for (int riga = 0; riga < valori.acc_val.Length; riga++)
                {
                    // Each digit counts as its value minus 1; for example, "2212" gives 1 + 1 + 0
                    // + 1 = 3.
                    valori.tot += Double.Parse(valori.acc_val.Substring(riga, 1)) - 1;
                }

                valori.ris_base = valori.tot;


                // The table uses age bands from 65–69 up to 85–89 and education bands 0–4, 5–7,
                // 8–12 and 13–17. An age or education outside these bands, or a fractional value
                // between two bands such as 4.5 years, leaves the total unchanged but is still
                // reported as corrected. Example: raw 24, age 72 and 10 years give 24 − 1.6 =
                // 22.4.
                if (valori.anni_educazione != -1)
                {
                    if (valori.eta_in_anni >= 65 && valori.eta_in_anni <= 69)
                    {
                        if (valori.anni_educazione >= 0 && valori.anni_educazione <= 4) { valori.tot += 0.4;}
                        else if (valori.anni_educazione >= 5 && valori.anni_educazione <= 7) { valori.tot -= 1.1; }
                        else if (valori.anni_educazione >= 8 && valori.anni_educazione <= 12) { valori.tot -= 2; }
                        else if (valori.anni_educazione >= 13 && valori.anni_educazione <= 17) { valori.tot -= 2.8; }
                    }
                    else if (valori.eta_in_anni >= 70 && valori.eta_in_anni <= 74)
                    {
                        if (valori.anni_educazione >= 0 && valori.anni_educazione <= 4) { valori.tot += 0.7; }
                        else if (valori.anni_educazione >= 5 && valori.anni_educazione <= 7) { valori.tot -= 0.7; }
                        else if (valori.anni_educazione >= 8 && valori.anni_educazione <= 12) { valori.tot -= 1.6; }
                        else if (valori.anni_educazione >= 13 && valori.anni_educazione <= 17) { valori.tot -= 2.3; }
                    }
                    else if (valori.eta_in_anni >= 75 && valori.eta_in_anni <= 79)
                    {
                        if (valori.anni_educazione >= 0 && valori.anni_educazione <= 4) { valori.tot += 1; }
                        else if (valori.anni_educazione >= 5 && valori.anni_educazione <= 7) { valori.tot -= 0.3; }
                        else if (valori.anni_educazione >= 8 && valori.anni_educazione <= 12) { valori.tot -= 1; }
                        else if (valori.anni_educazione >= 13 && valori.anni_educazione <= 17) { valori.tot -= 1.7; }
                    }
                    else if (valori.eta_in_anni >= 80 && valori.eta_in_anni <= 84)
                    {
                        if (valori.anni_educazione >= 0 && valori.anni_educazione <= 4) { valori.tot += 1.5; }
                        else if (valori.anni_educazione >= 5 && valori.anni_educazione <= 7) { valori.tot += 0.4; }
                        else if (valori.anni_educazione >= 8 && valori.anni_educazione <= 12) { valori.tot -= 0.3; }
                        else if (valori.anni_educazione >= 13 && valori.anni_educazione <= 17) { valori.tot -= 0.9; }
                    }
                    else if (valori.eta_in_anni >= 85 && valori.eta_in_anni <= 89)
                    {
                        if (valori.anni_educazione >= 0 && valori.anni_educazione <= 4) { valori.tot += 2.2; }
                        else if (valori.anni_educazione >= 5 && valori.anni_educazione <= 7) { valori.tot += 1.4; }
                        else if (valori.anni_educazione >= 8 && valori.anni_educazione <= 12) { valori.tot += 0.8; }
                        else if (valori.anni_educazione >= 13 && valori.anni_educazione <= 17) { valori.tot += 0.3; }
                    }
                    results.risultato_informazione = "Il punteggio è corretto in base all'età e agli anni di educazione. ";
                    // Set whenever education is known, even if no band matched; in that case it
                    // equals ris_base.
                    valori.ris_agg = valori.tot;
                }
                else
                {
                    results.risultato_informazione = "Il punteggio NON tiene conto dell'età e degli anni di educazione. ";
                }

                results.messaggioAnalitycs = valori.tot.ToString();

                // Numbers are formatted with the current culture, so the decimal separator in the
                // text depends on it.
                if (valori.ris_agg.HasValue)
                    results.risultato_testo = "PUNTEGGIO TOTALE - " + valori.ris_base.ToString() + ". Punteggio Totale corretto per età e scolarità - " + (valori.ris_agg.ToString() + ".");
                else
                    results.risultato_testo = "PUNTEGGIO TOTALE - " + (valori.ris_base.ToString() + ".");
            }
            catch
            {

                // Overwrites the education note set above; messaggioAnalitycs is left unset.
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }
            results.riferimento_in_letteratura = "Folstein M.F., Folstein S.E., McHugh P.R. “Mini Mental State” a practical method for grading the cognitive state of patients for the clinicians. J Psychait Res 1975; 12: 189 – 198";
        }
    }
}
