/*
 * Scores an eight-item questionnaire from integer answers in a parameter dictionary and returns
 * the Results serialized as indented JSON. Do builds fresh Results and Valori objects and calls
 * SubQuestionarioCat. That method reads each answer through ParametersUtils.GetParameterAs.Int,
 * treats negative answers as unanswered, sums the rest into risultato_numerico and maps the sum to
 * a text band. A completeness flag, a per-item summary string and the score go into the risultati
 * dictionary. If anything in that block throws, only risultato_informazione is set.
 * CheckParametersCorrespondence separately tests the eight item description texts against keyword
 * lists.
 */
using System;
using System.Collections.Generic;
using RalbeVel.Algorithms;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class QuestionarioCat
    {
        /// <summary>
        /// found is set true before scoring and stays true even when answers are missing or reading
        /// them throws.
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
            SubQuestionarioCat(ref r, parameters, ref v);

            // Converto il risultato in json
            return JsonConvert.SerializeObject(r, Formatting.Indented);
        } // QuestionarioCat

        /// <summary>
        /// Mutates results in place. The literature reference is assigned after the try/catch, so
        /// it is present whether scoring succeeded or failed.
        /// </summary>
        private static void SubQuestionarioCat(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try
            {
                // Recupero i parametri richiesti in ingresso
                valori.radio_button_01 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_01");
                valori.radio_button_02 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_02");
                valori.radio_button_03 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_03");
                valori.radio_button_04 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_04");
                valori.radio_button_05 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_05");
                valori.radio_button_06 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_06");
                valori.radio_button_07 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_07");
                valori.radio_button_08 = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_08");

                // The questionnaire starts as complete and drops to 0 if any answer is negative; a
                // partial questionnaire is still summed and reported.
                int completo = 1;   // se presenti tutti completo = 1
                // risultati is created only after all eight answers have been read, so if a read
                // throws, it stays unset in the output.
                results.risultati = new Dictionary<String, String>();
                string sRefini = "";

                // il parametri non e negative
                if (valori.radio_button_01 < 0 || valori.radio_button_02 < 0 || valori.radio_button_03 < 0 || valori.radio_button_04 < 0 || valori.radio_button_05 < 0 ||
                    valori.radio_button_06 < 0 || valori.radio_button_07 < 0 || valori.radio_button_08 < 0)
                {
                    // A single negative answer is enough to mark the whole questionnaire
                    // incomplete.
                    completo = 0;
                }
                // somma dei radio_button presente
                if (valori.radio_button_01 >= 0) { results.risultato_numerico += valori.radio_button_01; }
                // Negative answers are left out of the sum. For example, answers 3, 2, −1, 4, 0,
                // 1, 5, 2 give 17 with completo = 0.
                if (valori.radio_button_02 >= 0) { results.risultato_numerico += valori.radio_button_02; }
                if (valori.radio_button_03 >= 0) { results.risultato_numerico += valori.radio_button_03; }
                if (valori.radio_button_04 >= 0) { results.risultato_numerico += valori.radio_button_04; }
                if (valori.radio_button_05 >= 0) { results.risultato_numerico += valori.radio_button_05; }
                if (valori.radio_button_06 >= 0) { results.risultato_numerico += valori.radio_button_06; }
                if (valori.radio_button_07 >= 0) { results.risultato_numerico += valori.radio_button_07; }
                if (valori.radio_button_08 >= 0) { results.risultato_numerico += valori.radio_button_08; }

                // stringa di Refini
                sRefini += $"Q1={valori.radio_button_01 + 1} ~r~n";
                sRefini += $"Q2={valori.radio_button_02 + 1} ~r~n";
                sRefini += $"Q3={valori.radio_button_03 + 1} ~r~n";
                sRefini += $"Q4={valori.radio_button_04 + 1} ~r~n";
                sRefini += $"Q5={valori.radio_button_05 + 1} ~r~n";
                sRefini += $"Q6={valori.radio_button_06 + 1} ~r~n";
                sRefini += $"Q7={valori.radio_button_07 + 1} ~r~n";
                sRefini += $"Q8={valori.radio_button_08 + 1} ~r~n";

                // Calcolo
                if (results.risultato_numerico < 10) { results.risultato_testo = "Basso"; }
                else if (results.risultato_numerico <= 20) { results.risultato_testo = "Medio"; }
                else if (results.risultato_numerico <= 30) { results.risultato_testo = "Alto"; }
                else if (results.risultato_numerico > 30) { results.risultato_testo = "Molto alto"; }

                // Imposto il risultato parziale
                results.risultati.Add("completo", completo.ToString());
                results.risultati.Add("sRefini", sRefini);
                // questionario_cat holds the raw sum. The band is chosen from it: below 10 is
                // Basso, 10–20 Medio, 21–30 Alto, above 30 Molto alto. A sum of exactly 20 is
                // Medio and 21 is Alto.
                results.risultati.Add("questionario_cat", results.risultato_numerico.ToString());
                // The band text enters risultati only for a complete questionnaire, although
                // risultato_testo itself is set either way.
                if (completo != 0)
                {
                    results.risultati.Add("questionario_cat_testo", results.risultato_testo);
                }
            }
            catch
            {
                // Gestione dell'errore, ci sono dati assenti
                results.risultato_informazione = "Mancano dati nell'ingresso";
            } // try

            // Il riferimento alla letteratura dell'algoritmo
            results.riferimento_in_letteratura = "Jones P.W. et al.; Development and first validation of the COPD Assessment Test. Eur Respir J 2009;34: 648-654";

        } // SubQuestionarioCat

        /// <summary>
        /// Returns true only when all eight description checks pass; &amp;&amp; stops at the first
        /// item that fails. Each keyword list is paired with one desc_radio_button_NN key by its
        /// number.
        /// </summary>
        private static bool CheckParametersCorrespondence(Dictionary<String, Object> parameters)
        {
            // Controllo che i le descrizioni dei radio_button siano coerenti con la lista dell'algoritmo

            // Lista delle descrizioni nell'algoritmo
            List<String> lista1 = new List<string> { "tossisco", "mai", "sempre" };
            List<String> lista2 = new List<string> { "petto", "libero", "pieno", "catarro" };
            List<String> lista3 = new List<string> { "costrizione", "petto", "forte", "alcuna" };
            List<String> lista4 = new List<string> { "cammino", "salita", "mancanza", "fiato", "non", "forte" };
            List<String> lista5 = new List<string> { "limitazioni", "casa", "gravi" };
            List<String> lista6 = new List<string> { "tranquillo", "malattia", "nonostante", "causa" };
            List<String> lista7 = new List<string> { "riesco", "dormire", "profondamente" };
            List<String> lista8 = new List<string> { "molta", "energia", "nessuna" };

            // Chiamo la funzione di check
            if (ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista1, "desc_radio_button_01") &&
                ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista2, "desc_radio_button_02") &&
                ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista3, "desc_radio_button_03") &&
                ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista4, "desc_radio_button_04") &&
                ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista5, "desc_radio_button_05") &&
                ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista6, "desc_radio_button_06") &&
                ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista7, "desc_radio_button_07") &&
                ParametersUtils.CheckCorrespondence.OnDescriptionText(parameters, lista8, "desc_radio_button_08")
                )
            {
                return true;
            }

            return false;
        } // CheckParametersCorrespondence

        /// <summary>
        /// Per-call holder for the answers. SubQuestionarioCat fills only the radio_button_NN
        /// fields.
        /// </summary>
        class Valori
        {
            public int radio_button_01;
            public string desc_radio_button_01;
            public int radio_button_02;
            public string desc_radio_button_02;
            public int radio_button_03;
            public string desc_radio_button_03;
            public int radio_button_04;
            public string desc_radio_button_04;
            public int radio_button_05;
            public string desc_radio_button_05;
            public int radio_button_06;
            public string desc_radio_button_06;
            public int radio_button_07;
            public string desc_radio_button_07;
            public int radio_button_08;
            public string desc_radio_button_08;
        } // Valori
    } // QuestionarioCat
} // namespace RalbeVel.Algorithms
