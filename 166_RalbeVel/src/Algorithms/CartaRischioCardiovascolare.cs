/*
 * Estimates a ten-year absolute cardiovascular risk as a percentage.
 * SubCartaRischioCardiovascolare reads sex, age, diabetes, prior events, smoking, HDL, total
 * cholesterol, systolic pressure, pregnancy and antihypertensive treatment. It writes the first
 * reason the estimate cannot be used into messaggioAnalitycs, and applicabile is true only when no
 * reason was written. When the estimate applies, SubSubCartaRischioCardiovascolare turns the
 * values into a risk using sex-specific coefficients. For smokers it is called a second time, as a
 * non-smoker one year older, to phrase the gain from quitting in suggerimenti.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class CartaRischioCardiovascolare
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubCartaRischioCardiovascolare(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubCartaRischioCardiovascolare(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // sesso and the smoking history are read by indexer, so a missing key throws
            // KeyNotFoundException, and with no try/catch here it leaves Do. The other values go
            // through the helpers below, which default to "false" or 0.
            valori.sesso = ((string)parameters["sesso"]);
            valori.eta_in_anni = GetParametroAsDouble(parameters, "eta_in_anni");
            valori.stato_diabete = GetParametroAsString(parameters, "patologia.stato3.diabete");
            valori.stato_eventi_cardiovascolari = GetParametroAsString(parameters, "patologia.stato3.eventi_cardiovascolari");
            // An empty or null smoking entry becomes "vuoto", which the missing-data check below
            // looks for.
            valori.stato_fumatore = string.IsNullOrEmpty((string)parameters["accertamento.stato3.anamnesi_fumo"]) ? "vuoto" : (string)parameters["accertamento.stato3.anamnesi_fumo"];
            valori.hdl = GetParametroAsDouble(parameters, "accertamento.risultato.hdl_colesterolo");
            valori.colesterolo_totale = GetParametroAsDouble(parameters, "accertamento.risultato.colesterolo_totale");
            valori.pressione_sistolica_o_max = GetParametroAsDouble(parameters, "accertamento.risultato.blood_pressure_systolic");
            valori.stato_gravidanza = GetParametroAsString(parameters, "stato.stato3.in_gravidanza");
            valori.in_trattamento = GetParametroAsString(parameters, "parametro.stato3.in_trattamento_con_antipertensivi");

            string messaggi_mancanza_dati = "";
            // Exclusions are checked in order and only the first that applies is reported: age
            // outside 35–69, then a prior event, then pregnancy. The missing-data list is built
            // only if none of these apply.
            if (valori.eta_in_anni < 35 || valori.eta_in_anni > 69)
            {
                results.messaggioAnalitycs += "Il calcolo ha significato solo per pazienti con età tra i 35 ed i 69 anni (oltre tale età valutare clinicamente)";
            }else if(string.Equals(valori.stato_eventi_cardiovascolari, "true", StringComparison.OrdinalIgnoreCase))
            {
                results.messaggioAnalitycs += "Calcolo non utilizzabile per pregresso evento CV";
            }else if(string.Equals(valori.stato_gravidanza, "true", StringComparison.OrdinalIgnoreCase))
            {
                results.messaggioAnalitycs += "Calcolo non utilizzabile in gravidanza";
            }
            else
            {
                if (valori.stato_fumatore.Equals("vuoto"))
                {
                    messaggi_mancanza_dati = messaggi_mancanza_dati + " anamnesi fumo,";
                }
                // A zero here means the key was absent, empty or actually 0. Each gap adds its
                // name followed by a comma.
                if (valori.colesterolo_totale == 0)
                {
                    messaggi_mancanza_dati = messaggi_mancanza_dati + " colesterolo totale,";
                }
                if (valori.hdl == 0)
                {
                    messaggi_mancanza_dati = messaggi_mancanza_dati + " HDL colesterolo,";
                }
                if (valori.pressione_sistolica_o_max == 0)
                {
                    messaggi_mancanza_dati = messaggi_mancanza_dati + " pressione sistolica,";
                }
                if (!string.IsNullOrEmpty(messaggi_mancanza_dati))
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Dati mancanti:" + messaggi_mancanza_dati;
                }
                
            }
            // Range checks run only when nothing has been reported so far, and only the first
            // failing range is reported. PAS 85 with total cholesterol 350 reports only the PAS
            // limit.
            if (string.IsNullOrEmpty(results.messaggioAnalitycs))
            {
                if (valori.pressione_sistolica_o_max < 91 || valori.pressione_sistolica_o_max > 199)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Il calcolo ha significato solo per PAS 91-199!";
                }else if (valori.colesterolo_totale < 131 || valori.colesterolo_totale > 319)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Il calcolo ha significato solo per Colesterolo Totale 131-319!";
                }
                else if (valori.hdl < 21 || valori.hdl > 99)
                {
                    results.messaggioAnalitycs = results.messaggioAnalitycs + "Il calcolo ha significato solo per HDL Colesterolo 21-99!";
                }
            }
            // Any text in messaggioAnalitycs, from either stage, makes the estimate not applicable
            // and leaves risultato_numerico at 0.
            results.applicabile = string.IsNullOrEmpty(results.messaggioAnalitycs);

            results.risultato_numerico = 0;
            if (results.applicabile)
            {
                // Boolean.Parse accepts only true/false text, in any case. "vuoto" cannot reach
                // this point because it produced a message above, but any other text throws
                // FormatException out of Do.
                Boolean stato_fumatore_boolean = Boolean.Parse(valori.stato_fumatore);
                Boolean stato_diabete_boolean = Boolean.Parse(valori.stato_diabete);
                Boolean in_trattamento_boolean = Boolean.Parse(valori.in_trattamento);

                results.risultato_numerico = SubSubCartaRischioCardiovascolare(
                    results.applicabile,
                    valori.sesso,
                    valori.eta_in_anni,
                    stato_fumatore_boolean,
                    stato_diabete_boolean,
                    in_trattamento_boolean,
                    valori.pressione_sistolica_o_max,
                    valori.colesterolo_totale,
                    valori.hdl);


                results.risultato_testo = results.risultato_numerico.ToString("F1") + "%";
                if (stato_fumatore_boolean)
                {
                    double stima_con_smettere_di_fumare;
                    int eta_eroica;

                    // The quit-smoking estimate uses the age one year later, but never beyond 69,
                    // the top of the accepted range. A fractional age is truncated first, so 52.7
                    // becomes 53.
                    if (valori.eta_in_anni < 69)
                    {
                        eta_eroica = (int)valori.eta_in_anni + 1;
                    }
                    else
                    {
                        eta_eroica = (int)valori.eta_in_anni;
                    }

                    stima_con_smettere_di_fumare = SubSubCartaRischioCardiovascolare(
                        results.applicabile,
                        valori.sesso,
                        eta_eroica,
                        false,
                        stato_diabete_boolean,
                        in_trattamento_boolean,
                        valori.pressione_sistolica_o_max,
                        valori.colesterolo_totale,
                        valori.hdl);
                    // Advice is given only when quitting lowers the risk by more than one
                    // percentage point.
                    if (results.risultato_numerico - stima_con_smettere_di_fumare > 1)
                    {
                        int variazione_rischio;
                        String parole = "";

                        // This is the relative reduction as a whole percent, truncated. A risk of
                        // 10.0% against 6.0% after quitting gives 40, which is not above 40 and so
                        // falls in the one-third band. The divisor exceeds the one-point gap, so
                        // it is never zero.
                        variazione_rischio = (int)((results.risultato_numerico - stima_con_smettere_di_fumare) / results.risultato_numerico * 100);
                        if (variazione_rischio > 50)
                            parole = " che corrisponde ad un riduzione del rischio a meno della metà";
                        else if (variazione_rischio > 40)
                            parole = " che corrisponde ad un riduzione del rischio di circa la metà";
                        else if (variazione_rischio > 30)
                            parole = " che corrisponde ad un riduzione del rischio di circa un terzo";
                        else if (variazione_rischio > 22)
                            parole = " che corrisponde ad un riduzione del rischio di circa un quarto";
                        else if (variazione_rischio > 16)
                            parole = " che corrisponde ad un riduzione del rischio di circa un quinto";
                        else
                            parole = "";

                        // Concatenating onto a null suggerimenti in C# yields just the new text.
                        // Below 69 the message quotes the new percentage. At 69 the age could not
                        // advance, so only the drop in points is quoted.
                        if (valori.eta_in_anni < 69)
                        {
                            results.suggerimenti = results.suggerimenti + "A parità degli altri fattori di rischio, se la persona smettesse di fumare per un anno il rischio cardiovascolare globale assoluto diventerebbe pari al " + stima_con_smettere_di_fumare.ToString("F1") + "%" + parole;
                        }
                        else
                        {
                            results.suggerimenti = results.suggerimenti + "Cessando il fumo otterremo RCV diminuito di " + (results.risultato_numerico - stima_con_smettere_di_fumare).ToString("F1") + " punti.";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Risk = (1 − S0^exp(Σβ·x − delta)) × 100, rounded to one decimal, where x is age,
        /// systolic pressure, total cholesterol and HDL, plus a flat β for each true flag. For a
        /// male aged 50 with PAS 130, total 200, HDL 50 and no flags: 3.8 + 1.69 + 1.2 − 0.65 −
        /// 6.583 = −0.543. exp gives 0.581, and 0.953^0.581 ≈ 0.9724, so the risk is 2.8%. The
        /// method returns 0 when applicabile is false.
        /// </summary>
        private static double SubSubCartaRischioCardiovascolare(Boolean applicabile,
            String sesso,
            double eta_in_anni,
            Boolean stato_fumatore,
            Boolean stato_diabete,
            Boolean in_trattamento,
            double pressione_sistolica_o_max,
            double colesterolo_totale,
            double hdl)
        {
            double result = 0;
            if (applicabile)
            {
                double S_0 = 0;//baseline survical at 10 years
                double delta;//Gamma
                double beta_eta;
                double beta_pressione_sistolica;
                double beta_colesterolo_totale;
                double beta_colesterolo_hdl;
                double beta_fumatore;
                double beta_diabete;
                double beta_trattamento_ipertensione;

                // Any sesso other than M, in either case, takes the female coefficients.
                if (sesso.ToUpper() == "M")
                {
                    S_0 = 0.953;
                    delta = 6.583;
                    beta_eta = 0.076;
                    beta_pressione_sistolica = 0.013;
                    beta_colesterolo_totale = 0.006;
                    beta_colesterolo_hdl = -0.013;
                    beta_fumatore = 0.508;
                    beta_diabete = 0.462;
                    beta_trattamento_ipertensione = 0.490;
                }
                else
                {
                    S_0 = 0.989;
                    delta = 6.016;
                    beta_eta = 0.079;
                    beta_pressione_sistolica = 0.016;
                    beta_colesterolo_totale = 0.003;
                    beta_colesterolo_hdl = -0.015;
                    beta_fumatore = 0.773;
                    beta_diabete = 0.339;
                    beta_trattamento_ipertensione = 0.590;
                }

                double squeres = beta_eta * eta_in_anni;
                squeres = squeres + beta_pressione_sistolica * pressione_sistolica_o_max;
                squeres = squeres + beta_colesterolo_totale * colesterolo_totale;
                squeres = squeres + beta_colesterolo_hdl * hdl;
                if (stato_fumatore)
                {
                    squeres = squeres + beta_fumatore;
                }
                if (stato_diabete)
                {
                    squeres = squeres + beta_diabete;
                }
                if (in_trattamento)
                {
                    squeres = squeres + beta_trattamento_ipertensione;
                }
                squeres = squeres - delta;

                result = (1 - Math.Pow(S_0, Math.Exp(squeres))) * 100;
                result = Math.Round(result, 1);
            }
            return result;
        }


        /// <summary>
        /// Returns the value's text, or "false" when the key is absent or its text is empty, so an
        /// unrecorded condition counts as not present.
        /// </summary>
        private static String GetParametroAsString(Dictionary<String, Object> parameters, String key)
        {
            object value;
            if (parameters.TryGetValue(key, out value))
            {
                if (string.IsNullOrEmpty(value.ToString()))
                    return "false";
                else
                    return value.ToString();
            }
            return "false";
        }

        /// <summary>
        /// Returns 0 when the key is absent or empty, which the caller treats as missing data.
        /// Other text goes through double.Parse with the current culture and throws if it is not a
        /// number.
        /// </summary>
        private static double GetParametroAsDouble(Dictionary<String, Object> parameters, String key)
        {
            object value;
            if (parameters.TryGetValue(key, out value))
            {
                if (string.IsNullOrEmpty(value.ToString()))
                    return 0;
                else
                    return double.Parse(value.ToString());
            }
            return 0;
        }


        /// <summary>
        /// Holds the raw inputs for one call. The status fields stay as text until the
        /// applicability checks pass.
        /// </summary>
        private class Valori
        {
            public string sesso;
            public double eta_in_anni;
            public double pressione_sistolica_o_max;
            public double colesterolo_totale;
            public double hdl;
            public string stato_fumatore;
            public string stato_diabete;
            public string stato_eventi_cardiovascolari;
            public string stato_gravidanza;
            public string in_trattamento;

        }
    }
}
