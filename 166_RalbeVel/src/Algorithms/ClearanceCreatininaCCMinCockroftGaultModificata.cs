/*
 * Estimates creatinine clearance with the Cockcroft–Gault formula, capping the weight at 120% of
 * ideal weight. SubClearanceCreatinina reads creatinine, age, weight, height and sex, collects
 * every violated input limit into messaggioAnalitycs, and computes only when no limit is violated.
 * The ideal weight comes from running PesoIdeale1 on the same parameters. Any exception inside the
 * try ends in the catch message, whether from a missing key, a non-string value, bad number text
 * or PesoIdeale1 itself.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class ClearanceCreatininaCCMinCockroftGaultModificata
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();
            
            results.found = true;

            SubClearanceCreatinina(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubClearanceCreatinina(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try
            {
                // Empty creatinine becomes 0, which the limit check below reports. The other
                // values use double.Parse and throw on missing or non-numeric text.
                valori.creatinina_mg_dl = string.IsNullOrEmpty((string)parameters["accertamento.risultato.creatinina"]) ? 0 : ParametersUtils.TryParse.Double((string)parameters["accertamento.risultato.creatinina"]);
                valori.eta_in_anni = double.Parse((string)parameters["eta_in_anni"]);
                valori.peso_in_kg = double.Parse((string)parameters["peso_in_kg"]);
                valori.altezza_in_cm = double.Parse((string)parameters["altezza_in_cm"]);
                valori.sesso = ((string)parameters["sesso"]);

                // Every limit is checked, not just the first, and the texts are concatenated
                // without separators. Age 16 with weight 130 gives "Applicabile solo se: Età
                // minima 18 anniPeso 35-120 Kg".
                if (valori.eta_in_anni < 18)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Età minima 18 anni";
                }
                if (valori.peso_in_kg < 35 || valori.peso_in_kg > 120)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Peso 35-120 Kg";
                }
                if (valori.altezza_in_cm < 130 || valori.altezza_in_cm >220)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Altezza 130-220 cm";
                }
                if (valori.creatinina_mg_dl <0.001)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Creatinina misurata";
                }
                if (!string.IsNullOrEmpty(results.messaggioAnalitycs))
                {
                    results.messaggioAnalitycs = "Applicabile solo se: " + results.messaggioAnalitycs;
                    results.applicabile = false;
                }
                else
                {
                    results.applicabile = true;
                }
                if (results.applicabile)
                {
                    // The ideal weight is the numeric result of PesoIdeale1.Do's JSON.
                    valori.peso_ideale = JsonConvert.DeserializeObject<Results>(PesoIdeale1.Do(parameters)).risultato_numerico;
                    valori.peso_considerato = valori.peso_in_kg;

                    // Take age 60, weight 90 and ideal weight 70: the cap is 84, so 84 is used.
                    // With creatinine 1.2, (140 − 60) × 84 / (72 × 1.2) = 6720 / 86.4 ≈ 77.8, or ≈
                    // 66.1 for F after the 0.85 factor.
                    if (valori.peso_in_kg > (valori.peso_ideale * 1.2))
                    {
                        results.risultato_informazione = results.risultato_informazione + "Calcolo eseguito con 120% peso ideale per sovrappeso.";
                        valori.peso_considerato = (valori.peso_ideale * 1.2);
                    }
                    results.risultato_numerico = ((140 - valori.eta_in_anni) * valori.peso_considerato) / (72 * valori.creatinina_mg_dl);

                    // Sex is compared case-insensitively, and anything but F keeps the unadjusted
                    // value.
                    if ((valori.sesso.ToUpper() == "F"))
                    {
                        results.risultato_numerico = results.risultato_numerico * 0.85;
                    }
                }
            }
            catch
            {
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }

            results.riferimento_in_letteratura = "Cockcroft DW, Gault MH. Prediction of creatinine clearance from serum creatinine. Nephron. 1976;16(1):31-41. doi: 10.1159/000180580. PMID: 1244564.";  
        }


        private class Valori
        {
            public double creatinina_mg_dl;
            public string sesso;
            public double eta_in_anni;
            public double altezza_in_cm;
            public double peso_in_kg;
            public double peso_ideale;
            public double peso_considerato;


        }
    }
}
