/*
 * Totals a string of digit answers. Do creates a Results marked found, SubAuditC sums the digits
 * of the "valore" parameter into messaggioAnalitycs, and Do returns the object as indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalbeVel.Algorithms
{
    public static class AuditC
    {

        public static String Do(Dictionary<String, Object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            results.found = true;

            SubAuditC(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private static void SubAuditC(ref Results results, Dictionary<String, Object> parameters, ref Valori valori)
        {
            try
            {
                valori.tot = 0;
                valori.acc_val = parameters["valore"].ToString().Trim();
                for (int i = 0; i < valori.acc_val.Length; i++)
                {
                    // Each digit d adds d − 1, so "4321" gives 3 + 2 + 1 + 0 = 6. A non-digit
                    // character, a missing "valore" key or a null value throws and is caught
                    // below, which leaves messaggioAnalitycs unset.
                    valori.tot = valori.tot + (long.Parse(valori.acc_val.Substring(i, 1)) - 1);
                }
                results.messaggioAnalitycs = valori.tot.ToString();
            }
            catch
            {
                results.risultato_informazione = "Mancano dati nell'ingresso";
            }
            // This is assigned after the try/catch, so it is present on both success and failure.
            // The two citations are joined by the same ~r~n marker that the other texts place
            // between lines.
            results.riferimento_in_letteratura = "Saunders JB, Aasland OG, Babor TF, de la Fuente JR, Grant M. Development of the Alcohol Use Disorders Identification Test (AUDIT); WHO Collaborative Project on Early Detection of Persons with Harmful Alcohol Consumption–II. Addiction. 1993;88((6)):791–804. doi: 10.1111/j.1360-0443.1993.tb02093.x.~r~nBush K, Kivlahan DR, McDonell MB, Fihn SD, Bradley KA, The AUDIT alcohol consumption questions (AUDIT-C) an effective brief screening test for problem drinking Ambulatory Care Quality Improvement Project (ACQUIP). Alcohol Use Disorders Identification Test. Arch Intern Med. 1998 Sep;158((16)):1789–95. doi: 10.1001/archinte.158.16.1789.";


        }

  
        private class Valori
        {
            public string acc_val;
            public long tot;
        }
    }
}
