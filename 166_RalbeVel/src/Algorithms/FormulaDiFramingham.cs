/*
 * Computes a cardiovascular risk probability from a dictionary of string parameters and returns
 * the Results object serialized as indented JSON. Do creates fresh Results and Valori objects and
 * passes them to SubFormulaDiFramingham. That method parses the inputs into Valori and checks age,
 * evaluation years and required values. Only when those checks pass does it evaluate one or two
 * log-linear risk equations. With isRidottoNota13 set, HDL, diastolic pressure and the
 * ipertrofia_v_s flag are replaced by fixed values and only the systolic equation runs; otherwise
 * a diastolic equation also runs and the larger probability is kept.
 */
using System;
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class FormulaDiFramingham
    {
        /// <summary>
        /// found is set true before any check, so it stays true even when the calculation turns out
        /// not applicable; callers must read applicabile and messaggioAnalitycs in the JSON.
        /// </summary>
        public static String Do(Dictionary<String, Object> parameters, bool isRidottoNota13)
        {
            // Inizializzo l'oggetto risultato
            Results r = new Results();

            // Dichiaro le variabili locali
            Valori v = new Valori();

            // Imposto found = true
            r.found = true;

            // Richiamo il routo per il calcolo
            SubFormulaDiFramingham(ref r, parameters, ref v, isRidottoNota13);

            // Converto il risultato in json
            return JsonConvert.SerializeObject(r, Formatting.Indented);
        } // FormulaDiFramingham

        /// <summary>
        /// Fills valori and results in place. Each key read here through the indexer must be
        /// present and hold a string or null, otherwise the lookup or cast throws, and nothing in
        /// this method catches it.
        /// </summary>
        private static void SubFormulaDiFramingham(ref Results results, Dictionary<String, Object> parameters, ref Valori valori, bool isRidottoNota13)
        {
            // Recupero i parametri in ingresso
            valori.sesso = (String)parameters["sesso"];

            // In reduced mode the ipertrofia_v_s flag is forced to "false", so its term drops out
            // of the equation.
            if (isRidottoNota13) { valori.stato_ipertrofia_v_s = "false"; }
            else { valori.stato_ipertrofia_v_s = (String)parameters["parametro.stato3.ipertrofia_v_s"]; }

            valori.stato_fumatore = (String)parameters["accertamento.stato3.anamnesi_fumo"];
            valori.stato_diabete = (String)parameters["patologia.stato3.diabete"];
            // Reduced mode uses a fixed HDL by sex: 39 when sesso is "M" in any letter case, 43
            // otherwise. In full mode an empty HDL string becomes 0 and is later reported as
            // missing.
            if (isRidottoNota13) { if (valori.sesso.ToUpper() == "M") { valori.hdl = 39; } else { valori.hdl = 43; } }
            else { valori.hdl = string.IsNullOrEmpty((String)parameters["accertamento.risultato.hdl_colesterolo"]) ? 0 : double.Parse((String)parameters["accertamento.risultato.hdl_colesterolo"]); }
            // Empty numeric strings become 0, which the missing-data check treats as absent;
            // non-empty text is parsed with the current culture's number format and throws if it
            // is not numeric.
            valori.colesterolo_totale = string.IsNullOrEmpty((String)parameters["accertamento.risultato.colesterolo_totale"]) ? 0 : double.Parse((String)parameters["accertamento.risultato.colesterolo_totale"]);
            valori.anni_valutazione = string.IsNullOrEmpty((String)parameters["parametro.numero.anni_valutazione"]) ? 0 : long.Parse((String)parameters["parametro.numero.anni_valutazione"]);
            valori.pressione_sistolica_o_max = string.IsNullOrEmpty((String)parameters["accertamento.risultato.blood_pressure_systolic"]) ? 0 : double.Parse((String)parameters["accertamento.risultato.blood_pressure_systolic"]);
            // Reduced mode fixes diastolic pressure at 80, which is why the missing-data check
            // skips it in that mode.
            if (isRidottoNota13) { valori.pressione_diastolica_o_min = 80; }
            else {  valori.pressione_diastolica_o_min = string.IsNullOrEmpty((String)parameters["accertamento.risultato.blood_pressure_diastolic"]) ? 0 : double.Parse((String)parameters["accertamento.risultato.blood_pressure_diastolic"]); }
            valori.eta_in_anni = (String)parameters["eta_in_anni"];

            // Calcoli
            double Pa, Pd, AnniV, BetaXBarraRisultante,
                        RischioOsservato, RischioOsservatoNota13, RischioAscissa, RischioOsservato96, RischioOsservatoNota13_96, e;
            double fumatori = 0, IpertrofiaV_s = 0, diabete = 0;
            double piRischioOsservato = 0, piRischioOsservatoNota13 = 0;

            // e is a truncated constant used with Math.Pow, so results can differ in the last
            // digits from Math.Exp.
            e = 2.71828183;
            results.risultato_numerico = 0;
            Pa = valori.pressione_sistolica_o_max;
            Pd = valori.pressione_diastolica_o_min;
            AnniV = valori.anni_valutazione;
            // Age stays 0 when eta_in_anni is empty, and the missing-data check then reports it.
            if (string.IsNullOrEmpty(valori.eta_in_anni) == false) { valori.eta = double.Parse(valori.eta_in_anni); }
            // Only the exact lowercase string "true" sets a flag to 1; null, "True" or any other
            // text leaves it at 0.
            if (valori.stato_fumatore == "true") { fumatori = 1; }
            if (valori.stato_ipertrofia_v_s == "true") { IpertrofiaV_s = 1; }
            if (valori.stato_diabete == "true") { diabete = 1; }

            // La fascia degli anni da considerare cuore è <=79 e non <79 per l'esattezza
            if (valori.eta > 79)
            {
                results.messaggioAnalitycs = "Il calcolo ha significato solo per pazienti con età inferiore a 80 anni!";
            }
            else if (AnniV < 4 || AnniV > 12)
            {
                // Both ends of the 4–12 range are accepted, so AnniV = 4 or 12 goes on to the
                // missing-data check.
                results.messaggioAnalitycs = "Il dominio del tempo di valutazione del rischio è 4-12 anni!";
            }
            else
            {
                // The missing-data list is built only when age and years are in range, so at most
                // one kind of message is produced. Each missing item adds a leading space and a
                // trailing comma, e.g. " età,".
                string listaParametriMancanti = "";
                if (string.IsNullOrEmpty(valori.stato_fumatore)) { listaParametriMancanti += " anamnesi fumo,"; }
                if (valori.colesterolo_totale == 0) { listaParametriMancanti += " colesterolo totale,"; }
                if (valori.hdl == 0 && isRidottoNota13 == false) { listaParametriMancanti += " HDL colesterolo,"; }
                if (Pa == 0) { listaParametriMancanti += " pressione sistolica,"; }
                if (Pd == 0 && isRidottoNota13 == false) { listaParametriMancanti += " pressione diastolica,"; }
                if (valori.eta == 0) { listaParametriMancanti += " età,"; }

                if (string.IsNullOrEmpty(listaParametriMancanti) == false) { results.messaggioAnalitycs += "Dati mancanti:" + listaParametriMancanti; }
            }

            // applicabile is true only when no message was written. When it is false, both
            // probabilities stay 0 and risultato_numerico ends as 0.
            results.applicabile = string.IsNullOrEmpty(results.messaggioAnalitycs);

            if (results.applicabile)
            {
                // hdl cannot be 0 here: full mode requires it to be nonzero, and reduced mode
                // fixes it at 39 or 43. For women the age term is the square of ln(eta/74), so it
                // is 0 at age 74 and grows on both sides. For men it is linear in ln(eta). Any
                // sesso other than "M" takes the female branch.
                BetaXBarraRisultante = 11.1122 - 0.9119 * Math.Log(Pa) - 0.2767* fumatori - 0.7118 * Math.Log(valori.colesterolo_totale / valori.hdl) - 0.5865 * IpertrofiaV_s;

                // aggiunti per calcolare il rischio in funzione dell'eta
                if (valori.sesso.ToUpper() == "M") { BetaXBarraRisultante = BetaXBarraRisultante - 1.4792 * Math.Log(valori.eta) - 0.1759 * diabete; }
                else { BetaXBarraRisultante = BetaXBarraRisultante - 5.8549 + 1.8515 * Math.Pow(Math.Log(valori.eta / 74), 2) - 0.3758 * diabete; }

                // The probability is 1 − e^(−e^z), with z = (ln AnniV − RischioOsservato) /
                // RischioAscissa. For example, z = 0 gives 1 − e^−1 ≈ 0.632, and a larger z raises
                // it toward 1.
                RischioOsservato = 4.4181 + BetaXBarraRisultante;
                RischioAscissa = Math.Pow(e, (-0.3155 - 0.2784 * BetaXBarraRisultante));
                RischioOsservato96 = (Math.Log(AnniV) - RischioOsservato) / RischioAscissa;
                piRischioOsservato = 1 - Math.Pow(e, -Math.Pow(e, RischioOsservato96));     // RISCHIO OSSERVATO
                
                // se non ridotto Nota13 calcolo anche il rischio con la pressione diastolica
                if (isRidottoNota13 == false)
                {
                    // This diastolic equation has its own coefficients and runs only in full mode.
                    // In reduced mode piRischioOsservatoNota13 stays 0, so the final Math.Max
                    // returns the systolic probability.
                    BetaXBarraRisultante = 11.0938 - 0.8670 * Math.Log(Pd) - 0.2789 * fumatori - 0.7142 * Math.Log(valori.colesterolo_totale / valori.hdl) - 0.7182 * IpertrofiaV_s;

                    // aggiunti per calcolare il rischio in funzione dell'eta
                    if (valori.sesso.ToUpper() == "M") { BetaXBarraRisultante = BetaXBarraRisultante - 1.6346 * Math.Log(valori.eta) - 0.2082 * diabete; }
                    else { BetaXBarraRisultante = BetaXBarraRisultante - 6.5306 + 2.1059 * Math.Pow(Math.Log(valori.eta / 74), 2) - 0.4055 * diabete; }

                    RischioOsservatoNota13 = (4.4284 + BetaXBarraRisultante);
                    RischioAscissa = Math.Pow(e, (-0.3171 - 0.2824 * BetaXBarraRisultante));
                    RischioOsservatoNota13_96 = (Math.Log(AnniV) - RischioOsservatoNota13) / RischioAscissa;
                    piRischioOsservatoNota13 = 1 - Math.Pow(e, -Math.Pow(e, RischioOsservatoNota13_96));     // RISCHIO OSSERVATO NOTA13
                }
            }

            // restituisce sempre la probabilità maggiore
            results.risultato_numerico = Math.Max(piRischioOsservato, piRischioOsservatoNota13);
        } // SubFormulaDiFramingham

        /// <summary>
        /// Holds the parsed inputs for one call. Do creates a new instance each time, and the flags
        /// are kept as strings until they are compared with "true".
        /// </summary>
        class Valori
        {
            public string stato_ipertrofia_v_s;
            public string stato_fumatore;
            public string stato_diabete;
            public double hdl;
            public double colesterolo_totale;
            public long anni_valutazione;
            public double pressione_sistolica_o_max;
            public double pressione_diastolica_o_min;
            public string eta_in_anni;
            public double eta;
            public string sesso;
        } // Valori
    } // FormulaDiFramingham

} // namespace RalbeVel.Algorithms
