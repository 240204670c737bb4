/*
 * Holds two static lookup tables keyed by string codes. Codes turns service error codes into
 * numbers from 1000 to 3100 and request field names into 1 to 15, so the two groups never overlap.
 * Descriptions gives the Italian text for the error codes. Both are public static dictionaries
 * filled when the type is first used.
 */
using System.Collections.Generic;

namespace PatientServer.Core.Utils
{
    public class SISSErrorCodes
    {
        /// <summary>
        /// Keys match case-sensitively under the default string comparer, and the indexer throws
        /// KeyNotFoundException for an unknown key. EA0003ED0004 and EA0005ED0004 both map to 1300,
        /// so that number alone cannot tell them apart.
        /// </summary>
        public static Dictionary<string, int> Codes = new Dictionary<string, int>{
            {"EA0004ED0003",1000},
			{"EA0004ED0002",1100},
            { "EA0004ED0512", 1200 },
			{"EA0003ED0004",1300},
		    {"EA0005ED0004",1300},
			{"EA0001",1500},
			{"EA0002",1600},
			{"EA0017",1700},
			{"EA0800",1800},
			{"EA0600",1900},
            { "EA0601", 2000 },
			{"EA0801",2100},
			{"EA0008",2200},
			{"EA0005",2300},
            { "ES0001", 2400 },
            { "EA0004ED0604", 2500 },
            { "EA0004ED0516", 2600 },
            { "EA0004ED0601", 2700 },
            { "EA0004ED0602", 2800 },
            { "EA0004ED0603", 2900 },
		    {"WA0010",3000},
		    {"KONX010011",3100},
			{"codiceTS",1},
			{"codiceFiscale",2},
			{"tipoAnagrafica",3},
			{"nome",4},
			{"cognome",5},
			{"codiceSesso",6},
			{"omettiEsenzioni",7},
			{"dataNascita",8},
			{"param",9},
			{"profiloCittadino",10},
			{"codiciEsenzion",11},
			{"idAssistito",12},
			{"idLocalitaNascita",13},
			{"codAslAssistenza",14},
			{"criteriRicercaMinima",15}
		};

        /// <summary>
        /// Has an entry for each error code in Codes and none for the field names. Several codes
        /// share a text, such as the four that map to "Codice non valido".
        /// </summary>
        public static Dictionary<string, string> Descriptions = new Dictionary<string, string>(){

            {"EA0004ED0003","Dato non valido"},
            {"EA0004ED0002","Codice non valido"},
            {"EA0004ED0601","Codice non valido"},
            {"EA0004ED0602","Codice non valido"},
            {"EA0004ED0603","Codice non valido"},
            { "EA0004ED0512", "Dato non codificato" },
            {"EA0003ED0004","Dato obbligatorio"},
            {"EA0005ED0004","Dato obbligatorio"},
            {"WA0010","Dati non trovati"},
            {"EA0001","Operatore non abilitato al servizio"},
            {"EA0002","Contesto operatore non valido"},
            {"EA0017","Metodo non disponibile in quanto deprecato"},
            {"EA0800","Carta cittadino non valida"},
            {"EA0600","Errore DB generico"},
            {"EA0601","Errore DB timeout"},
            {"EA0801","Codice TS obbligatorio"},
            {"EA0008","Dati cittadino incongruenti con SmartCard"},
            {"EA0005","Profilo di ricerca incompleto"},
            {"ES0001","Servizio non disponibile"},
            {"EA0004ED0604","codiceTS non corrisponde al Codice Fiscale Inserito"},
            {"EA0004ED0516","Codice fiscale corrispondente a piu posizioni anagrafiche"},
            {"KONX010011","La richiesta inoltrata al SISS dall'applicativo chiamante e' errata: credenziale non valida. Si prega di contattare l'Help desk"}
         };
	}
}
