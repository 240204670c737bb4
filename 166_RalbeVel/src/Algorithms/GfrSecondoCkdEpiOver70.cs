/*
 * Estimates GFR for patients aged 70 or older from creatinine, age and sex, rounded to a whole
 * number. Do wraps the worker and returns the Results as indented JSON. The worker sets
 * applicabile from three checks in turn and keeps a single warning. When the calculation is
 * refused, that warning is copied into messaggioAnalitycs with an "Attenzione." prefix.
 */
using System;
using System.Collections.Generic;
using RalbeVel.Algorithms;

namespace RalbeVel.Algorithms
{
	public static class GfrSecondoCkdEpiOver70
	{
		private class Valori
		{
			public double creatinina;
			public double creatinina_soglia;
			public double alpha;
			public double coefficiente_sesso;
			public double eta_in_anni;
			public string sesso;
			public string unita_misura;
			public double cistatina_c;
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			results.found = true;
			SubGfrSecondoCkdEpiOver70(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );


			return json;
		}

        private static void SubGfrSecondoCkdEpiOver70(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
            {
				//Clearance GFR IRC

				//Peculiari in questa formula: serve solo la creatinina e l'età 
				//                             se il paziente è donna va corretto il calcolo (ovviamente solo se è over 70)

				//Formula creatinina age 

				valori.creatinina = ( string.IsNullOrEmpty( ( string )parameters[ "accertamento.risultato.creatinina" ] ) ) ? 0d : ParametersUtils.TryParse.Double( ( string )parameters[ "accertamento.risultato.creatinina" ] );
				// Age is required here, so a missing key or unparsable text throws into the catch.
				valori.eta_in_anni = double.Parse( ( string )parameters[ "eta_in_anni" ]);
				valori.sesso = ( string )parameters[ "sesso" ];
				valori.unita_misura = ( string )parameters[ "creatinina_unita_misura" ];

				results.applicabile = true;
				if ( valori.unita_misura.ToLower( ) != "mg/dl" )
				{
					results.applicabile = false;
					results.warning_su_calcolo = "Calcolabile solo con la creatinina misurata in mg/dl";
				}
				// Each failing check replaces warning_su_calcolo instead of appending to it. With
				// a wrong unit and an age under 70, only the age message survives.
				if ( valori.eta_in_anni < 70 )
				{
					results.warning_su_calcolo = "Valutabile solo per i pazienti di età superiore a 70 anni.";
					results.applicabile = false;
				}
				else if ( valori.creatinina == 0 || valori.creatinina > 40d )
				{
					results.applicabile = false;
					results.warning_su_calcolo = "Valutabile solo con la creatinina misurata e inferiore a 40 mg/dl.";
				}
				else
				{
					// Recomputing from the unit keeps a unit failure from the first check in force
					// even when age and creatinine pass.
					results.applicabile = valori.unita_misura.ToLower( ) == "mg/dl";
				}

				if (results.applicabile)
				{ 
					// Example: creatinine 1.0 and age 80 give 3736 × 1 × 80^-0.95 ≈ 58.1, so a man
					// gets 58. A woman gets 58.1 × 0.82 ≈ 47.7, rounded to 48.
					results.risultato_numerico =  3736 * Math.Pow(valori.creatinina, -0.87) * Math.Pow(valori.eta_in_anni, -0.95);
					if(valori.sesso.ToUpper() == "F")
                    {
						results.risultato_numerico *= 0.82;
                    }
					results.risultato_numerico = Math.Round( results.risultato_numerico, 0 );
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

			results.riferimento_in_letteratura = "Schaeffner ES, Ebert N, Delanaye P, Frei U, Gaedeke J, Jakob O, Kuhlmann MK, Schuchardt M, TÃlle M, Ziebig R, van der Giet M, Martus P. Two novel equations to estimate kidney function in persons aged 70 years or older. Ann Intern Med. 2012 Oct 2;157(7):471-81";
		}
	}
}
