using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalbeVel.Algorithms
{
    /// <summary>
    /// Checks a prescribed product against the patient's intolerance list. The result JSON's found
    /// is true when any entry matches.
    /// </summary>
    public static class AlertAllergieIntolleranze
    {
        private class Valori
        {
            public string code_atc;
            public string sCodifa;            
            public String sAttivo = null;
            /// <summary>
            /// Filled from sAttivo, split on '|' with empty pieces dropped, so "A||B" gives A and
            /// B. A missing or empty sAttivo yields the single item "false".
            /// </summary>
            public List<string> sAttivoList
            {
                get;
                set;
            }
            public String nota = null;
            public String descrizione = null;
        }
        /// <summary>
        /// Built from each element of lista_intolleranze. in_codifa, co_atc and in_nota must be
        /// present in every element, while in_attivo may be absent and then leaves in_attivo_list
        /// null. A missing lista_intolleranze key throws before any check runs.
        /// </summary>
        private class Intolleranza {
            public string in_codifa { get; set; }            
            public string co_atc { get; set; }            
            public List<string> in_attivo_list { get; set; }            
            public string in_nota { get; set; }            
        }
        
        public static string Do(Dictionary<String, Object> parameters)
        {
            var results = new Results();
            var valori = new Valori();
            SubAlertAllergieIntolleranze(ref results, parameters, ref valori);
            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubAlertAllergieIntolleranze(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // GetParametroAsString never returns null: a missing or empty parameter becomes
            // "false".
            valori.code_atc = GetParametroAsString(parameters, "code_atc");

            // Lista dei principi attivi da parametri farmaco convertiti in lista

            valori.sAttivoList = GetParametroAsString(parameters, "sAttivo")
                             .Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries)
                             .ToList();

            valori.sCodifa = GetParametroAsString(parameters, "sCodifa");
            valori.descrizione = GetParametroAsString(parameters, "desc");

            // Array di intolleranze che contiene la lista dal JSON con operazione di deserializzazione
            List<Intolleranza> intolleranze = ((JArray)parameters["lista_intolleranze"])
                .Select(intolleranza => new Intolleranza {
                    // Campi di intolleranza dal json
                    in_codifa = intolleranza["in_codifa"].ToString(),
                    co_atc = intolleranza["co_atc"].ToString(),
                    // Lista allergia/intolleranza '|' e suddivisa in lista
                    in_attivo_list = intolleranza["in_attivo"]?.ToString()
                                          .Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries)
                                          .ToList(),
                    in_nota = intolleranza["in_nota"].ToString()
                }).ToList();

            // pls segnala presenza intolleranza
            bool found = false;
            bool nota_presente = false;

            // Each entry is tried by ATC code, then active ingredient, then regional code.
            // continue stops at the first match, so an entry's note is added at most once. The ATC
            // test is a substring match: co_atc "N02" matches code_atc "N02BE01".
            foreach (var intollerance in intolleranze)
            {
                // Ciclo di controlli per determinare se il prodotto in prescrizione corrisponde ad una allergie con i seguenti controlli:

                // 1 Controllo allergie sul codice ATC del prodotto.

                if (!String.IsNullOrEmpty(intollerance.co_atc) &&
                    valori.code_atc.Contains(intollerance.co_atc))
                {
                    //setta informazioni specifiche se presenti
                    if (!String.IsNullOrEmpty(intollerance.in_nota))
                    {
                        // nota starts null and notes pile up with a trailing space, so "rash" then
                        // "nausea" give "rash nausea ".
                        valori.nota += intollerance.in_nota + " ";
                        nota_presente = true;
                    }
                    
                    found = true;                    
                    continue;                    
                }

                // 2 Controllo allergie per principio attivo del prodotto con possibilità di confronto su itieme attivi della lista intolleranze.

                // Copia locale per usare all'interno del lambda
                var sAttivoListLocal = valori.sAttivoList;

                // A single shared ingredient is enough, and names must match exactly, case
                // included.
                if (intollerance.in_attivo_list != null &&
                    sAttivoListLocal != null &&
                    intollerance.in_attivo_list.Any(x => sAttivoListLocal.Contains(x)))
                {
                    //setta informazioni specifiche se presenti
                    if (!String.IsNullOrEmpty(intollerance.in_nota))
                    {
                        valori.nota += intollerance.in_nota + " ";
                        nota_presente = true;
                    }

                    found = true;
                    continue;
                }

                // 3 Controllo allergie per specie farmacologiche (codice regionale).

                if (intollerance.in_codifa == valori.sCodifa)
                {
                    //setta informazioni specifiche se presenti
                    if (!String.IsNullOrEmpty(intollerance.in_nota))
                    {
                        valori.nota += intollerance.in_nota + " ";
                        nota_presente = true;
                    }
                    // The regional code must be equal as a whole string, not contained.
                    found = true;                    
                }
            }
            // messaggioAnalitycs is set only on a match. "~r~n" is the line-break marker in the
            // text.
            if (found)
            {
                if (nota_presente)
                    results.messaggioAnalitycs = "Presente intolleranza con " + valori.descrizione + "!~r~nSintomi: " + valori.nota + "~r~nConfermi la prescrizione?";
                else
                    results.messaggioAnalitycs = "Presente intolleranza con " + valori.descrizione + "!~r~nConfermi la prescrizione?";
            }
            results.found = found;
        }  

        /// <summary>
        /// Metodo per convertire il valore del parametro in stringa.
        /// </summary>
        /// <param name="parameters">Dizionario dei parametri di input</param>
        /// <param name="key">Chiave del parametro da recuperare</param>
        /// <returns>Valore del parametro come stringa</returns> 
        private static string GetParametroAsString(Dictionary<String, Object> parameters, string key)
        {
            // A parameter whose value is null makes valore.ToString() throw.
            if (parameters.TryGetValue(key, out var valore))
            {
                if (String.IsNullOrEmpty((valore.ToString())))
                {
                    return "false";
                }
                // Restituisce il valore direttamente come stringa
                return valore.ToString();
            }

            // Se la chiave non esiste, restituisce "false"
            return "false";
        }
    }
}
