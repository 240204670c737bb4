/*
 * Stages asthma before treatment from three inputs that arrive already graded as integer levels:
 * symptoms, night symptoms and VEMS. The stage is the highest of the three levels. Do builds a
 * Results marked found, lets SubAsmaStadiazionePretrattamento fill the risultati dictionary, and
 * returns the object as indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class AsmaStadiazionePretrattamento
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubAsmaStadiazionePretrattamento(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubAsmaStadiazionePretrattamento(ref Results results, Dictionary<String, Object> parameters,
            ref Valori valori)
        {
            // This method has no try/catch, so any exception raised while reading these parameters
            // propagates out of Do.
            valori.sintomi_valore = ParametersUtils.GetParameterAs.Int(parameters, "sintomi");
            
            valori.sintomi_notturni_valore = ParametersUtils.GetParameterAs.Int(parameters, "sintomi_notturni");
 
            valori.vems_valore = ParametersUtils.GetParameterAs.Int(parameters, "vems");

            int resultFlag = 1;
            results.risultati = new Dictionary<string, string>();

            // A level of zero or below in any input marks the answer incomplete. The stage is
            // still computed from the values as read.
            if (valori.vems_valore <= 0 || valori.sintomi_valore <= 0 || valori.sintomi_notturni_valore <= 0) { resultFlag = 0; }
            
            // The worst level decides the stage. Symptoms 2, night symptoms 3 and VEMS 1 give
            // stage 3 with completo "1". With VEMS 0 instead, the stage is still 3 but completo is
            // "0".
            results.risultato_numerico = Math.Max(valori.sintomi_valore, Math.Max(valori.sintomi_notturni_valore, valori.vems_valore));
            // Both entries are stored as strings. The dictionary was created just above, so Add
            // cannot meet a duplicate key here.
            results.risultati.Add("completo", resultFlag.ToString());
            results.risultati.Add("asma_stadiazione_pretrattamento", results.risultato_numerico.ToString());
            
        }

        


        /// <summary>
        /// Holds the levels read from parameters for a single call.
        /// </summary>
        private class Valori
        {
            public int sintomi_valore;
            public string desc_sintomi;

            public int sintomi_notturni_valore;
            public string desc_sintomi_notturni;

            public int vems_valore;
            public string desc_vems;
        }



        private static bool CheckParametersCorrespondence(Dictionary<String, Object> parameters, String key_desc_sintomi, int question_number_sintomi, String key_desc_sintomi_notturni, int question_number_sintomi_notturni, String key_desc_vems, int question_number_vems)
        {
            List<String> sintomi_livello_4 = new List<string>() { "Continui", "fisica", "limitata", "4" };
            List<String> sintomi_livello_3 = new List<string>() { "Quotidiani", "limitano", "3" };
            List<String> sintomi_livello_2 = new List<string>() { "volta", "settimana", "meno", "giorno", "2" };
            List<String> sintomi_livello_1 = new List<string>() { "Meno", "volta", "settimana", "1" };

            List<String> sintomi_notturni_livello_4 = new List<string>() { "Frequenti", "4" };
            List<String> sintomi_notturni_livello_3 = new List<string>() { "volta", "settimana", "3" };
            List<String> sintomi_notturni_livello_2 = new List<string>() { "volte", "mese", "2" };
            List<String> sintomi_notturni_livello_1 = new List<string>() { "volte", "mese", "meno", "1" };

            List<String> vems_livello_4 = new List<string>() { "60%", "30%", "4" };
            List<String> vems_livello_3 = new List<string>() { "60-80%", "30%", "3" };
            List<String> vems_livello_2 = new List<string>() { "80%", "20-30%", "2" };
            List<String> vems_livello_1 = new List<string>() { "80%", "20%", "1" };

            List<List<String>> parameters_sintomi = new List<List<String>>() { sintomi_livello_4, sintomi_livello_3, sintomi_livello_2, sintomi_livello_1 };
            List<List<String>> parameters_sintomi_notturni = new List<List<String>>() { sintomi_notturni_livello_4, sintomi_notturni_livello_3, sintomi_notturni_livello_2, sintomi_notturni_livello_1 };
            List<List<String>> parameters_vems = new List<List<String>>() { vems_livello_4, vems_livello_3, vems_livello_2, vems_livello_1 };

            if (ParametersUtils.CheckCorrespondence.OnQuestionHavingMultipleTextAnswers(parameters, parameters_sintomi, key_desc_sintomi, question_number_sintomi)
                && ParametersUtils.CheckCorrespondence.OnQuestionHavingMultipleTextAnswers(parameters, parameters_sintomi_notturni, key_desc_sintomi_notturni, question_number_sintomi_notturni)
                && ParametersUtils.CheckCorrespondence.OnQuestionHavingMultipleTextAnswers(parameters, parameters_vems, key_desc_vems, question_number_vems))
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

    }
}
