/*
 * Estimates creatinine clearance with the Cockcroft–Gault formula on actual body weight.
 * SubClearanceCreatininaCockroftGault reads creatinine, the age of the weight measurement, age,
 * weight, height, sex and the creatinine unit. It blocks the estimate when the unit is not mg/dl
 * or when any input limit is broken, listing every broken limit in messaggioAnalitycs. Any
 * exception while reading or parsing ends in the catch message, and Do returns the Results as
 * indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class ClearanceCreatininaCockroftGault
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubClearanceCreatininaCockroftGault(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubClearanceCreatininaCockroftGault(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try
            {
                valori.creatinina = string.IsNullOrEmpty((string)parameters["accertamento.risultato.creatinina"]) ? 0 : ParametersUtils.TryParse.Double((string)parameters["accertamento.risultato.creatinina"]);
                valori.peso_gg = ((string)parameters["accertamento.risultato.weight_gg"]);
                valori.eta_in_anni= double.Parse((string)parameters["eta_in_anni"]);
                valori.peso_in_kg = ((string)parameters["peso_in_kg"]);
                valori.peso = double.Parse(valori.peso_in_kg);
                valori.altezza_in_cm = ((string)parameters["altezza_in_cm"]);
                valori.altezza = double.Parse(valori.altezza_in_cm);
                valori.sesso = ((string)parameters["sesso"]);
                valori.unita_misura = ((string)parameters["creatinina_unita_misura"]);


                // applicabile starts true. A unit other than mg/dl, compared case-insensitively,
                // sets it false with its own warning, but the limit checks below still run and add
                // their messages.
                results.applicabile = true;
                if(valori.unita_misura.ToLower() != "mg/dl")
                {
                    results.applicabile = false;
                    results.warning_su_calcolo = "Calcolabile solo con la creatinina espressa in mg/dl";
                }
                if (valori.eta_in_anni < 18)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Eta minima 18 anni ";
                }
                if (valori.peso < 35 || valori.peso > 120)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Peso 35-120 Kg ";
                }
                // peso_gg counts days since the weight was measured. Empty text or more than 365
                // adds a message, and text that is not an integer throws into the catch.
                if (string.IsNullOrEmpty(valori.peso_gg) || int.Parse(valori.peso_gg) > 365)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Peso misurato entro un anno ";
                }
                if (valori.altezza < 130 || valori.altezza > 220)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Altezza 130-220 Cm ";
                }
                // Creatinine must lie between 0.001 and 40. An empty value was turned into 0 above
                // and so fails here.
                if (valori.creatinina< 0.001 || valori.creatinina>  40)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Creatinina misurata e inferiore a 40 mg/dl";
                }
                // Each limit message ends with a space, so age 17 with height 225 gives
                // "Applicabile solo se: Eta minima 18 anni Altezza 130-220 Cm ".
                if (!string.IsNullOrEmpty(results.messaggioAnalitycs))
                {
                    results.messaggioAnalitycs = "Applicabile solo se: " + results.messaggioAnalitycs;
                    results.applicabile = false;
                }

                if (results.applicabile)
                {
                    // Age 70, weight 70 kg and creatinine 1.0 mg/dl give 70 × 70 / 72 ≈ 68.1, or ≈
                    // 57.9 for F. Sex is compared case-insensitively.
                    results.risultato_numerico = ((140 - valori.eta_in_anni) * valori.peso )/ (72 * valori.creatinina);
                    if ((valori.sesso.ToUpper() == "F"))
                    {
                        results.risultato_numerico = results.risultato_numerico * 0.85;
                    }
                }
            }
            catch
            {
                results.risultato_informazione = "Mancano dati in ingresso";
            }
            results.riferimento_in_letteratura = "Cockroft DW, Gault MH: NEPHRON 1976; 16:31-41";  
        }


        private class Valori
        {
            public double creatinina;
            public string peso_gg;
            public double eta_in_anni;
            public string peso_in_kg;
            public double peso;
            public string altezza_in_cm;
            public string unita_misura;
            public double altezza;
            public string sesso;
        }
    }
}
