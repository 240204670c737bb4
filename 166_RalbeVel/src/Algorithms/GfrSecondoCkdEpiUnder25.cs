/*
 * Estimates GFR for patients up to age 25 from creatinine and height, from cystatin C, or from
 * both, using constants that depend on sex and age band. Do wraps the worker and returns the
 * Results as indented JSON. The worker first gates on age, then runs the creatinine branch and the
 * cystatin branch independently. Each branch writes risultato_numerico, so when both values are
 * present the cystatin result is the one returned. Blocking messages accumulate in
 * messaggioAnalitycs.
 */
using System;
using System.Collections.Generic;
using RalbeVel.Algorithms;

namespace RalbeVel.Algorithms
{
	public static class GfrSecondoCkdEpiUnder25
	{
		private class Valori
		{
        	public double creatinina;
        	public double cistatina_c_mg_l;
        	public double k_per_crea_eta_dip;
        	public double k_per_cistatina_c_eta_dip;
        	public double eta_in_anni;
        	public string sesso;
        	public string unita_misura;
            public double altezza_in_m;
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			results.found = true;
			SubGfrSecondoCkdEpiUnder25(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}

        private static void SubGfrSecondoCkdEpiUnder25(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
            {
				//Clearance GFR IRC

				//Formula creatinina age 
				valori.cistatina_c_mg_l = ( string.IsNullOrEmpty( ( string )parameters[ "accertamento.risultato.cistatina_c" ] ) ) ? 0d : ParametersUtils.TryParse.Double( ( string )parameters[ "accertamento.risultato.cistatina_c" ] );
				valori.creatinina = ( string.IsNullOrEmpty( ( string )parameters[ "accertamento.risultato.creatinina" ] ) ) ? 0d : ParametersUtils.TryParse.Double( ( string )parameters[ "accertamento.risultato.creatinina" ] );

				valori.eta_in_anni = double.Parse( ( string )parameters[ "eta_in_anni" ]);
				// Sex is read before the branches, and any value other than "F" counts as male.
				valori.sesso = ( string )parameters[ "sesso" ];

				// Age 25 itself is allowed, and there is no lower bound.
				if ( valori.eta_in_anni > 25)
				{
					results.warning_su_calcolo = "Valutabile solo per i pazienti di età inferiore a 25 anni.";
					results.applicabile = false;
				}
				else
				{
					results.applicabile = true;
				}

				if (results.applicabile)
				{ 
					// Height and unit are read only inside this branch, so those keys are needed
					// only when creatinine is present.
					if ( valori.creatinina != 0 )
					{
						valori.altezza_in_m = double.Parse( ( string )parameters[ "altezza_in_cm" ])/100;

                        // This sets applicabile to false but does not skip the unit check, so
                        // several messages can accumulate.
                        if (valori.altezza_in_m > 2.50)
                        {
							results.messaggioAnalitycs = "Calcolabile con altezza fino a 250 cm. ";
							results.applicabile = false;
                        }

						valori.unita_misura = ( string )parameters[ "creatinina_unita_misura" ];
						if ( valori.unita_misura.ToLower( ) != "mg/dl" )
						{
							results.messaggioAnalitycs += "Calcolabile solo con la creatinina espressa in mg/dl. ";
							results.applicabile = false;
						}
						else if ( valori.creatinina < 1E-3 || valori.creatinina > 40d )
						{
							results.messaggioAnalitycs += "Valutabile con la creatinina misurata e inferiore a 40 mg/dl. ";
							results.applicabile = false;
						}

						if (results.applicabile)
                        {
                            // The female and male creatinine constants share the same age bands:
                            // up to 12, from 12 to under 18, and 18 or over.
                            if ( valori.sesso.ToUpper( ) == "F" )
                            {
								if (valori.eta_in_anni <= 12)
                                {
									valori.k_per_crea_eta_dip = 36.1 * Math.Pow(1.008, valori.eta_in_anni - 12 );
                                }
								else if ( valori.eta_in_anni < 18 )
                                {
									valori.k_per_crea_eta_dip = 36.1 * Math.Pow(1.023, valori.eta_in_anni - 12 );
								}
                                else
                                {
									valori.k_per_crea_eta_dip = 41.4;
                                }
                            }
                            else
                            {
								if ( valori.eta_in_anni <= 12 )
								{
									// Example: a boy aged 10, 140 cm tall, with creatinine 0.5
									// gets k = 39.0 × 1.008^-2 ≈ 38.38. Then 38.38 × (1.4 / 0.5) ≈
									// 107.47, rounded to 107.5.
									valori.k_per_crea_eta_dip = 39.0 * Math.Pow( 1.008, valori.eta_in_anni - 12 );
								}
								else if ( valori.eta_in_anni < 18 )
								{
									valori.k_per_crea_eta_dip = 39.0 * Math.Pow( 1.045, valori.eta_in_anni - 12 );
								}
								else
								{
									valori.k_per_crea_eta_dip = 50.8;
								}
							}
							results.risultato_numerico = valori.k_per_crea_eta_dip * ( valori.altezza_in_m/valori.creatinina );
							results.risultato_numerico = Math.Round( results.risultato_numerico, 1 );
						}
					}

					// This branch does not check applicabile. A cystatin result is therefore still
					// written after a creatinine-branch failure, while applicabile stays false.
					if ( valori.cistatina_c_mg_l != 0 )
					{
						if ( valori.sesso.ToUpper( ) == "F" )
						{
							if ( valori.eta_in_anni <= 12 )
							{
								valori.k_per_cistatina_c_eta_dip = 79.9 * Math.Pow( 1.004, valori.eta_in_anni - 12 );
							}
							else if ( valori.eta_in_anni < 18 )
							{
								valori.k_per_cistatina_c_eta_dip = 79.9 * Math.Pow( 0.974, valori.eta_in_anni - 12 );
							}
							else
							{
								valori.k_per_cistatina_c_eta_dip = 68.3;
							}
						}
						else
						{
							// The male cystatin bands pivot on age 15 instead of 12.
							if ( valori.eta_in_anni <= 15 )
							{
								valori.k_per_cistatina_c_eta_dip = 87.2 * Math.Pow( 1.011, valori.eta_in_anni - 15 );
							}
							else if ( valori.eta_in_anni < 18 )
							{
								valori.k_per_cistatina_c_eta_dip = 87.2 * Math.Pow( 0.960, valori.eta_in_anni - 15 );
							}
							else
							{
								valori.k_per_cistatina_c_eta_dip = 77.1;
							}
						}
						// Example: a male aged 15 has k = 87.2 × 1.011^0 = 87.2, and with cystatin
						// C 0.8 mg/l the result is 109.0.
						results.risultato_numerico = valori.k_per_cistatina_c_eta_dip * ( 1.00 / valori.cistatina_c_mg_l );
						results.risultato_numerico = Math.Round( results.risultato_numerico, 1 );
					}
					// With neither value present no result was computed, so it is not applicable.
					if ( valori.cistatina_c_mg_l == 0 && valori.creatinina == 0 )
					{
						results.messaggioAnalitycs = "Valutabile solo con la creatinina o con la cistatina C misurata. ";
						results.applicabile = false;
					}
				}
				else
				{
					// Only the age gate leads here, so the age warning becomes the message.
					results.messaggioAnalitycs = "Attenzione. " + results.warning_su_calcolo;
				}

			}
			catch
			{
				results.risultato_informazione = "Mancano dati nell'ingresso";
			}

            results.riferimento_in_letteratura = "Pierce CB, Muñoz A, Ng DK, Warady BA, Furth SL, Schwartz GJ. Age- and sex-dependent clinical equations to estimate glomerular filtration rates in children and young adults with chronic kidney disease. Kidney Int. 2021 Apr;99(4):948-956. doi: 10.1016/j.kint.2020.10.047. Epub 2020 Dec 8.~r~nNg DK, Pierce CB. Kidney disease progression in children and young adults with pediatric CKD: Epidemiologic perspectives and clinical applications. Seminars in Nephrology. 2021";
		}		
    }
}
