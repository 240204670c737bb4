/*
 * Holds the outcome fields that the calculators fill, and is serialized to JSON by Newtonsoft.
 * Public fields are written under their own names, so renaming one changes the output keys.
 * Collections start null and are created by whichever code first adds to them.
 */
using System;
using System.Collections.Generic;

namespace RalbeVel
{
    public class Results
    {
        public string riferimento_in_letteratura = null;
        public string suggerimenti = null;
        public double risultato_numerico = 0;
        public string risultato_testo = null;
        public string risultato_fuori_norma = null;
        public string risultato_informazione = null;
        /// <summary>
        /// Defaults to false, so a calculator that stops early reports itself as not applicable.
        /// </summary>
        public bool applicabile = false;        
        public bool found = false;
       public string messaggioAnalitycs = null;
        public string risultato_fuori_norma_dettaglio = null;
        public string warning_su_calcolo = null;     
        public Dictionary<string, string> risultati = null;
        public List<string> dati_mancanti = null;
       
        public Dictionary<string, string> dati_mancanti_script = null;   
        
        public string messaggio_ritorno;
        public int livello_gravita_messaggio = 0;
        public Dictionary<String, Object> lk_array_richieste;
        public List<Dictionary<String, string>> vk_mancanti;
        public int valore_esecuzione = 1;
    }
}
