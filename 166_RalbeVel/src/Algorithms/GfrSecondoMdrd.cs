/*
 * Estimates GFR with the MDRD equation from creatinine, age, sex and a race/ethnicity code,
 * without rounding. Do wraps the worker and returns the Results as indented JSON. The worker
 * normalises the code and the pregnancy flag. It collects non-blocking notes in warning_su_calcolo
 * and blocking conditions in messaggioAnalitycs. It computes a result only when no blocking
 * condition exists and the unit check passes. Missing or malformed input ends in the catch.
 */
using System;
using System.Collections.Generic;
using RalbeVel.Algorithms;

namespace RalbeVel.Algorithms
{
	public static class GfrSecondoMdrd
	{
		private class Valori
		{
        	public string cdc_razza;
        	public string stato_gravidanza;
        	public double creatinina;
        	public double peso_considerato;
        	public double eta_in_anni;
        	public string sesso;
        	public string unita_misura;
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			results.found = true;
			SubGfrSecondoMdrd(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}

        private static void SubGfrSecondoMdrd(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
			{
				//Clearance GFR IRC

				//Formula MDRD
                
				valori.creatinina = ( string.IsNullOrEmpty( ( string )parameters[ "accertamento.risultato.creatinina" ] ) ) ? 0d : ParametersUtils.TryParse.Double( ( string )parameters[ "accertamento.risultato.creatinina" ] );

				string valori_sanitizzato_cdc_razza = ( string )parameters[ "accertamento.risultato.cdc_race_and_ethnicity_code" ];
				// Only the first two characters of the trimmed code are kept, and a code shorter
				// than two characters throws into the catch. An empty code becomes "R0".
				valori.cdc_razza = ( string.IsNullOrEmpty( valori_sanitizzato_cdc_razza ) ) ? "R0" : valori_sanitizzato_cdc_razza.Trim( ).Substring( 0, 2 );

				object oggetto_sanitizzato_result;
				// The flag is compared as text with "true" in any case, so a boolean that turns into
				// "True" also matches.
				valori.stato_gravidanza = ( parameters.TryGetValue( "stato.stato3.in_gravidanza", out oggetto_sanitizzato_result ) ) ? oggetto_sanitizzato_result.ToString( ) : "false";

				valori.eta_in_anni = double.Parse( ( string )parameters[ "eta_in_anni" ]);
				valori.sesso = ( string )parameters[ "sesso" ];
				valori.unita_misura = ( string )parameters[ "creatinina_unita_misura" ];

				results.applicabile = true;
				if ( valori.unita_misura.ToLower( ) != "mg/dl" )
				{
					results.applicabile = false;
					// Notes are appended, so unit, race and age warnings can all end up in one
					// string.
					results.warning_su_calcolo += " Calcolabile solo con la creatinina misurata in mg/dl";
				}
 				// A missing code is treated as "R5" from here on, so it passes the race condition
 				// below.
 				if ( valori.cdc_razza == "R0" )
                {
					valori.cdc_razza = "R5";
					results.warning_su_calcolo += " Attenzione: assunto che la razza/etnia del paziente è caucasica. Verificare.";
	            }
				if ( valori.eta_in_anni < 18 || valori.eta_in_anni > 75 )
				{
                    // The separator is added only when an earlier note exists, so an age-only
                    // warning has no separator in front of it.
                    if ( !string.IsNullOrEmpty( results.warning_su_calcolo ) )
                    {
						results.warning_su_calcolo += " ";
					}
						
					results.warning_su_calcolo += "Attenzione: La formula è testata nel range di età 18-75 anni.";
				}
                if (string.Equals(valori.stato_gravidanza, "true", StringComparison.OrdinalIgnoreCase))
                {
					// Entries in messaggioAnalitycs list required conditions, so a pregnant
					// patient is told the "not pregnant" requirement.
					results.messaggioAnalitycs += "paziente NON in gravidanza; ";	
				}
				// With a two-character code, these searches amount to requiring exactly "R5" or
				// "R3".
				if ( valori.cdc_razza.IndexOf( "R5" ) == -1 && valori.cdc_razza.IndexOf( "R3" ) == -1 )
				{
					results.messaggioAnalitycs += "razza/etnicità: caucasici o neri; ";
				}
				if ( valori.creatinina < 1E-3 || valori.creatinina > 40d )
				{
					results.messaggioAnalitycs += "creatinina misurata e inferiore a 40 mg/dl; ";
				}
				// A result is computed only when the unit check and these three
				// conditions pass.
				if ( !string.IsNullOrEmpty( results.messaggioAnalitycs ) )
				{
					results.messaggioAnalitycs = "Valutabile solo se: " + results.messaggioAnalitycs;
					results.applicabile = false;
				}
                else
                {
					results.applicabile = valori.unita_misura.ToLower( ) == "mg/dl";
				}

				if ( results.applicabile )
                {
					// Example: creatinine 1.0 and age 50 give 175 × 1 × 50^-0.203 ≈ 79.1 for a
					// non-"F" patient with code R5. The female factor 0.742 and the R3 factor 1.21
					// can both apply to the same patient.
					results.risultato_numerico = 175 * Math.Pow(valori.creatinina, -1.154) * Math.Pow(valori.eta_in_anni, -0.203);

					if (valori.sesso.ToUpper() == "F")
                    {
						results.risultato_numerico *= 0.742;
					}

					if (valori.cdc_razza == "R3")
                    {
						results.risultato_numerico *= 1.21;
					}
				}

			}
			catch
			{
				results.risultato_informazione = "Mancano dati in ingresso";
			}

			results.riferimento_in_letteratura = "Levey AS, Bosch JP, Lewis JB, Greene T, Rogers N, Roth D. A more accurate method to estimate glomerular filtration rate from serum creatinine: a new prediction equation. Modification of Diet in Renal Disease Study Group. Ann Intern Med. 1999 Mar 16;130(6):461-70. doi: 10.7326/0003-4819-130-6-199903160-00002. PMID: 10075613.";
		}
	}
}
