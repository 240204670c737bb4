using System;
using System.Collections.ObjectModel;
using System.Data;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Classe contenitore di X1V1Patient
    /// </summary>
    public class X1V1PatientList : Collection<X1V1Patient>
    {
        /// <summary>
        /// Valore di risultato
        /// </summary>
        internal string Hl7QueryResultOutcome { get; set; }
        /// <summary>
        /// Codice di risultato
        /// </summary>
        internal int Hl7QueryResultCode { get; set; }
        /// <summary>
        /// Descrizione del valore di risultato
        /// </summary>
        internal string Hl7QueryResultDescription { get; set; }

        /// <summary>
        /// Tabella contenente alcune informazioni aggiuntive senza oggetto corrispondente
        /// </summary>
        public DataTable Table { get; set; }

        /// <summary>
        /// Costruttore di classe
        /// </summary>
        public X1V1PatientList()
        {
            // -1 marks that no query result code has been stored yet.
            Hl7QueryResultOutcome = String.Empty;
            Hl7QueryResultCode = -1;
            Hl7QueryResultDescription = string.Empty;

            // Remains null until something assigns a table, so readers must check it.
            Table = null;
        }
    }
}
