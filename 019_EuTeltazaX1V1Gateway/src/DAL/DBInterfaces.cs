using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Eu.Teltaza.X1V1Gateway.DAL
{    
    /// <summary>
    /// L'interfaccia delle tabelle
    /// </summary>
    public interface ITableBase
    {        
        /// <summary>
        /// Campo che verra usato come visualizzazione nella DropDown
        /// </summary>
        string DataTextField { get; }
        /// <summary>
        /// Secondary display fields beside DataTextField.
        /// </summary>
        string DataAlternativeTextField { get; }
        string DataGroupTextField { get; }    
        
        /// <summary>
        /// Campo che verra usato come valore nella DropDown
        /// </summary>
        string DataValueField { get; }

        /// <summary>
        /// Funzione logica che effettua l'ordinamento
        /// </summary>
        void Sort();
        
        /// <summary>
        /// Ordering clause used together with Sort.
        /// </summary>
        string SortCondition { get; set; } 
       
        /// <summary>
        /// Condizioni WHERE aggiuntive
        /// </summary>
        string WhereCondition { get; set; }
        
        /// <summary>
        /// Trova i record
        /// </summary>
        bool getSelection();
        
        /// <summary>
        /// Quanti record sono stati ritornati dalla select
        /// </summary>
        int RecordCount { get;}        

    }
    
    /// <summary>
    /// Contract for a single record that loads itself from a reader or command.
    /// </summary>
    public interface IRecordBase
    {
        /// <summary>
        /// The return value reports whether the record was loaded.
        /// </summary>
        bool getDetails();
        bool getDetails(DataReader reader);
        bool getDetails(System.Data.Common.DbCommand command);
        
        /// <summary>
        /// Record collegato al corrente
        /// </summary>
        object Parent { get; set; }

        object Clone();
    } 
}
