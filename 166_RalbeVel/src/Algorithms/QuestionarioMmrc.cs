using System;
using System.Collections.Generic;
using RalbeVel.Algorithms;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    /// <summary>
    /// Scores the single-item mMRC dyspnoea scale. The score is the selected value itself.
    /// </summary>
    public static class QuestionarioMmrc
    {
        public static String Do(Dictionary<String, Object> parameters)
        {
            // Inizializzo l'oggetto risultato
            Results r = new Results();

            // Dichiaro le variabili locali
            Valori v = new Valori();

            // Imposto found = true
            r.found = true;

            // Richiamo il routo per il calcolo
            SubQuestionarioMmrc(ref r, parameters, ref v);

            // Converto il risultato in json
            return JsonConvert.SerializeObject(r, Formatting.Indented);
        } // QuestionarioMmrc

        private static void SubQuestionarioMmrc(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // A missing or unparsable radio_button_01 falls into the catch and gives only the
            // missing-data message.
            try
            {
                // Recupero i parametri richiesti in ingresso
                valori.radio_button_01_valore = ParametersUtils.GetParameterAs.Int(parameters, "radio_button_01");

                // Variabili locali
                results.risultati = new Dictionary<String, String>();
                // A negative value marks the item as unanswered.
                int completo = 1;   // se e compilato completo = 1

                // il parametro non e negativo 
                if (valori.radio_button_01_valore < 0) { completo = 0; }

                // The score is reported even when incomplete, so a negative value passes through
                // unchanged.
                results.risultato_numerico = valori.radio_button_01_valore;
                // Imposto il risultato parziale
                results.risultati.Add("completo", completo.ToString());
                results.risultati.Add("questionario_mmrc", results.risultato_numerico.ToString());
            }
            catch
            {
                // Gestione dell'errore, ci sono dati assenti
                results.risultato_informazione = "Mancano dati nell'ingresso";
            } // try

            // Il riferimento alla letteratura dell'algoritmo
            results.riferimento_in_letteratura = "American Thoracic Society (ATS). Surveillance for respiratory hazards in the occupational setting Am Rev Respir Dis";
        } // SubQuestionarioMmrc

        /// <summary>
        /// Valid values are 1 to 5. The description must equal the listed text exactly, including
        /// accents and case.
        /// </summary>
        private static bool CheckCorrespondence(Valori valori)
        {
            // Controllo che la descrizione sia coerente con il valore selezionato

            // Lista delle descrizioni nell'algoritmo
            Dictionary<int, String> lista = new Dictionary<int, string>();
            lista.Add(1, "mi manca il respiro solo sotto sforzo intenso");
            lista.Add(2, "mi manca il respiro quando cammino di fretta in pianura o cammino in salita");
            lista.Add(3, "a causa della mancanza di respiro cammino più piano dei miei coetanei o sono costretto a fermarmi quando cammino al mio passo in pianura");
            lista.Add(4, "sono costretto a fermarmi per riprendere il respiro dopo 100 metri o dopo pochi minuti di cammino al mio passo in pianura");
            lista.Add(5, "la mancanza di respiro è tale che non posso uscire di casa e/o mi manca il respiro per manovre semplici quali vestirmi o svestirmi");

            // Chiamo la funzione di check
            if (lista.ContainsKey(valori.radio_button_01_valore) && lista[valori.radio_button_01_valore] == valori.desc_radio_button_01)
            {
                // A value outside 1 to 5 fails through ContainsKey before the lookup, so no
                // exception is thrown.
                return true;
            }

            return false;
        } // CheckCorrespondence

        class Valori
        {
            public int radio_button_01_valore;
            public string desc_radio_button_01;
        } // Valori

    } // QuestionarioMmrc
} // namespace RalbeVel.Algorithms
