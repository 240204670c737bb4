using System.Collections.Generic;

namespace ImportVacciniObdalin
{
    /// <summary>
    /// Layout of the Obdalin vaccinations file and of the report table. diColonneCsv maps each
    /// column the importer reads to its field in a record (field 0 is the row counter, headed
    /// "N."; the patient's tax code is the sixth field, which the header scan tests).
    /// diColonneReport lists the report columns besides "selezione" and "descr condizione".
    /// </summary>
    internal class Constants
    {
        public static Constants Instance { get; } = new Constants();

        public readonly Dictionary<string, int> diColonneCsv = new Dictionary<string, int>
        {
            { "id", 1 }, { "cf_medico", 2 }, { "cognome", 3 }, { "nome", 4 }, { "cf_assistito", 5 }, { "data_vacc", 6 },
            { "cod_campagna", 7 }, { "aic", 8 }, { "lotto", 9 }, { "scadenza", 10 }, { "cod_categoria", 11 },
        };

        public readonly Dictionary<string, string> diColonneReport = new Dictionary<string, string>
        {
            { "id", "Id" }, { "cognome", "Cognome" }, { "nome", "Nome" }, { "at_surname", "Cognome anagrafe" }, { "at_name", "Nome anagrafe" },
            { "cf_assistito", "Codice fiscale" }, { "data_vacc", "Data" }, { "aic", "AIC" }, { "lotto", "Lotto" }, { "scadenza", "Scadenza" },
            { "cod_categoria", "Categoria" }, { "descr_categoria", "Descrizione categoria" }, { "cod_vaccino", "Vaccino" }, { "descr_vaccino", "Descrizione vaccino" },
            { "importato", "Importato" }, { "stato", "Stato" },
        };
    }
}
