/*
 * Holds the result of a patient search: it is itself the list of X1V1Patient items, and it also
 * carries the HL7 query outcome as an outcome string, a numeric code and a description, plus an
 * optional DataTable. The constructor gives each of these a starting value, so a list that no
 * query result has filled shows empty text, code -1 and no table. The three HL7 values are
 * internal, so only code in the same assembly can read or set them, while Table is public.
 */
using System;

using System.Data;  //Used for DataTable

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Adding, removing and indexing come from Collection&lt;T&gt;, which accepts null items and
    /// duplicates.
    /// </summary>
    public class X1V1PatientList : System.Collections.ObjectModel.Collection<X1V1Patient>
	{
        #region Constructors
        public X1V1PatientList()
        {
            //Tipo di risposta HL7
            Hl7QueryResultOutcome = string.Empty;

            // Starts at -1 rather than 0, so a list whose code was never assigned can be told
            // apart from one that received code 0.
            Hl7QueryResultCode = -1;
            Hl7QueryResultDescription = string.Empty;
            // Stays null until a caller assigns a table, so readers of Table must handle null.
            Table = null;   //DataTable
        }
        #endregion Constructors

        #region Fields
        private string _hl7QueryResultOutcome;
        private System.Int32 _hl7QueryResultCode;
        private string _hl7QueryResultDescription;
        private System.Data.DataTable _dataTable;

        #endregion Fields

        #region Properties

        internal string Hl7QueryResultOutcome
        {
            get
            {
                return _hl7QueryResultOutcome;
            }
            set
            {
                _hl7QueryResultOutcome = value;
            }
        }

        internal System.Int32 Hl7QueryResultCode
        {
            get
            {
                return _hl7QueryResultCode;
            }
            set
            {
                _hl7QueryResultCode = value;
            }
        }

        internal string Hl7QueryResultDescription
        {
            get
            {
                return _hl7QueryResultDescription;
            }
            set
            {
                _hl7QueryResultDescription = value;
            }
        }

        public System.Data.DataTable Table
        {
            get
            {
                return _dataTable;
            }
            set
            {
                _dataTable = value;
            }
        }
        #endregion Properties


    }
}
