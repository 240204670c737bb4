/*
 * Reports a spirometric stage that arrives already graded as an integer in "vems_cvf". Do creates
 * a Results marked found. SubBpcoStadioSpirometrico copies the level into risultato_numerico and
 * into the risultati dictionary, together with fixed advice text. Do then returns the object as
 * indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class BpcoStadioSpirometrico
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubBpcoStadioSpirometrico(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubBpcoStadioSpirometrico(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try {
                valori.vems_cvf_valore = ParametersUtils.GetParameterAs.Int(parameters, "vems_cvf");
                int resultFlag = 1;
                results.risultati = new Dictionary<string, string>();

                // A level of zero or below marks the input incomplete. The level itself is still
                // stored as the numeric result.
                if (valori.vems_cvf_valore <= 0) { resultFlag = 0; }

                results.risultato_numerico = valori.vems_cvf_valore;
                // These advice lines are separated by the ~r~n marker, and the text is the same
                // for every stage.
                results.risultato_testo =
                     "Smettere di fumare." +
                     "~r~n" + "Riduzione attiva degli altri fattori di rischio." +
                     "~r~n" + "Vaccinazione antinfluenzale e antipneumococcica." +
                     "~r~n";

                results.risultati.Add("completo", resultFlag.ToString());
                results.risultati.Add("bpco_stadio_spirometrico", results.risultato_numerico.ToString());
                // risultato_testo is set whenever reading succeeded, but the dictionary carries
                // the advice only for a positive level. Level 2 gives completo "1", stage "2" and
                // the text entry. Level 0 gives completo "0" and stage "0" only.
                if (resultFlag != 0) { results.risultati.Add("bpco_stadio_spirometrico_testo", results.risultato_testo); }
            }
            catch
            {
                // If reading the parameter throws, risultati is never created, and only this
                // message and the reference are set.
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }
            results.riferimento_in_letteratura = "The Global Strategy for Diagnosis, Management and Prevention of COPD (updated 2025), the Pocket Guide (updated 2025) and the complete list of references examined by the Committee is avalable on the GOLD website: www.goldcopd.org";
        }


        private class Valori
        {
            public int vems_cvf_valore;
            public string desc_vems_cvf;



        }



        private static bool CheckParametersCorrespondence(Dictionary<String, Object> parameters, String key_desc, int question_number)
        {
            List<String> vems_cvf_livello_5 = new List<string>() { "0.7", "80%", "del teorico", "1" };
            List<String> vems_cvf_livello_4 = new List<string>() { "0.7", "50%", "80%", "2" };
            List<String> vems_cvf_livello_3 = new List<string>() { "0.7", "30%", "50%", "3" };
            List<String> vems_cvf_livello_2 = new List<string>() { "0.7", "20%", "50%", "insufficienza", "respiratoria", "4" };

            List<List<String>> parameters_vems_cvf = new List<List<String>>() { vems_cvf_livello_5, vems_cvf_livello_4, vems_cvf_livello_3, vems_cvf_livello_2 };


            if (ParametersUtils.CheckCorrespondence.OnQuestionHavingMultipleTextAnswers(parameters, parameters_vems_cvf, key_desc, question_number)) { return (true); }
            else { return (false); }
        }

    }
}
