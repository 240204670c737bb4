/*
 * Computes non-HDL cholesterol as total cholesterol minus HDL cholesterol. ColNonHDL reads both
 * values and either stores the difference in risultato_numerico or clears found and explains the
 * gap. Do returns the Results as indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class ColesteroloNonHDL
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();


            results.found = true;

            ColNonHDL(ref results, parameters, ref valori);


            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void ColNonHDL(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            // Empty values become 0. The keys are read by indexer with no try/catch, so a missing
            // key throws KeyNotFoundException out of Do, and a non-string value throws
            // InvalidCastException.
            valori.colesterolo_totale = string.IsNullOrEmpty((string)parameters["accertamento.risultato.colesterolo_totale"]) ? 0 : ParametersUtils.TryParse.Double((string)parameters["accertamento.risultato.colesterolo_totale"]);
            valori.colesterolo_hdl = string.IsNullOrEmpty((string)parameters["accertamento.risultato.colesterolo_hdl"]) ? 0 : ParametersUtils.TryParse.Double((string)parameters["accertamento.risultato.colesterolo_hdl"]);

            // A zero in either value, whether absent or parsed as 0, turns found back to false,
            // overriding what Do set, and leaves risultato_numerico unset.
            if (valori.colesterolo_totale == 0 || valori.colesterolo_hdl == 0)
            {
                results.found = false;
                results.messaggioAnalitycs = "Colesterolo totale o HDL non presenti";
            }
            else
            {
                // Total 220 with HDL 50 gives 170.
                results.risultato_numerico = valori.colesterolo_totale - valori.colesterolo_hdl;
            }

            // The reference is attached whether or not the difference was computed.
            results.riferimento_in_letteratura = "Usato nel calcolo di ESC SCORE2 come da F L J Visseren, F Mach, Y M Smulders, D Carballo, K C Koskinas, M Bäck, A Benetos, A Biffi, J-M Boavida, D Capodanno, B Cosyns, C Crawford, C H Davos, I Desormais, E Di Angelantonio, O H Franco, S Halvorsen, F D R Hobbs, M Hollander, E A Jankowska, M Michal, S Sacco, N Sattar, L Tokgozoglu, S Tonstad, K P Tsioufis, I van Dis, I C van Gelder, C Wanner, B Williams, ESC Scientific Document Group, 2021 ESC Guidelines on cardiovascular disease prevention in clinical practice: Developed by the Task Force for cardiovascular disease prevention in clinical practice with representatives of the European Society of Cardiology and 12 medical societies With the special contribution of the European Association of Preventive Cardiology (EAPC), European Heart Journal, Volume 42, Issue 34, 7 September 2021, Pages 3227–3337"; 
        }


        private class Valori
        {
            public double colesterolo_totale;
            public double colesterolo_hdl;

        }
    }
}
