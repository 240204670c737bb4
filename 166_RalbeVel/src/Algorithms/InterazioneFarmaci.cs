/*
 * Builds drug-interaction output from a list of drugs and a list of interactions, both supplied as
 * JSON arrays. With no drugs it reports an error and returns. With drugs but no interactions, it
 * lists every pair of drugs in vk_mancanti and leaves valore_esecuzione at 0. With interactions,
 * it copies each one into vk_mancanti and sets valore_esecuzione to 1. Nothing here catches
 * exceptions, so a missing key or wrong token type propagates out of Do.
 */
using System.Collections.Generic;
using RalbeVel.Algorithms.ParametersUtils;
using Newtonsoft.Json.Linq;

namespace RalbeVel.Algorithms
{
    public static class InterazioneFarmaci
    {
		private class Valori
		{
			public string code_atc;
			public string sCodifa;
			public string sAttivo;
			public string descrizione;
		}

		public static string Do(System.Collections.Generic.Dictionary<string, object> parameters )
		{
			Results results = new Results();
			Valori valori = new Valori();

			SubInterazioneFarmaci(ref results, parameters, ref valori);

			string json = Newtonsoft.Json.JsonConvert.SerializeObject( results, Newtonsoft.Json.Formatting.Indented );

			return json;
		}

		/// <summary>
		/// Holds one drug entry, filled from the in_codifa, co_atc, in_attivo and desc fields of
		/// each list item.
		/// </summary>
		public class Farmaco
		{
			public string sCodifa { get; set; }
			public string code_atc { get; set; }
			public string sAttivo { get; set; }
			public string descrizione { get; set; }
		}
		private static void SubInterazioneFarmaci(ref Results results, System.Collections.Generic.Dictionary<string, object> parameters, ref Valori valori)        
        {
			results.valore_esecuzione = 0;

			JArray lista_farmaci = ( JArray )parameters[ "lista_farmaci" ];
			if ( lista_farmaci.Count == 0 )
			{
				results.messaggioAnalitycs = "Errore nel passaggio lista farmaci.";
				return;            
			}
            else
            {
				// found is set only on this path, not in Do as the other algorithms do.
				results.found = true;
            }

			var listaFarmaci = new List<Farmaco>( );
			foreach ( JToken item in lista_farmaci )  //tirar fuori un oggetto farmaco
			{
				// Each item needs all four keys, because a missing one yields null and calling
				// ToString on it throws.
				Farmaco oggettoFarmaco = new Farmaco( )
				{
					sCodifa = ( ( object )item[ "in_codifa" ] ).ToString( ),
					code_atc = ( ( object )item[ "co_atc" ] ).ToString( ),
					sAttivo = ( ( object )item[ "in_attivo" ] ).ToString( ),
					descrizione = ( ( object )item[ "desc" ] ).ToString( )
			};
				listaFarmaci.Add(  oggettoFarmaco );
			}


			JArray interazioni = ( JArray )parameters[ "lista_interazioni" ];
			if ( interazioni.Count == 0 )
			{
				results.messaggioAnalitycs = "Manca la lista delle interazioni.";

				if ( results.vk_mancanti == null )
					results.vk_mancanti = new List<Dictionary<string, string>>( );

				// Pairs use i < j, so each unordered pair appears once: three drugs give (0,1),
				// (0,2) and (1,2), and n drugs give n(n-1)/2 entries.
				int counter = listaFarmaci.Count;
				for ( int i = 0;i < counter;i++ )
				{
					for ( int j = i + 1;j < counter;j++ )
					{
						var temp = new Dictionary<string, string>( );
						// Keys carry the suffix 1 for the first drug of the pair and 2 for the
						// second.
						temp.Add( string.Format( "in_attivo_{0}", 1 ), listaFarmaci[ i ].sAttivo );
						temp.Add( string.Format( "in_codifa_{0}", 1 ), listaFarmaci[ i ].sCodifa );
						temp.Add( string.Format( "desc_{0}", 1 ), listaFarmaci[ i ].descrizione );

						temp.Add( string.Format( "in_attivo_{0}", 2 ), listaFarmaci[ j ].sAttivo );
						temp.Add( string.Format( "in_codifa_{0}", 2 ), listaFarmaci[ j ].sCodifa );
						temp.Add( string.Format( "desc_{0}", 2 ), listaFarmaci[ j ].descrizione );

						results.vk_mancanti.Add( temp );
					}
				}

				return;
            }
            else
            {
				results.messaggioAnalitycs = "Tutto inserito";
				results.messaggio_ritorno = "AVVERTENZA: Le interazioni segnalate, utilizzando l'archivio di FARMADATI, non hanno lo scopo di sostituire il medico, MA DI AIUTARLO NELLA SUA DIFFICILE ATTIVITA' PRESCRITTIVA GIORNALIERA.~r~nConsigliano pertanto agli utilizzatori di integrare queste informazioni con le loro conoscenze,  con la letteratura specifica di riferimento e, soprattutto, con le indicazioni contenute nelle schede ministeriali dei farmaci.";
            }

			results.valore_esecuzione = 1;
			if ( results.vk_mancanti == null )
				results.vk_mancanti = new List<Dictionary<string, string>>( );

			// Each element must be a JSON object, and every property is copied by name with its
			// value as text.
			foreach ( JObject item in interazioni )
			{
				var temp = new Dictionary<string, string>( );
				foreach ( var property in item.Properties( ) )
				{
					temp[ property.Name ] = property.Value?.ToString( );
				}
				results.vk_mancanti.Add( temp );
			}
		}
    }
}
