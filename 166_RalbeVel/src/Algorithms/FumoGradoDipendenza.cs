/*
 * Scores a string of digit answers by looking each digit up in a per-position table of points and
 * summing the points. Do marks the Results found, lets the worker fill it in, and returns it as
 * indented JSON. The total goes to messaggioAnalitycs, while any failure sets only the
 * missing-data message.
 */
using System.Collections.Generic;

namespace RalbeVel.Algorithms
{
	public static class FumoGradoDipendenza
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
			SubFumoGradoDipendenza(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}

        private static void SubFumoGradoDipendenza(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)
        {
			try
			{
				valori.acc_val = parameters[ "valore" ].ToString( ).Trim( );
				int sacco_di_comodo_int;
				// Row i holds the points for answer i, and digit d selects character d-1 of that
				// row: "1" at position 0 picks '3' from "3210", so it adds 3. A zero, a non-digit
				// or more than six digits throws into the catch.
				string[] metti = new string[] { "3210", "10", "10", "0123", "10", "10" };
                for ( int i = 0; i < valori.acc_val.Length; i++)
                {
                    sacco_di_comodo_int = int.Parse( valori.acc_val.Substring(i, 1));
                    valori.tot +=  long.Parse( metti[i].Substring( sacco_di_comodo_int - 1, 1));
                }

				results.messaggioAnalitycs = valori.tot.ToString();
			}
			catch
			{
				results.risultato_informazione = "Mancano dati nell'ingresso";
			}

			results.riferimento_in_letteratura = "Fagerström K. Time to first cigarette; the best single indicator of tobacco dependence? Monaldi Arch Chest Dis 2003; 59: 91-94.";

		}
	}
}
