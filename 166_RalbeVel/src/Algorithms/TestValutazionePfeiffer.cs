/*
 * Counts errors on a mental status questionnaire from a string of answer digits, adjusts the count
 * by education level and returns the Results object as indented JSON. When the livello_istruzione
 * key is absent, SubTestValutazionePfeiffer records the missing datum in dati_mancanti and
 * dati_mancanti_script and leaves messaggioAnalitycs unset. Otherwise the count, possibly
 * adjusted, goes to messaggioAnalitycs.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
    public static class TestValutazionePfeiffer
    {

        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubTestValutazionePfeiffer(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private class Valori
        {
            public string acc_val;
            public long tot;
            public string livello_istruzione;
            public int livelloIstruzione;
            /// <summary>
            /// Middle education rank: ranks below it subtract one from the count, and ranks above
            /// it add one.
            /// </summary>
            public int def_livello_istruzione_media = 2;
        }

        private static void SubTestValutazionePfeiffer(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            try
            {
                valori.tot = 0;
                valori.acc_val = (parameters["valore"]).ToString().Trim();
                for (int riga = 0; riga < valori.acc_val.Length; riga++)
                {
                    // Each digit counts as its value minus 1, so an answer coded 2 adds one error.
                    valori.tot += long.Parse(valori.acc_val.Substring(riga, 1)) - 1;
                }

                if (!parameters.ContainsKey("livello_istruzione"))
                {
                    if (results.dati_mancanti == null) results.dati_mancanti = new List<string>();
                    results.dati_mancanti.Add("1");

                    if (results.dati_mancanti_script == null) results.dati_mancanti_script = new Dictionary<string, string>();
                    // Maps the missing parameter name to the path text stored alongside it; both
                    // collections are created on first use.
                    results.dati_mancanti_script.Add("livello_istruzione", "paziente.persona.attributi_persona.grado_istruzione");
                }

                else
                {
                    // Totals of 0 and 10 are left unadjusted.
                    if (valori.tot != 0 && valori.tot != 10)
                    {
                        valori.livello_istruzione = parameters["livello_istruzione"].ToString().Trim();

                        if (valori.livello_istruzione.Equals("Nessuna"))
                        {
                            valori.livelloIstruzione = 0;
                        }
                        else if (valori.livello_istruzione.Equals("Elementare"))
                        {
                            valori.livelloIstruzione = 1;
                        }
                        else if (valori.livello_istruzione.Equals("Media"))
                        {
                            valori.livelloIstruzione = 2;
                        }
                        else if (valori.livello_istruzione.Equals("Diploma"))
                        {
                            valori.livelloIstruzione = 3;
                        }
                        else if (valori.livello_istruzione.Equals("Laurea") || valori.livello_istruzione.Equals("Laurea breve") || valori.livello_istruzione.Equals("Spec.post univ."))
                        {
                            valori.livelloIstruzione = 4;
                        }
                        else
                        {
                            // Unrecognized text, including a different casing, gets -1 and so
                            // falls below the middle rank.
                            valori.livelloIstruzione = -1;
                        }

                        // Example: a count of 5 becomes 6 with "Laurea" and 4 with "Elementare",
                        // and it stays 5 with "Media".
                        if (valori.livelloIstruzione < valori.def_livello_istruzione_media)
                        {
                            valori.tot -= 1;
                        }
                        else if (valori.livelloIstruzione > valori.def_livello_istruzione_media)
                        {
                            valori.tot += 1;
                        }
                    }

                    results.messaggioAnalitycs = valori.tot.ToString();
                }
            }
            catch
            {

                // Reached on a missing valore key or a non-digit answer; the reference below is
                // still set.
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }
            results.riferimento_in_letteratura = "Pfeiffer E.; A short portable mental status questionnaire for the assessment of organic brain deficit in elderly patients. “Journal of the American geriatrics Society”, Oct.1975, vol.23, n.10, 433-441";
        }
    }
}
