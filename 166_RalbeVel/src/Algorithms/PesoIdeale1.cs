/*
 * Computes an ideal body weight from height in centimetres and sex and returns the Results object
 * as indented JSON. Do creates the Results and Valori objects, and SubPesoIdeale1 fills
 * risultato_numerico. When the height is missing or unreadable, SubPesoIdeale1 writes only a
 * message.
 */
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace RalbeVel.Algorithms
{
    // https://www.accessdata.fda.gov/scripts/om/qa/medwatch/medqa/applicationcontent/dosing_methods/id_weights.htm

    public static class PesoIdeale1
    {

        public static string Do(Dictionary<string, object> parameters)
        {
            Results results = new Results();
            Valori valori = new Valori();

            System.Diagnostics.Debug.WriteLine("pesoideale.Do");


            results.found = true;

            SubPesoIdeale1(ref results, parameters, ref valori);

            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        private class Valori
        {
            public double altezza_in_pollici;
            public string sesso;
            public string altezza_in_cm;
            public double altezza;
        }

        private static void SubPesoIdeale1(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {

            results.riferimento_in_letteratura = "Am J Hosp Pharm 1983; 40(6):1016-1019";


            // Both keys must exist and hold strings, and sesso must not be null, since ToUpper is
            // called on it below.
            valori.sesso = (string)parameters["sesso"];
            valori.altezza_in_cm = (string)parameters["altezza_in_cm"];

            if (String.IsNullOrEmpty(valori.altezza_in_cm))
            {
                results.messaggioAnalitycs += "Dati non validi";
                return;
            }

            // The invariant culture is tried first so that a dot decimal always works; the current
            // culture is the fallback for a comma decimal where that culture uses one.
            if (!Double.TryParse(valori.altezza_in_cm, NumberStyles.Float, CultureInfo.InvariantCulture, out valori.altezza)
                && !Double.TryParse(valori.altezza_in_cm, NumberStyles.Float, CultureInfo.CurrentCulture, out valori.altezza))
            {
                results.messaggioAnalitycs += "Dati non validi";
                return;
            }

            valori.altezza_in_pollici = valori.altezza / 2.54;


            // Anything other than M or m takes the second formula. Example: 170 cm is about 66.93
            // inches, giving 51.65 + 1.85 × 6.93 ≈ 64.47 for M, or 48.67 + 1.65 × 6.93 ≈ 60.10
            // otherwise.
            if (valori.sesso.ToUpper() == "M")
            {
                System.Diagnostics.Debug.WriteLine("pesoideale.M");
                results.risultato_numerico = 51.65d + 1.85d * (valori.altezza_in_pollici - 60.0d);
            }
            else
            { 
                System.Diagnostics.Debug.WriteLine("pesoideale.F");
                results.risultato_numerico = 48.67d + 1.65d * (valori.altezza_in_pollici - 60.0d);
            }

        }
    }

}
