/*
 * Error mapper registered under region "030". It overrides three common-error categories of the
 * base mapper (unreachable service, missing parameter and invalid parameter) and supplies a large
 * region-specific table with Italian messages. Each table maps a numeric code string to its
 * message, and each property builds a new dictionary every time it is read. How codes are looked
 * up across these tables, and in what order, is decided by AbstractErrorMapper.
 */
using RemoteServicesCommons.Exceptions.ErrorMappers;
using System.Collections.Generic;

namespace PatientServer.Utils.ErrorMappers
{
    public class NornezaErrorMapper : AbstractErrorMapper
    {
        public NornezaErrorMapper(int countyIdErrorCode, IErrorCodeProvider errorCodeProvider) : base(countyIdErrorCode, errorCodeProvider)
        {
        }

        protected override Dictionary<string, string> CommonErrors_Unreachable => new Dictionary<string, string>
        {
             {"2400", "Service unreachable"}
        };
        protected override Dictionary<string, string> CommonErrors_Undefied_Parameter => new Dictionary<string, string>
        {
              {"1300", "Dato obbligatorio mancante"}
        };
        /// <summary>
        /// Six distinct codes share one generic message. Field-level variants such as 1001 or 1102
        /// are kept in the own-errors table instead.
        /// </summary>
        protected override Dictionary<string, string> CommonErrors_Invalid_Parameter => new Dictionary<string, string>
        {
            {"1000", "Dato non valido o dati incongruenti"},
            {"1100", "Dato non valido o dati incongruenti"},
            {"2700", "Dato non valido o dati incongruenti"},
            {"2800", "Dato non valido o dati incongruenti"},
            {"2900", "Dato non valido o dati incongruenti"},
            {"1200", "Dato non valido o dati incongruenti"},
        };

        /// <summary>
        /// The same message can come from several codes; for example, "codiceFiscale non valido"
        /// comes from 1002, 1102 and 2002, and 2100 shares its text with 1301. Codes 1301 to 1314
        /// name individual missing fields. Keys must stay unique, or reading the property throws
        /// ArgumentException from the initializer.
        /// </summary>
        protected override Dictionary<string, string> OwnErrors_AllTypes => new Dictionary<string, string>
        {
            {"unknown_error", "Unknown Error"},

            {"1800", "Carta cittadino non valida"},
            {"1900", "Errore DB generico"},
            {"2000", "Errore DB timeout"},
            {"1600", "Contesto operatore non valido"},
            {"3100", "La richiesta inoltrata al SISS dall'applicativo chiamante e' errata: credenziale non valida. Si prega di contattare l'Help desk"},
            {"1500", "Operatore non abilitato al servizio"},
            {"1700", "Metodo non disponibile in quanto deprecato"},
            {"2300", "Profilo di ricerca incompleto"},
            {"2600", "Codice fiscale corrispondente a piu posizioni anagrafiche"},
            {"3000", "Nessun paziente trovato"},
            {"2100", "Codice TS obbligatorio"},
            {"1301", "Codice TS obbligatorio"},
            {"1302", "codiceFiscale non valorizzato"},
            {"1303", "tipoAnagrafica non valorizzato"},
            {"1304", "nome non valorizzato"},
            {"1305", "cognome non valorizzato"},
            {"1306", "codiceSesso non valorizzato"},
            {"1307", "omettiEsenzioni non valorizzato"},
            {"1308", "dataNascita non valorizzata"},
            {"1309", "param non valorizzato"},
            {"1310", "profiloCittadino non valorizzato"},
            {"1311", "codiciEsenzioni non valorizzato"},
            {"1312", "idAssistito non valorizzato"},
            {"1313", "idLocalitaNascita non valorizzata"},
            {"1314", "codAslAssistenza non valorizzato"},
            {"2200", "Dati cittadino incongruenti con SmartCard"},
            {"2500", "codiceTS non corrisponde al Codice Fiscale Inserito"},
            {"1001", "codiceTS non valido"},
            {"2701", "codiceTS non valido"},
            {"1002", "codiceFiscale non valido"},
            {"1102", "codiceFiscale non valido"},
            {"2002", "codiceFiscale non valido"},
            {"2803", "tipoAnagrafica non valido"},
            {"2903", "tipoAnagrafica non valido"},
            {"1004", "nome non valido"},
            {"1005", "cognome non valido"},
            {"1006", "codiceSesso non valido"},
            {"1007", "omettiEsenzioni non valido"},
            {"1008", "dataNascita non valida"},
            {"1112", "idAssistito non valido"},
            {"2012", "idAssistito non valido"},
            {"1213", "idLocalitaNascita non valida"},
            {"2315", "criteriRicerca non valido"},

        };
    }
}
