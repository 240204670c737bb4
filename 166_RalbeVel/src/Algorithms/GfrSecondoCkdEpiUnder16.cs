/*
 * Estimates GFR for children from height and creatinine with a single constant, rounded to one
 * decimal place. Do wraps the worker and returns the Results as indented JSON. Checks on unit,
 * age, creatinine and height set applicabile and leave one warning. That warning is copied into
 * messaggioAnalitycs when the result is refused.
 */
using System;
using System.Collections.Generic;
using RalbeVel.Algorithms;

namespace RalbeVel.Algorithms
{
    public static class GfrSecondoCkdEpiUnder16
	{
		private class Valori
		{
			public double creatinina;
			public double eta_in_anni;
			public double altezza_in_cm;
			public string unita_misura;
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			results.found = true;
			SubGfrSecondoCkdEpiUnder16(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}

        private static void SubGfrSecondoCkdEpiUnder16(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
            {
				//Formula creatinina age 

				valori.creatinina = ( string.IsNullOrEmpty( ( string )parameters[ "accertamento.risultato.creatinina" ] ) ) ? 0d : ParametersUtils.TryParse.Double( ( string )parameters[ "accertamento.risultato.creatinina" ] );
				// Height and age are both required, so a missing or unparsable value throws into
				// the catch.
				valori.altezza_in_cm = double.Parse( ( string )parameters[ "altezza_in_cm" ]);
				valori.eta_in_anni = double.Parse( ( string )parameters[ "eta_in_anni" ]);
				valori.unita_misura = ( string )parameters[ "creatinina_unita_misura" ];

				results.applicabile = true;
				if ( valori.unita_misura.ToLower( ) != "mg/dl" )
				{
					results.applicabile = false;
					results.warning_su_calcolo = "Calcolabile solo con la creatinina misurata in mg/dl";
				}
				// Age 16 itself passes, because only values above 16 are excluded. Each failing
				// branch below assigns its own warning over the unit warning.
				if (valori.eta_in_anni > 16)
				{
					results.warning_su_calcolo = "Valutabile solo per i pazienti di età inferiore a 16 anni.";
					results.applicabile = false;
				}
				else if ( valori.creatinina == 0 || valori.creatinina > 40d )
				{
					results.applicabile = false;
					results.warning_su_calcolo = "Valutabile solo con la creatinina misurata e inferiore a 40 mg/dl.";
				}
				else if ( valori.altezza_in_cm > 250 )
				{
					results.applicabile = false;
					results.warning_su_calcolo = "Valutabile solo altezza inferiore a 250 cm.";
				}

				//2021 new formula
				if (results.applicabile)
				{
					// Example: height 120 cm and creatinine 0.5 mg/dl give 0.413 × 240 = 99.12,
					// rounded to 99.1. A unit failure is not undone by the branches above, so it
					// still blocks this step.
					results.risultato_numerico = 0.413 * ( valori.altezza_in_cm/valori.creatinina );
					results.risultato_numerico = Math.Round( results.risultato_numerico, 1 );
				}
				else
				{
					results.messaggioAnalitycs = "Attenzione. " + results.warning_su_calcolo;
				}
                
			}
			catch
			{
				results.risultato_informazione = "Mancano dati in ingresso";
			}
			results.riferimento_in_letteratura = "Schwartz GJ, Muñoz A, Schneider MF, Mak RH, Kaskel F, Warady BA, Furth SL. New equations to estimate GFR in children with CKD. Journal of the American Society of Nephrology: JASN 2009, 20 (3): 629-37";
		}
	}
}
