/*
 * Implements the database manager for System.Data.OracleClient. It builds OracleParameter and
 * OracleCommand objects, maps DbType values to OracleType, and rewrites SQL Server-style command
 * text into Oracle syntax before execution. PrepareCommand is the center of this: Fill calls it
 * first, and it turns @ markers into colons, swaps ISNULL and GETDATE for NVL and SYSDATE, strips
 * brackets and dbo. prefixes, and normalises parameter names and null values. ExecuteInsert
 * appends a RETURNING clause with an output parameter to obtain the new key, and TopRowNumFilter
 * limits rows by wrapping a query in ROWNUM subqueries. OraDateFormatter, installed by the
 * constructor, writes dates as TO_DATE calls.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Data.Common;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Eu.Teltaza.X1V1Gateway.DAL
{
    /// <summary>
    /// Provider-specific subclass of DatabaseManager. Its overrides cast the inherited Connection,
    /// or the passed command, to the OracleClient types, so other connection or command types throw
    /// InvalidCastException.
    /// </summary>
    [Serializable]
    public class OraDatabaseManager : DatabaseManager
    {
        #region Constructor
        /// <summary>
        /// Costruttore default
        /// </summary>
        public OraDatabaseManager(DbConnection connection) : base(connection)
        {
            // Installs the TO_DATE formatter in the inherited field used whenever dates are
            // written into SQL text.
            _dateFormatter = new OraDateFormatter();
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
            // Int16, Int32, Int64 and Decimal all map to Oracle NUMBER with the given size, and
            // Boolean is also NUMBER, with size 1. A DbType not listed keeps the parameter's
            // default type and gets no size here.
            OracleParameter param = new OracleParameter();
            param.ParameterName = nomeParametro;
            switch (tipo)
            {
                case System.Data.DbType.Decimal:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    param.OracleType = OracleType.Number;
                    param.Size = size;
                    break;
                case System.Data.DbType.String:
                    // String maps to the non-Unicode VarChar here, while GetDbType maps String to
                    // NVarChar.
                    param.OracleType = OracleType.VarChar;
                    param.Size = size;
                    break;
                case System.Data.DbType.Boolean:
                    param.OracleType = OracleType.Number;
                    param.Size = 1;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                    param.OracleType = OracleType.DateTime;
                    param.Size = size;
                    break;
            }
            // The name is kept as given, prefix included; PrepareCommand later strips @ and : from
            // every parameter name on the command.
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
            // Same mapping with no value, for output parameters. ExecuteInsert calls it with
            // Decimal, size 20 and InputOutput, which gives a NUMBER parameter.
            OracleParameter param = new OracleParameter();
            param.ParameterName = nomeParametro;
            switch (tipo)
            {
                case System.Data.DbType.Decimal:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    param.OracleType = OracleType.Number;
                    param.Size = size;
                    break;
                case System.Data.DbType.String:
                    param.OracleType = OracleType.VarChar;
                    param.Size = size;
                    break;
                case System.Data.DbType.Boolean:
                    param.OracleType = OracleType.Number;
                    param.Size = 1;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                    param.OracleType = OracleType.DateTime;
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
            // Name and type only: size is set just for Boolean, so strings and numbers take their
            // size from the value at execution.
            OracleParameter param = new OracleParameter();
            param.ParameterName = nomeParametro;
            switch (tipo)
            {
                case System.Data.DbType.Decimal:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    param.OracleType = OracleType.Number;                   
                    break;
                case System.Data.DbType.String:
                    param.OracleType = OracleType.VarChar;
                    break;
                case System.Data.DbType.Boolean:
                    param.OracleType = OracleType.Number;
                    param.Size = 1;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                    param.OracleType = OracleType.DateTime;                    
                    break;
            }
            return param;
        }

        public override DbParameter GetParameter(PropertyInfo property)
        {
            // The name gets a colon prefix from GetParameterName, so property Code becomes
            // ":Code", which PrepareCommand later reduces to Code.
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
            OracleParameter param = null;            
            // Both prefixes are removed before the lookup because PrepareCommand stores names
            // bare, so "@Id", ":Id" and "Id" all find the parameter named Id. A null lookup result
            // gives null.
            nomeParametro = nomeParametro.Replace("@", "");
            nomeParametro = nomeParametro.Replace(":", "");
            param = (OracleParameter)command.Parameters[nomeParametro];
            if (param != null)
                return param.Value;
            else
                return null;
        }

        /// <summary>
        /// Restituisce il propery di un Command
        /// </summary>
        /// <param name="tipo">Dbtype</param>
        public override object GetDbType(System.Data.DbType tipo)
        {
            // The NVarChar default covers String and any DbType not listed, such as Guid or
            // Binary.
            OracleType oraTipo = OracleType.NVarChar;

            switch (tipo)
            {
                case System.Data.DbType.String:
                    oraTipo = OracleType.NVarChar;
                    break;
                // Byte, Boolean, Int16 and Int32 map to Int32, while Int64 and the fractional
                // types further down map to NUMBER.
                case System.Data.DbType.Byte:
                case System.Data.DbType.Boolean:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                    oraTipo = OracleType.Int32;
                    break;
                case System.Data.DbType.Int64:
                    oraTipo = OracleType.Number;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                // Time is treated as a date, so a time of day is carried in an Oracle DATE.
                case System.Data.DbType.Time:
                    oraTipo = OracleType.DateTime;
                    break;
                case System.Data.DbType.Decimal:
                case System.Data.DbType.Single:
                case System.Data.DbType.VarNumeric:
                case System.Data.DbType.Currency:
                    oraTipo = OracleType.Number;
                    break;
            }

            return oraTipo;
        }

        /// <summary>
        /// Esegue un comando SQL di tipo select e restituisce un DataTable
        /// </summary>
        /// <param name="selectCommand">Command SQL di tipo SqlCommand</param>
        /// <returns>ADO.NET DataTable</returns>
        public override DataTable Fill(DbCommand selectCommand)
        {
            // PrepareCommand runs first and rewrites the caller's command in place, text and
            // parameter names alike, before the adapter executes it. The rewrite stays on that
            // command object after the call.
            OracleDataAdapter dbda = new OracleDataAdapter();
            DataTable Result = new DataTable();
            PrepareCommand(selectCommand);
            dbda.SelectCommand = (OracleCommand)selectCommand;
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
            // The command is bound to the given connection and marked as plain text rather than a
            // stored procedure name.
            OracleCommand command = new OracleCommand(text, (OracleConnection)connection);
            command.CommandType = CommandType.Text;
            return command;
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        /// <param name="text">reference</param>
        public override DbCommand GetCommand(string text)
        {
            // Uses the inherited Connection that this manager was built with.
            return this.GetCommand(text, Connection);            
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        public override DbCommand CreateCommand()
        {
            // The connection creates the command with empty text, for the caller to fill in.
            return ((OracleConnection)Connection).CreateCommand();
        }

        /// <summary>
        /// Esegue un oggetto SqlCommand di tipo Insert e restituisce l'id
        /// </summary>
        /// <param name="insertCommand">Command SQL di tipo SqlCommand</param>
        /// <returns>l'id</returns>
        public override T ExecuteInsert<T>(DbCommand insertCommand)
        {
            // Assumes the table's key column is named Id. The clause is appended to the end of the
            // text, so "INSERT INTO T (A) VALUES (:A)" becomes "INSERT INTO T (A) VALUES (:A)
            // RETURNING Id INTO :myoutputidentity ", which requires the command to be a single
            // INSERT with nothing after it.
            string sIdName = "Id";
            insertCommand.CommandText += String.Format(" RETURNING {0} INTO :myoutputidentity ", sIdName);
            // The output parameter is Decimal, which maps to NUMBER, with InputOutput direction so
            // that Oracle writes the generated key back into it.
            DbParameter outputparamaiters = GetParameter(":myoutputidentity", DbType.Decimal, 20, ParameterDirection.InputOutput);
            insertCommand.Parameters.Add(outputparamaiters);

            ExecuteNonQuery(insertCommand);

            // The key is looked up without the colon, which is the form PrepareCommand leaves
            // parameter names in.
            object retId = insertCommand.Parameters["myoutputidentity"].Value;
            // DBNull means no key came back and yields default(T). Otherwise the value is
            // converted, so a numeric 42 becomes int 42 when T is int.
            if (retId != DBNull.Value)
                return (T)Convert.ChangeType(retId, typeof(T));
            else
                return default(T);
        }

        /// <summary>
        /// Prepara il Command definitivo pronto per essere eseguito
        /// </summary>
        /// <param name="command">DbCommand</param>
        public override void PrepareCommand(DbCommand command)
        {
            // The rewrites run in a fixed order over the whole text, string literals included.
            // NOLOCK hints are dropped first, then every @ becomes a colon, so "WHERE Id = @Id"
            // becomes "WHERE Id = :Id".
            command.CommandText = Regex.Replace(command.CommandText, "WITH \\(NOLOCK\\)", " ", RegexOptions.IgnoreCase);
            command.CommandText = command.CommandText.Replace("@", ":");
            // ISNULL becomes NVL regardless of case. In the next two patterns, \S? allows one
            // non-space character between the function name and its empty parentheses.
            command.CommandText = Regex.Replace(command.CommandText, "ISNULL", "NVL", RegexOptions.IgnoreCase);
            command.CommandText = Regex.Replace(command.CommandText, "SUSER_SNAME\\S?\\(\\)", "USER", RegexOptions.IgnoreCase);
            command.CommandText = Regex.Replace(command.CommandText, "GETDATE\\S?\\(\\)", "SYSDATE", RegexOptions.IgnoreCase);
            // These three use plain Replace, so they are case-sensitive and only upper-case forms
            // change: YEAR(d) becomes EXTRACT(YEAR FROM d), and the original closing parenthesis
            // closes the EXTRACT.
            command.CommandText = command.CommandText.Replace("YEAR(", "EXTRACT(YEAR FROM ");
            command.CommandText = command.CommandText.Replace("MONTH(", "EXTRACT(MONTH FROM ");
            command.CommandText = command.CommandText.Replace("DAY(", "EXTRACT(DAY FROM ");
            // Only the literal "dbo." schema prefix is replaced by a space.
            command.CommandText = Regex.Replace(command.CommandText, "dbo\\.", " ", RegexOptions.IgnoreCase);
            // Square-bracket quoting is removed, so [Name] becomes Name.
            command.CommandText = command.CommandText.Replace("[", "");
            command.CommandText = command.CommandText.Replace("]", "");

            // Oracle requires a FROM clause, so a SELECT with no FROM gets the dual table: "SELECT
            // GETDATE()" has already become "SELECT SYSDATE" and ends as "SELECT SYSDATE FROM
            // dual". The \b word boundaries keep names such as SELECTED or FROMDATE from matching.
            if (Regex.IsMatch(command.CommandText, "\\bSELECT\\b", RegexOptions.IgnoreCase)
                && !Regex.IsMatch(command.CommandText, "\\bFROM\\b", RegexOptions.IgnoreCase))
                command.CommandText += " FROM dual";

            // Parameter names lose their @ and : markers, so "@Id" and ":Id" both become "Id".
            foreach (DbParameter par in command.Parameters)
            {
                par.ParameterName = par.ParameterName.Replace("@", "");
                par.ParameterName = par.ParameterName.Replace(":", "");
            }

            // This second pass over the same parameters fixes values, and its cast requires every
            // parameter to be an OracleParameter.
            foreach (OracleParameter par in command.Parameters)
            {
                if (par.OracleType == OracleType.DateTime)
                {
                    try
                    {
                        // null, DBNull and DateTime.MinValue are all sent as a null
                        // OracleDateTime. A value that is not a DateTime (an OracleDateTime, a
                        // date as text) is sent as it is.
                        if (par.Value == null || par.Value == DBNull.Value || DateTime.MinValue.Equals(par.Value))
                        {
                            par.Value = new OracleDateTime();
                        }
                    }
                    catch
                    {
                        par.Value = new OracleDateTime();
                    }
                }

                // An empty string in a nullable VarChar parameter becomes DBNull, while a
                // non-nullable one keeps the empty string.
                if (par.OracleType == OracleType.VarChar && par.Value != null && par.Value != DBNull.Value && par.Value.ToString() == "" && par.IsNullable)
                {
                    par.Value = System.DBNull.Value;                    
                }

                // Any Value still null, of any type, becomes DBNull, so a parameter that was never
                // given a value is sent as a database null.
                if (par.Value == null)
                    par.Value = System.DBNull.Value;
            }
        }

        /// <summary>
        /// Restituisce la notazione specifica del database del parametro
        /// usata all'interno della stringa di testo del comando
        /// </summary>
        /// <param name="nomeParametro">il nome del parametro</param>
        public override string GetParameterName(string nomeParametro)
        {
            // Prefixes a colon, so Id becomes ":Id".
            return ":" + nomeParametro;
        }

        /// <summary>
        /// Abilita/Disabilita l'utilizzo del Trigger per l'inserimento su log
        /// </summary>
        /// <param name="tableName">nome della tabella</param>
        /// <param name="triggerName">nome del trigger</param>
        /// <param name="enabled">abilita/disabilita</param>
        public override bool EnableTrigger(string tableName, string triggerName, bool enabled)
        {
            return false;
        }

        /// <summary>
        /// Restituisce un oggetto DataAdapter specifico  dalla connessione corrente
        /// </summary>
        public override DbDataAdapter CreateDataAdapter()
        {
            // This adapter has no command yet, so one must be assigned before use.
            return new OracleDataAdapter();
        }

        /// <summary>
        /// Restituisce un oggetto DataAdapter specifico  dalla connessione corrente
        /// </summary>
        public override DbDataAdapter CreateDataAdapter(string SqlCommand)
        {
            // The adapter built from text is bound to the manager's Connection, cast to
            // OracleConnection.
            return new OracleDataAdapter(SqlCommand, (OracleConnection)Connection);
        }

        /// <summary>
        /// Restituisce il DateFormatter 
        /// </summary>
        public override DbDateFormatter GetDateFormatter()
        {
            return new OraDateFormatter();
        }

        public override string PreSelectFilter(int Quanti)
        {
            // Oracle has no TOP keyword, so nothing is placed before the select list; row limits
            // are built by TopRowNumFilter.
            return "";
        }

        public override string PostSelectFilter(int Quanti, string Command)
        {
            // The command comes back unchanged.
            return Command;
        }

        /// <summary>
        /// Restituisce la stringa di select 
        /// </summary>
        public override string TopRowNumFilter(int TopCount, string TopField, bool Desc, string Command)
        {
            // The ORDER BY sits inside the inner subquery and ROWNUM is tested in the outer query,
            // so rows are numbered after sorting. For example, TopCount 5, TopField "Id", Desc
            // true and Command "SELECT * FROM T" give "SELECT * FROM  (SELECT * FROM  ( SELECT *
            // FROM T ) toprownumfilterTb  ORDER BY Id DESC ) WHERE ROWNUM <= 5 ". With no
            // TopField, the first rows in whatever order Oracle returns are kept.
            string sORDER = string.Empty;
            if (!string.IsNullOrEmpty(TopField))
                sORDER = " ORDER BY " + TopField + (Desc ? " DESC " : " ASC ");

            return string.Format("SELECT * FROM  (SELECT * FROM  ( {0} ) toprownumfilterTb {1}) WHERE ROWNUM <= {2} ", Command, sORDER, TopCount);
        }

        /// <summary>
        /// Ritorna il tipo di Connessione del dal Manager
        /// </summary>
        public override Type TypeOfConnection
        {
            // Reports OracleConnection as the connection class this manager expects.
            get { return typeof(OracleConnection); }
        }

        /// <summary>
        /// Return the connection class for oracle
        /// </summary>
        new public static DbConnection GetConnection(string connectionString)
        {
            // Hides the base static GetConnection with new and returns an OracleConnection that is
            // not yet open.
            return new OracleConnection(connectionString);
        }
    }

    /// <summary>
    /// Writes DateTime values as Oracle TO_DATE calls whose format mask matches the .NET pattern
    /// piece by piece, each padded with spaces.
    /// </summary>
    public class OraDateFormatter : DbDateFormatter
    {
        public override string FormatDateTimeAsString(DateTime tm)
        {
            // .NET HH is 24-hour time and pairs with HH24 in the mask, and MI is Oracle's code for
            // minutes. Fractional seconds are dropped.
            return String.Format(" TO_DATE('{0:yyyy-MM-dd} {0:HH}:{0:mm}:{0:ss}','YYYY-MM-DD HH24:MI:SS') ", tm);
        }

        public override string FormatDateAsString(DateTime tm)
        {
            // Date only: the time of tm is not written.
            return String.Format(" TO_DATE('{0:yyyy-MM-dd}','YYYY-MM-DD') ", tm);
        }

        public override string FormatTimeAsString(DateTime tm)
        {
            // Only the time of tm is written; its date part is dropped.
            return String.Format(" TO_DATE('{0:HH}:{0:mm}:{0:ss}','HH24:MI:SS') ", tm);
        }

        public override string FormatNowAsString()
        {
            // Both now and today give sysdate, which includes the current time, so today is not
            // truncated to midnight here.
            return " sysdate ";
        }

        public override string FormatToDayAsString()
        {
            return " sysdate ";
        }
    }
}
