/*
 * Turns three radio-button answers into a hypertension grade from 1 to 3. Do wraps the worker and
 * returns the Results as indented JSON. The grade goes to risultato_numerico, a "Grado n" text to
 * messaggioAnalitycs, and a string copy to risultati under "ipertensione_grado". Failures while
 * reading parameters end in the catch.
 */
using System.Collections.Generic;
using RalbeVel.Algorithms.ParametersUtils;

namespace RalbeVel.Algorithms
{
    public static class IpertensioneGrado
    {
		private class Valori
		{
			public int radio_button_01;
			public int radio_button_02;
			public int radio_button_03;
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			results.found = true;
			SubIpertensioneGrado(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}
        private static void SubIpertensioneGrado(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
			{
				valori.radio_button_01 = GetParameterAs.Int( parameters,  "radio_button_01" );
				valori.radio_button_02 = GetParameterAs.Int( parameters,  "radio_button_02" );
				valori.radio_button_03 = GetParameterAs.Int( parameters,  "radio_button_03" );

				results.risultati = new Dictionary<string, string>( );

				if (valori.radio_button_01 < 0 
                    && valori.radio_button_01 < 0
                    && valori.radio_button_01 < 0 )
                 {
					 results.messaggioAnalitycs = "Compilare il questionario";
				}

				// Buttons are tested in order and the first positive one wins: with 01 = 0, 02 = 1
				// and 03 = 1 the grade is 2.
				if ( valori.radio_button_01 > 0)
                {
					results.risultato_numerico = 1;
					results.messaggioAnalitycs = "Grado 1";
                }
                else if (valori.radio_button_02 > 0)
				{
					results.risultato_numerico = 2;
					results.messaggioAnalitycs = "Grado 2";
				}
                else if (valori.radio_button_03 > 0)
				{
					results.risultato_numerico = 3;
					results.messaggioAnalitycs = "Grado 3";
				}

				// When no button is positive, no grade is assigned here, and the entry records
				// whatever risultato_numerico already holds.
				results.risultati.Add( "ipertensione_grado", results.risultato_numerico.ToString( ) );

			}
			catch
			{
				results.risultato_informazione = "Mancano dati nell'ingresso";
			}

			results.riferimento_in_letteratura = "Mancia G, Kreutz R, Brunström M, et al., J Hypertens. 2023 Dec 1;41(12):1874-2071. doi: 10.1097/HJH.0000000000003480.";

		}
	}
}
