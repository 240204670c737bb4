/*
 * Assigns hypertensive patients one of four cardiovascular risk levels, from "0 basso" to "3 molto
 * alto", and returns the Results as indented JSON. Do passes fresh Results and Valori objects to
 * SubStratRischioCardiovIpertesiWhoIsh. That method reads sex, age, a numeric hypertension class,
 * cholesterol and several boolean flags. It scans two key lists for associated clinical conditions
 * and organ damage, counts risk factors, then walks a priority ladder to pick the level. The three
 * GetParametroAs helpers turn missing or empty values into 0 or false. No level is set when the
 * class or cholesterol is 0.
 */
using System;
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class StratRischioCardiovIpertesiWhoIsh
    {
        /// <summary>
        /// found is true even when applicabile ends false. Exceptions from reading sex, age or the
        /// clinical keys are not caught here and propagate out of Do.
        /// </summary>
        public static String Do(Dictionary<String, Object> parameters)
        {
            // Inizializzo l'oggetto risultato
            Results r = new Results();

            // Dichiaro le variabili locali
            Valori v = new Valori();

            // Imposto found = true
            r.found = true;

            // Richiamo il routo per il calcolo
            SubStratRischioCardiovIpertesiWhoIsh(ref r, parameters, ref v);

            // Converto il risultato in json
            return JsonConvert.SerializeObject(r, Formatting.Indented);
        } // StratRischioCardiovIpertesiWhoIsh

        private static void SubStratRischioCardiovIpertesiWhoIsh(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // Each level string is a single digit, a space, then the label. The final step splits
            // on that layout, so any new level must follow it.
            valori.strat_basso = "0 basso";
            valori.strat_medio = "1 medio";
            valori.strat_alto = "2 alto";
            valori.strat_molto_alto = "3 molto alto";

            valori.sesso = (String)parameters["sesso"];
            // Age is read through the indexer and double.Parse, so it must be present and numeric;
            // unlike the helpers below, there is no 0 fallback.
            valori.eta_in_anni = double.Parse((String)parameters["eta_in_anni"]);

            // Any non-empty value under one of these keys, except the diabetes key, marks an
            // associated clinical condition.
            valori.aClinica = new string[] { "patologia.stato3.danno_cerebrovascolare",
                "patologia.stato3.aneurisma_dissecante",
                "patologia.stato3.arteriopatia_periferica_sintomatica",
                "patologia.stato3.infarto_miocardico",
                "patologia.stato3.angina",
                "patologia.stato3.scompenso_cardiaco",
                "patologia.stato3.rivascolarizzazione_coronarica",
                "patologia.stato3.diabete",
                "patologia.stato3.nefropatia_diabetica",
                "patologia.stato3.insufficienza_renale",
                "patologia.stato3.retinopatia_ipertensiva_avanzata" };

            valori.aDanni = new string[] {"patologia.stato3.ipertrofia_ventricolare_sinistra",
                "patologia.stato3.retinopatia_ipertensiva_stadio_1_e_2",
                "patologia.stato3.alterazioni_renali",
                "patologia.stato3.placche_aterosclerotiche"};

            // Missing or empty values here become 0 or false through the helpers, so absence
            // cannot be told apart from a real 0 or false.
            valori.classe_numerica_ipertensione = GetParametroAsLong(parameters, "paziente.classificazione_pressione_oms_grado");
            valori.colesterolo_totale = GetParametroAsDouble(parameters, "accertamento.risultato.colesterolo_totale");
            valori.familiarita_eve = GetParametroAsBool(parameters, "accertamento.stato3.familiarità_eventi_cardiovascolari_precoci");
            valori.e_fumatore = GetParametroAsBool(parameters, "accertamento.stato3.anamnesi_fumo");
            valori.ha_diabete = GetParametroAsBool(parameters, "patologia.stato3.diabete");
            valori.ha_proteinuria = GetParametroAsBool(parameters, "patologia.stato3.alterazioni_renali");
            valori.ha_insufficienza_renale = GetParametroAsBool(parameters, "patologia.nefropatia_diabetica.diabete");
            valori.ha_scompenso = GetParametroAsBool(parameters, "patologia.stato3.scompenso_cardiaco");
            valori.ha_ipertensione = GetParametroAsBool(parameters, "patologia.stato3.ipertensione");
            // Only values strictly above 250 count as high; 250 itself does not.
            valori.colesterolo_alto = valori.colesterolo_totale > 250;
            valori.ha_clinica_associata = false;
            valori.ha_danno_organo = false;

            for (int i = 0; i < valori.aClinica.Length; i++)
            {
                valori.classe = valori.aClinica[i];
                // Diabetes is in the list but skipped here, because it is counted separately
                // through ha_diabete. These keys are read with the indexer, so each must exist in
                // parameters. Any non-empty string counts, even "false", and the loop stops at the
                // first hit.
                if (valori.classe != "patologia.stato3.diabete" && string.IsNullOrEmpty((string)parameters[valori.classe]) == false) { valori.ha_clinica_associata = true; break; }
            }
            for (int i = 0; i < valori.aDanni.Length; i++)
            {
                valori.classe = valori.aDanni[i];
                // Organ-damage keys may be absent, since TryGetValue treats a missing key as no
                // damage. As above, any non-empty value sets the flag.
                if (parameters.TryGetValue(valori.classe, out object stato) && string.IsNullOrEmpty((string)stato) == false) { valori.ha_danno_organo = true; break; }
            }
            string messaggioAnalitycs = "";

            // Class 0 and cholesterol 0 both count as missing. If both are missing, the message
            // reads "Dati mancanti:classe numerica ipertensione, colesterolo totale".
            if(valori.classe_numerica_ipertensione == 0) { messaggioAnalitycs += "classe numerica ipertensione, "; }
            if(valori.colesterolo_totale == 0) { messaggioAnalitycs += "colesterolo totale"; }

            if(string.IsNullOrEmpty(messaggioAnalitycs) == false)
            {
                results.messaggioAnalitycs += "Dati mancanti:" + messaggioAnalitycs;
            }

            // Only those two values can block the calculation. When it is not applicable,
            // risultato_numerico and risultato_testo are left as Results supplies them.
            results.applicabile = string.IsNullOrEmpty(results.messaggioAnalitycs);

            if (results.applicabile)
            {
                // When the ipertensione flag is set, any class below 4 is lifted to 4, so a
                // flagged patient never takes the first, low-level branch.
                if (valori.classe_numerica_ipertensione < 4 && valori.ha_ipertensione) { valori.classe_numerica_ipertensione = 4; }

                // fattori di rischio
                if ((valori.sesso.ToUpper() == "M" && valori.eta_in_anni > 55) || valori.eta_in_anni > 65) { valori.fattori_rischio++; }
                if (valori.e_fumatore) { valori.fattori_rischio++; }
                if (valori.colesterolo_alto) { valori.fattori_rischio++; }
                if (valori.ha_diabete) { valori.fattori_rischio++; }
                if (valori.familiarita_eve) { valori.fattori_rischio++; }

                // determinio la stratificazione
                if (valori.classe_numerica_ipertensione < 4) { valori.stratificazione = valori.strat_basso; }          // nessun fattore di rischio oltre a ipertensione
                else if (valori.ha_clinica_associata) { valori.stratificazione = valori.strat_molto_alto; }             // clinica associata
                else if (valori.ha_danno_organo || valori.ha_diabete || valori.fattori_rischio >= 3)                    // danno organo
                {
                    // This branch is reached by organ damage, diabetes or three or more factors
                    // without a clinical condition. The branch order sets precedence: class below
                    // 4 first, then clinical condition, then this. Only class 6 lifts this branch
                    // to molto alto.
                    if (valori.classe_numerica_ipertensione == 6) { valori.stratificazione = valori.strat_molto_alto; } // pressione grado 3
                    else { valori.stratificazione = valori.strat_alto; }
                }
                else if (valori.fattori_rischio > 0)                                                                    // qualche fattore di rischio
                {
                    // This branch is reached with one or two factors and no damage or diabetes.
                    // For example, class 5 with two factors gives "1 medio", while class 6 gives
                    // "2 alto".
                    if (valori.classe_numerica_ipertensione == 6) { valori.stratificazione = valori.strat_alto; }
                    else { valori.stratificazione = valori.strat_medio; }
                }
                else
                {                                                                                                      // già previsto nella verifica pressione
                    // With no extra factors, class 6 gives alto, class 5 medio, and any other
                    // class, including 4, basso.
                    if (valori.classe_numerica_ipertensione == 6) { valori.stratificazione = valori.strat_alto; }
                    else if (valori.classe_numerica_ipertensione == 5) { valori.stratificazione = valori.strat_medio; }
                    else { valori.stratificazione = valori.strat_basso; }
                }

                // Substring(0,1) takes the leading digit as the number, and Substring(2) skips the
                // digit and space for the label; "2 alto" gives 2 and "alto".
                results.risultato_numerico = long.Parse(valori.stratificazione.Substring(0, 1));
                results.risultato_testo = valori.stratificazione.Substring(2);
            }
        } // StratRischioCardiovIpertesiWhoIsh

        /// <summary>
        /// Returns 0 when the key is absent or its text is empty. Otherwise it parses
        /// value.ToString() with double.Parse under the current culture, which throws on
        /// non-numeric text.
        /// </summary>
        private static double GetParametroAsDouble(Dictionary<String, Object> parameters, String key)
        {
            if (parameters.TryGetValue(key, out object value))
            {
                if (string.IsNullOrEmpty(value.ToString())) { return 0; } else { return double.Parse(value.ToString()); }
            }
            else { return 0; }
        } // GetParametroAsDouble

        /// <summary>
        /// Same pattern for whole numbers; text such as "4.0" fails long.Parse and throws.
        /// </summary>
        private static long GetParametroAsLong(Dictionary<String, Object> parameters, String key)
        {
            if (parameters.TryGetValue(key, out object value))
            {
                if (string.IsNullOrEmpty(value.ToString())) { return 0; } else { return long.Parse(value.ToString()); }
            }
            else { return 0; }
        } // GetParametroAsLong

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case and throws on anything else,
        /// such as "1".
        /// </summary>
        private static bool GetParametroAsBool(Dictionary<String, Object> parameters, String key)
        {
            if (parameters.TryGetValue(key, out object value))
            {
                if (string.IsNullOrEmpty(value.ToString())) { return false; } else { return bool.Parse(value.ToString()); }
            }
            else { return false; }
        } // GetParametroAsBool

        /// <summary>
        /// Per-call working state. fattori_rischio starts at 0 on each new instance, and classe
        /// only holds the key being examined in the scanning loops.
        /// </summary>
        class Valori
        {
            public string[] aClinica;
            public string[] aDanni;
            public string stratificazione = "";

            public string classe;

            public long fattori_rischio;
            public long classe_numerica_ipertensione;

            public bool ha_danno_organo;
            public bool ha_clinica_associata;
            public bool ha_diabete;
            public bool ha_scompenso;
            public bool ha_insufficienza_renale;
            public bool ha_proteinuria;
            public bool ha_ipertensione;
            public bool e_fumatore;
            public bool familiarita_eve;
            public bool colesterolo_alto;

            public string strat_basso;
            public string strat_medio;
            public string strat_alto;
            public string strat_molto_alto;

            public string sesso;
            public double eta_in_anni;
            public double colesterolo_totale;

        } // Valori

    } // StratRischioCardiovIpertesiWhoIsh

} // namespace RalbeVel.Algorithms
