/*
 * Implements the database manager for OLE DB connections. It builds OleDbParameter and
 * OleDbCommand objects and maps DbType values to OleDbType. It fills DataTables through an
 * OleDbDataAdapter and writes dates into SQL text as ODBC escape literals through
 * OleDBDateFormatter. The constructor installs that formatter in the inherited _dateFormatter
 * field, and GetDateFormatter hands out a fresh instance of the same class. Command text and
 * parameter names reach the provider as the caller wrote them, because nothing here rewrites them
 * before Fill.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Reflection;

namespace Eu.Teltaza.X1V1Gateway.DAL
{
    /// <summary>
    /// Provider-specific subclass of DatabaseManager. Its overrides cast the inherited Connection,
    /// or the passed command, to the OLE DB types, so an OleDbConnection and OleDbCommand are
    /// required and any other type throws InvalidCastException.
    /// </summary>
    [Serializable]
    public class OleDBDatabaseManager : DatabaseManager
    {
        #region Constructor
        /// <summary>
        /// Costruttore default
        /// </summary>
        public OleDBDatabaseManager(DbConnection connection) : base(connection)
        {
            // Each instance starts with its own OleDBDateFormatter, so dates formatted through
            // this manager come out as ODBC escape sequences.
            _dateFormatter = new OleDBDateFormatter();
        }
        #endregion

        #region GetParameter  

        /// <summary>
        /// Restituisce un parametro
        /// </summary>
        /// <param name="nomeParametro">Nome del parametro</param>
        /// <param name="tipo">Tipo</param>
        /// <param name="size">Dimensione in caso di stringa</param>
        /// <param name="direction">Direzione</param>
        /// <param name="value">Valore</param>
        public override DbParameter GetParameter(String nomeParametro, System.Data.DbType tipo, int size, System.Data.ParameterDirection direction, object value)
        {
            // Builds a fully specified parameter: the DbType picks the OleDbType, the given size
            // is applied to every mapped type except Boolean, and direction and value are set
            // last. A DbType absent from the switch, such as Decimal or Guid, gets neither type
            // nor size here, so the parameter keeps its default type.
            OleDbParameter param = new OleDbParameter();
            param.ParameterName = nomeParametro;

            switch (tipo)
            {
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                    // Int16 and Int32 both map to the 32-bit Integer type, so a short is widened.
                    param.OleDbType = OleDbType.Integer;
                    param.Size = size;
                    break;
                case System.Data.DbType.Int64:
                    // Int64 maps to OleDbType.BigInt, a 64-bit type, so the full Int64 range is
                    // carried by this parameter.
                    param.OleDbType = OleDbType.BigInt;
                    param.Size = size;
                    break;
                case System.Data.DbType.String:
                    // String maps to the non-Unicode VarChar here, while GetDbType maps String to
                    // VarWChar. The size is the maximum length, for example 50 for a 50-character
                    // column.
                    param.OleDbType = OleDbType.VarChar;
                    param.Size = size;
                    break;
                case System.Data.DbType.Boolean:
                    param.OleDbType = OleDbType.Boolean;
                    // Boolean is fixed at size 1 whatever size the caller passes.
                    param.Size = 1;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                    // Date and DateTime both use DBTimeStamp, so a date-only value travels with a
                    // midnight time part.
                    param.OleDbType = OleDbType.DBTimeStamp;
                    param.Size = size;
                    break;
            }
            // Direction is applied whatever the type, so an output parameter of an unmapped DbType
            // still gets its direction.
            param.Direction = direction;
            param.Value = value;
            return param;
        }

        /// <summary>
        /// Restituisce un parametro
        /// </summary>
        /// <param name="nomeParametro">Nome del parametro</param>
        /// <param name="tipo">Tipo</param>
        /// <param name="size">Dimensione in caso di stringa</param>
        /// <param name="direction">Direzione</param>
        public override DbParameter GetParameter(String nomeParametro, System.Data.DbType tipo, int size, System.Data.ParameterDirection direction)
        {
            // Same mapping as the overload with a value, but Value is left unset. This suits
            // output parameters, whose value the provider fills after execution.
            OleDbParameter param = new OleDbParameter();
            param.ParameterName = nomeParametro;

            switch (tipo)
            {
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                    param.OleDbType = OleDbType.Integer;
                    param.Size = size;
                    break;
                case System.Data.DbType.Int64:
                    param.OleDbType = OleDbType.BigInt;
                    param.Size = size;
                    break;
                case System.Data.DbType.String:
                    param.OleDbType = OleDbType.VarChar;
                    param.Size = size;
                    break;
                case System.Data.DbType.Boolean:
                    param.OleDbType = OleDbType.Boolean;
                    param.Size = 1;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                    param.OleDbType = OleDbType.DBTimeStamp;
                    param.Size = size;
                    break;
            }
            param.Direction = direction;
            return param;
        }

        /// <summary>
        /// Restituisce un parametro
        /// </summary>
        /// <param name="nomeParametro">Nome del parametro</param>
        /// <param name="tipo">Tipo</param>
        public override DbParameter GetParameter(String nomeParametro, System.Data.DbType tipo)
        {
            // Lightest overload: only name and type are set, and size is left to the provider
            // except for Boolean.
            OleDbParameter param = new OleDbParameter();
            param.ParameterName = nomeParametro;

            switch (tipo)
            {
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                    param.OleDbType = OleDbType.Integer;
                    break;
                case System.Data.DbType.Int64:
                    param.OleDbType = OleDbType.BigInt;
                    break;
                case System.Data.DbType.String:
                    param.OleDbType = OleDbType.VarChar;
                    break;
                case System.Data.DbType.Boolean:
                    param.OleDbType = OleDbType.Boolean;
                    param.Size = 1;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                    param.OleDbType = OleDbType.DBTimeStamp;
                    break;
                // Currency, Decimal, Double and Guid have empty cases, so, like any type not
                // listed, they keep the parameter's default OleDbType.
                case System.Data.DbType.Currency:
                    break;
                case System.Data.DbType.Decimal:
                    break;
                case System.Data.DbType.Double:
                    break;
                case System.Data.DbType.Guid:
                    break;
            }

            return param;
        }

        public override DbParameter GetParameter(PropertyInfo property)
        {
            // Derives the parameter from a reflected property. The name gets the prefix from
            // GetParameterName, so property Code becomes ":Code", and the type comes from the base
            // class overload of GetDbType for properties.
            DbParameter param = (DbParameter)GetParameter(this.GetParameterName(property.Name), (System.Data.DbType)GetDbType(property));

            return param;
        }
        #endregion

        /// <summary>
        /// Restituisce il valore di un parametro
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="nomeParametro">Nome del parametro</param>
        public override object ParameterOutputValue(DbCommand command, string nomeParametro)
        {
            // Looks the parameter up by the name exactly as given, with no prefix stripped, so the
            // caller must use the same name that was used when the parameter was added.
            OleDbParameter param = null;
            param = (OleDbParameter)command.Parameters[nomeParametro];
            return param.Value;
        }

        /// <summary>
        /// Restituisce il propery di un Command
        /// </summary>
        /// <param name="tipo">Dbtype</param>
        public override object GetDbType(System.Data.DbType tipo)
        {
            // Maps a DbType to the OleDbType used to describe a column. Any DbType not listed, for
            // example Guid or Binary, falls back to VarWChar, the same as String.
            OleDbType oletipo = OleDbType.VarWChar;

            switch (tipo)
            {
                case System.Data.DbType.String: //per evitare problemi di casting su stringhe di lunghezza 0 (svuotate)
                    oletipo = OleDbType.VarWChar;
                    break;
                case System.Data.DbType.Byte:
                // Byte and Boolean are widened to Integer as well, so a boolean is described as a
                // 32-bit number here, unlike GetParameter, which uses OleDbType.Boolean.
                case System.Data.DbType.Boolean:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                    oletipo = OleDbType.Integer;
                    break;
                case System.Data.DbType.Int64:
                    oletipo = OleDbType.BigInt;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                // Time joins the date types under DBTimeStamp, so a time of day is carried with a
                // date part.
                case System.Data.DbType.Time:
                    oletipo = OleDbType.DBTimeStamp;
                    break;
                case System.Data.DbType.Decimal:
                    oletipo = OleDbType.Decimal;
                    break;
                case System.Data.DbType.Single:
                    oletipo = OleDbType.Single;
                    break;
                case System.Data.DbType.VarNumeric:
                    oletipo = OleDbType.VarNumeric;
                    break;
                case System.Data.DbType.Currency:
                    oletipo = OleDbType.Currency;
                    break;
            }

            return oletipo;
        }

        /// <summary>
        /// Esegue un comando SQL di tipo select e restituisce un DataTable
        /// </summary>
        /// <param name="selectCommand">Command SQL di tipo SqlCommand</param>
        /// <returns>ADO.NET DataTable</returns>
        public override DataTable Fill(DbCommand selectCommand)
        {
            // The adapter uses the caller's command as its select command. DbDataAdapter.Fill
            // opens a closed connection for the call and closes it again, and leaves an already
            // open one open. No PrepareCommand step runs, so the text is executed as written.
            OleDbDataAdapter dbda = new OleDbDataAdapter();
            DataTable Result = new DataTable();
            // The cast throws InvalidCastException if the command is not an OleDbCommand.
            OleDbCommand oselectCommand = (OleDbCommand)selectCommand;
            dbda.SelectCommand = oselectCommand;
            
            dbda.Fill(Result);
            return Result;
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        /// <param name="text">reference</param>
        /// <param name="connection">reference</param>
        public override DbCommand GetCommand(string text, DbConnection connection)
        {
            // The command is bound to the given connection and marked as plain text, so the text
            // runs as a statement and not as a stored procedure name.
            OleDbCommand command = new OleDbCommand(text, (OleDbConnection)connection);
            command.CommandType = CommandType.Text;
            return command;
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        /// <param name="text">reference</param>
        public override DbCommand GetCommand(string text)
        {
            // Uses the inherited Connection, so the command runs on the connection this manager
            // was built with.
            return this.GetCommand(text, Connection);
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        public override DbCommand CreateCommand()
        {
            // The connection creates the command with empty text and the default Text command
            // type, for the caller to fill in.
            return ((OleDbConnection)Connection).CreateCommand();
        }

        /// <summary>
        /// Esegue un oggetto SqlCommand di tipo Insert e restituisce l'id
        /// </summary>
        /// <param name="insertCommand">Command SQL di tipo SqlCommand</param>
        /// <returns>l'id</returns>
        public override T ExecuteInsert<T>(DbCommand insertCommand)
        {
           return default(T);
        }

        /// <summary>
        /// Prepara il Command definitivo pronto per essere eseguito
        /// </summary>
        /// <param name="command">DbCommand</param>
        public override void PrepareCommand(DbCommand command)
        {
            throw new Exception("Parametri non supportati");
        }

        /// <summary>
        /// Restituisce la notazione specifica del database del parametro
        /// usata all'interno della stringa di testo del comando
        /// </summary>
        /// <param name="nomeParametro">il nome del parametro</param>
        public override string GetParameterName(string nomeParametro)
        {
            // Prefixes a colon, so Id becomes ":Id". GetParameter(PropertyInfo) relies on this to
            // name its parameters.
            return ":" + nomeParametro;            
        }
       
        public override DbDataAdapter CreateDataAdapter()
        {
            // This adapter has no command yet, so one must be assigned before Fill or Update.
            return new OleDbDataAdapter();
        }
       
        public override DbDataAdapter CreateDataAdapter(string SqlCommand)
        {
            // The adapter built from text is bound to the manager's Connection, cast to
            // OleDbConnection.
            return new OleDbDataAdapter(SqlCommand, (OleDbConnection)Connection);

        }

        public override bool EnableTrigger(string tableName, string triggerName, bool enabled)
        {
            return false;
        }

        public override DbDateFormatter GetDateFormatter()
        {
            return new OleDBDateFormatter();
        }

        public override string PreSelectFilter(int Quanti)
        {
            return "";
        }
        
        public override string PostSelectFilter(int Quanti, string Command)
        {
            return "";
        }
 
        public override string TopRowNumFilter(int TopCount, string TopField, bool Desc, string Command)
        {
            // The command comes back unchanged: TopCount, TopField and Desc are not applied.
            return Command;
        }

        /// <summary>
        /// Return the connection class for oleDB
        /// </summary>
        new public static DbConnection GetConnection(string connectionString)
        {
            // Hides the base static GetConnection with new, so the concrete connection type
            // depends on the class named in the call. This one returns an OleDbConnection that is
            // not yet open.
            return new OleDbConnection(connectionString);
        }
    }

    /// <summary>
    /// Formats DateTime values as ODBC escape literals inside SQL text. Each literal is padded with
    /// a space on both sides so it can be concatenated between other tokens.
    /// </summary>
    public class OleDBDateFormatter : DbDateFormatter
    {
        public override string FormatDateTimeAsString(DateTime tm)
        {
            // Doubled braces are literal braces in String.Format, so the result has the form " {ts
            // 'yyyy-MM-dd HH:mm:ss'} ". HH gives 24-hour time, and no fractional seconds are
            // written.
            return String.Format(" {{ts '{0:yyyy-MM-dd} {0:HH}:{0:mm}:{0:ss}'}} ", tm);
        }

        public override string FormatDateAsString(DateTime tm)
        {
            // Date escape with no time part, in the form " {d 'yyyy-MM-dd'} ".
            return String.Format(" {{d '{0:yyyy-MM-dd}'}} ", tm);
        }

        public override string FormatTimeAsString(DateTime tm)
        {
            // Time escape in the form " {t 'HH:mm:ss'} "; the date part of tm is dropped.
            return String.Format(" {{t '{0:HH}:{0:mm}:{0:ss}'}} ", tm);
        }

        public override string FormatNowAsString()
        {
            // Now and today both give the SYSDATE keyword for the database to evaluate, so today
            // is not truncated to midnight here.
            return " SYSDATE ";
        }

        public override string FormatToDayAsString()
        {
            return " SYSDATE ";
        }
    }
}
