/*
 * Sums weights for the answers marked 1 in a string of digit answers, one answer per position. Do
 * serialises the Results to indented JSON with the total in messaggioAnalitycs. Input problems are
 * caught and reported only through the missing-data message.
 */
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
	public static class FumoMotivazioneCessazione
	{
		private class Valori
		{
			public string acc_val;
			public long tot;
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			results.found = true;
			SubFumoMotivazioneCessazione(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}

        private static void SubFumoMotivazioneCessazione(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
			{
				// Character i is the weight of answer i, so "101" adds positions 0 and 2 for 2 + 1
				// = 3. Digits other than 1 add nothing, while a non-digit or more than 15 answers
				// throws into the catch.
				string nel_metti = "211121111221112";
				valori.acc_val = parameters[ "valore" ].ToString( ).Trim( );
				for ( int i = 0; i < valori.acc_val.Length; i++)
				{
					if ( int.Parse( valori.acc_val.Substring(i, 1)) == 1)
					{
						valori.tot += nel_metti[ i ] - '0';
					}
				}

				results.messaggioAnalitycs = valori.tot.ToString();
			}
			catch
			{
				results.risultato_informazione = "Mancano dati nell'ingresso";
			}

			results.riferimento_in_letteratura = "G. la Torre, R. Saulle, N. Nicolotti, C. de Waure, M. R.Gualano, and S. Boccia, “From nicotine dependence to geneticdeterminants of smoking,” in Smoking Prevention and Cessation,G. la Torre, Ed., pp. 1–21, Springer, London, UK, 2013";
		}
	}
}
