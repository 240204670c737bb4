/*
 * Estimates GFR from serum creatinine, age and sex with the CKD-EPI formula in the comment below,
 * rounded to a whole number. Do creates the Results, marks it found, runs the worker and returns
 * indented JSON. The worker reads all four inputs first, then gathers every failed precondition
 * into messaggioAnalitycs; any such text turns applicabile off and skips the formula. Missing keys
 * or unparsable values end in the catch, and the literature reference is set in either case.
 */
using System;
using System.Collections.Generic;
using RalbeVel.Algorithms;

namespace RalbeVel.Algorithms
{
	public static class GfrSecondoCkdEpi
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
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			results.found = true;
			SubGfrSecondoCkdEpi(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}
        private static void SubGfrSecondoCkdEpi(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
			{
                
				//Clearance GFR IRC

				//Formula CKD-EPI
				//142 x min(S(cr)/k, 1)alpha x max(S(cr)/k, 1)-1.200 x 0.9938 Age x 1.012 [if female]

				valori.creatinina = ( string.IsNullOrEmpty( ( string )parameters[ "accertamento.risultato.creatinina" ] ) ) ? 0d : ParametersUtils.TryParse.Double( ( string )parameters[ "accertamento.risultato.creatinina" ] );
                // double.Parse throws on a missing or non-numeric age, which sends control to the
                // catch with the missing-data message.
                valori.eta_in_anni = double.Parse( ( string )parameters[ "eta_in_anni" ]);
                valori.sesso = ( string )parameters[ "sesso" ];
				valori.unita_misura = ( string )parameters[ "creatinina_unita_misura" ];
				
				results.applicabile = true;
				// An age outside 18-70 only adds a warning and does not stop the calculation.
				if ( valori.eta_in_anni < 18 || valori.eta_in_anni > 70 )
				{
					results.warning_su_calcolo += "Il valore è affidabile per l'età 18-70 anni. ";
				}
				if ( valori.unita_misura.ToLower( ) != "mg/dl" )
				{
					results.applicabile = false;
					results.messaggioAnalitycs += "Creatinina espressa in mg/dl";
				}
				// An empty creatinine was turned into 0 above, so it also fails this range check.
				if ( valori.creatinina < 1E-3 || valori.creatinina > 40d )
				{
					results.messaggioAnalitycs += "Creatinina misurata e inferiore a 40 mg/dl";
				}
				// Both failed checks can appear together, unit first and then range, after a
				// single prefix.
				if ( !string.IsNullOrEmpty( results.messaggioAnalitycs ) )
				{
					results.messaggioAnalitycs = "Valutabile solo se: " + results.messaggioAnalitycs;
					results.applicabile = false;
				}

				if (results.applicabile)
				{
					// Any sex value other than "F", compared case-insensitively, takes the male
					// constants.
					if ( valori.sesso.ToUpper( ) == "F" )
					{
						valori.creatinina_soglia = 0.7;
						valori.alpha = -0.241;
						valori.coefficiente_sesso = 1.012;
					}
					else
					{
						valori.creatinina_soglia = 0.9;
						valori.alpha = -0.302;
						valori.coefficiente_sesso = 1d;                 
					}
                    
                    // Example: a woman with creatinine 0.7 and age 40 has a ratio of 1, so both
                    // powers are 1 and the result is 142 × 0.9938^40 ≈ 110.73. Times 1.012 that is
                    // ≈ 112.06, rounded to 112.
                    results.risultato_numerico = 142.0 * Math.Pow( Math.Min( valori.creatinina / valori.creatinina_soglia,1), valori.alpha) * Math.Pow( Math.Max( valori.creatinina / valori.creatinina_soglia,1),-1.2) * Math.Pow( 0.9938,valori.eta_in_anni);
					results.risultato_numerico *= valori.coefficiente_sesso;
					results.risultato_numerico = Math.Round( results.risultato_numerico, 0 );
				}
			}
            catch
			{
				results.risultato_informazione = "Mancano dati in ingresso";
			}

			results.riferimento_in_letteratura = "Inker LA, Eneanya ND, Coresh J, Tighiouart H, Wang D, Sang Y, Crews DC, Doria A, Estrella MM, Froissart M, Grams ME, Greene T, Grubb A, Gudnason V, Gutiérrez OM, Kalil R, Karger AB, Mauer M, Navis G, Nelson RG, Poggio ED, Rodby R, Rossing P, Rule AD, Selvin E, Seegmiller JC, Shlipak MG, Torres VE, Yang W, Ballew SH, Couture SJ, Powe NR, Levey AS; Chronic Kidney Disease Epidemiology Collaboration. New Creatinine- and Cystatin C-Based Equations to Estimate GFR without Race. N Engl J Med. 2021 Nov 4;385(19):1737-1749. doi: 10.1056/NEJMoa2102953. Epub 2021 Sep 23. PMID: 34554658; PMCID: PMC8822996.";                
		}
	}
}
