/*
 * Holds fixed error data as constants in nested static classes: a map from region keys to small
 * integers, generic error messages and provider-specific messages. There is no logic; values are
 * read by name. The number suffix in each constant name orders messages within a category, and _0
 * marks the generic entry.
 */
using PatientServer.Core.Utils;
using System.Collections.Generic;
using System.Web;

namespace PatientServer.Utils.ErrorMappers
{
    public static class GenericErrorCodes
    {
        /// <summary>
        /// Region keys are strings, including numeric-looking ones such as "030", so lookups must
        /// match the exact text.
        /// </summary>
        public static class Regions
        {
            /// <summary>
            /// A public static field that is not readonly, so one dictionary instance is shared by
            /// every caller in the process. Reading an absent key through the indexer throws
            /// KeyNotFoundException.
            /// </summary>
            public static Dictionary<string, int> countyIdErrorCodeMap = new Dictionary<string, int>() {
                {"COMMOM" ,1},
                { "MELSARIX" , 2},
                { "030" , 3},
                { "020" , 4}
            };
        }
        /// <summary>
        /// Category-level messages, mostly in English; UNDEFINED_PARAMETER_0 and
        /// INVALID_PARAMETER_0 hold Italian text, so callers cannot assume one language.
        /// </summary>
        public static class CommonErrors
        {
            public const string ERRORS_0 = "Request unsuccesful";
            public const string UNREACHABLE_0 = "Service unreachable";
            public const string TIMEOUT_0 = "Timeout";
            public const string INVALID_CREDENTIALS_0 = "Invalid credentials";
            public const string AUTHENTICATION_ERROR_0 = "Authentication error";
            public const string EXPIRED_PASSWORD_0 = "Expired password";
            public const string DISABLED_USER_0 = "Disabled user";
            public const string INVALID_REQUEST_0 = "Invalid request";
            public const string UNDEFINED_PARAMETER_0 = "Dato obbligatorio mancante";
            public const string INVALID_PARAMETER_0 = "Dato non valido o dati incongruenti";
        }

        /// <summary>
        /// Provider-specific messages, named by a provider prefix and a category that mirrors
        /// CommonErrors, then numbered from 1 within each category.
        /// </summary>
        public static class OwnErrors
        {
            /// <summary>
            /// The three _ERRORS_0 constants share the same text, so the message alone cannot show
            /// which provider produced it.
            /// </summary>
            public const string MELSARIX_ERRORS_0 = "Unknown Error";

            public const string BRINORIA_ERRORS_0 = "Unknown Error";

            public const string Norneza_ERRORS_0 = "Unknown Error";
            public const string Norneza_ERRORS_1 = "Carta cittadino non valida";
            public const string Norneza_ERRORS_2 = "Errore DB generico";
            public const string Norneza_ERRORS_3 = "Errore DB timeout";

            public const string Norneza_INVALID_CREDENTIALS_1 = "Contesto operatore non valido";
            public const string Norneza_INVALID_CREDENTIALS_2 = "La richiesta inoltrata al SISS dall'applicativo chiamante e' errata: credenziale non valida. Si prega di contattare l'Help desk";
            
            public const string Norneza_AUTHENTICATION_ERROR_1 = "Operatore non abilitato al servizio";
            
            /// <summary>
            /// The INVALID_REQUESTE_ spelling is part of these constant names, and any code that
            /// refers to them must use it as written.
            /// </summary>
            public const string Norneza_INVALID_REQUESTE_1 = "Metodo non disponibile in quanto deprecato";
            public const string Norneza_INVALID_REQUESTE_2 = "Profilo di ricerca incompleto";
            public const string Norneza_INVALID_REQUESTE_3 = "Codice fiscale corrispondente a piu posizioni anagrafiche";
            public const string Norneza_INVALID_REQUESTE_4 = "Nessun paziente trovato";

            /// <summary>
            /// UNDEFINED_PARAMETER_ messages report a missing request element and
            /// INVALID_PARAMETER_ messages an invalid one. Several of them name elements the
            /// citizen-identification requests write, such as codiceFiscale, codiceTS and
            /// tipoAnagrafica.
            /// </summary>
            public const string Norneza_UNDEFINED_PARAMETER_1 = "Codice TS obbligatorio";
            public const string Norneza_UNDEFINED_PARAMETER_2 = "codiceFiscale non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_3 = "tipoAnagrafica non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_4 = "nome non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_5 = "cognome non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_6 = "codiceSesso non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_7 = "omettiEsenzioni non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_8 = "dataNascita non valorizzata";
            public const string Norneza_UNDEFINED_PARAMETER_9 = "param non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_10 = "profiloCittadino non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_11 = "codiciEsenzioni non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_12 = "idAssistito non valorizzato";
            public const string Norneza_UNDEFINED_PARAMETER_13 = "idLocalitaNascita non valorizzata";
            public const string Norneza_UNDEFINED_PARAMETER_14 = "codAslAssistenza non valorizzato";
            
            public const string Norneza_INVALID_PARAMETER_1 = "Dati cittadino incongruenti con SmartCard";
            public const string Norneza_INVALID_PARAMETER_2 = "codiceTS non corrisponde al Codice Fiscale Inserito";
            public const string Norneza_INVALID_PARAMETER_3 = "codiceTS non valido";
            public const string Norneza_INVALID_PARAMETER_4 = "codiceFiscale non valido";
            public const string Norneza_INVALID_PARAMETER_5 = "tipoAnagrafica non valido";
            public const string Norneza_INVALID_PARAMETER_6 = "nome non valido";
            public const string Norneza_INVALID_PARAMETER_7 = "cognome non valido";
            public const string Norneza_INVALID_PARAMETER_8 = "codiceSesso non valido";
            public const string Norneza_INVALID_PARAMETER_9 = "omettiEsenzioni non valido";
            public const string Norneza_INVALID_PARAMETER_10 = "dataNascita non valida";
            public const string Norneza_INVALID_PARAMETER_11 = "param non valido";
            public const string Norneza_INVALID_PARAMETER_12 = "profiloCittadino non valido";
            public const string Norneza_INVALID_PARAMETER_13 = "codiciEsenzioni non valido";
            public const string Norneza_INVALID_PARAMETER_14 = "idAssistito non valido";
            public const string Norneza_INVALID_PARAMETER_15 = "idLocalitaNascita non valida";
            public const string Norneza_INVALID_PARAMETER_16 = "codAslAssistenza non valido";
            public const string Norneza_INVALID_PARAMETER_17 = "criteriRicerca non valido";

        }
    }

        
}
