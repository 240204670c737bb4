using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Reflection;

namespace Eu.Teltaza.X1V1Gateway.DAL
{
    /// <summary>
    /// Data access manager for SqlClient; commands it creates get a 120-second timeout, and ids of
    /// inserted rows come from IDENT_CURRENT.
    /// </summary>
    [Serializable]
    public class SqlDatabaseManager : DatabaseManager
    {
        #region Constructor
        /// <summary>
        /// Costruttore default
        /// </summary>
        public SqlDatabaseManager(DbConnection connection)
            : base(connection)
        {
            _dateFormatter = new SqlDateFormatter();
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
            // The overloads chain together: the type comes from the two-argument overload, then
            // direction, size and value are layered on top.
            SqlParameter param = (SqlParameter)GetParameter(nomeParametro, tipo, size, direction);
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
            SqlParameter param = (SqlParameter)GetParameter(nomeParametro, tipo);
            param.Direction = direction;
            param.Size = size;
            return param;
        }

        /// <summary>
        /// Restituisce un parametro
        /// </summary>
        /// <param name="nomeParametro">Nome del parametro</param>
        /// <param name="tipo">Tipo</param>
        public override DbParameter GetParameter(String nomeParametro, System.Data.DbType tipo)
        {
            // DbType is set directly, so SqlClient chooses the SqlDbType; the GetDbType mapping is
            // not used here.
            SqlParameter param = new SqlParameter(nomeParametro, null);
            param.DbType = tipo;
            return param;
        }

        public override DbParameter GetParameter(PropertyInfo property)
        {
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
            SqlParameter param = null;
            param = (SqlParameter)command.Parameters[nomeParametro];
            // The lookup throws if the name is missing; the name must include the "@" used when
            // the parameter was added.
            return param.Value;
        }

        /// <summary>
        /// Restituisce il propery di un Command
        /// </summary>
        /// <param name="tipo">Dbtype</param>
        public override object GetDbType(System.Data.DbType tipo)
        {
            // Default for every type not listed below, such as Guid and Double.
            SqlDbType sqltipo = SqlDbType.NVarChar;

            switch (tipo)
            {
                case System.Data.DbType.String:
                    sqltipo = SqlDbType.NVarChar;
                    break;
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                // Byte, Int16 and Int32 all map to the 32-bit Int; Int64 gets BigInt.
                case System.Data.DbType.Int32:
                    sqltipo = SqlDbType.Int;
                    break;
                case System.Data.DbType.Int64:
                    sqltipo = SqlDbType.BigInt;
                    break;
                case System.Data.DbType.Boolean:
                    sqltipo = SqlDbType.Bit;
                    break;
                case System.Data.DbType.Date:
                case System.Data.DbType.DateTime:
                case System.Data.DbType.Time:
                    // Date and Time also map to DateTime, so a time-only value carries a date
                    // part.
                    sqltipo = SqlDbType.DateTime;
                    break;
                case System.Data.DbType.Currency:
                    sqltipo = SqlDbType.Money;
                    break;
                case System.Data.DbType.Decimal:    
                // Single is mapped as Decimal.
                case System.Data.DbType.Single:
                case System.Data.DbType.VarNumeric:
                    sqltipo = SqlDbType.Decimal;
                    break;
                case System.Data.DbType.Binary:
                    sqltipo = SqlDbType.VarBinary;
                    break;
            }
            return sqltipo;
        }

        /// <summary>
        /// Esegue un comando SQL di tipo select e restituisce un DataTable
        /// </summary>
        /// <param name="selectCommand">Command SQL di tipo SqlCommand</param>
        /// <returns>ADO.NET DataTable</returns>
        public override DataTable Fill(DbCommand selectCommand)
        {
            SqlDataAdapter dbda = new SqlDataAdapter();
            DataTable Result = new DataTable();
            dbda.SelectCommand = (SqlCommand)selectCommand;

            bool opened = false;
            // The command's own connection is opened, which may differ from the manager's
            // Connection.
            DbConnection conn = selectCommand.Connection;
            try
            {
                // The opened flag records whether this call opened the connection, so only a
                // connection opened here is closed again and a caller's open connection stays
                // open.
                opened = OpenThisConnection(conn);                
                dbda.Fill(Result);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                 if (opened) CloseThisConnection(conn);
            }
            
            return Result;
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        /// <param name="text">reference</param>
        /// <param name="connection">reference</param>
        public override DbCommand GetCommand(string text, DbConnection connection)
        {
            SqlCommand command = new SqlCommand(text, (SqlConnection)connection);
            // 120 seconds replaces the SqlClient default timeout for every command built here.
            command.CommandTimeout = 120;
            return command;
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        /// <param name="text">reference</param>
        public override DbCommand GetCommand(string text)
        {
            return this.GetCommand(text, Connection);
        }

        /// <summary>
        /// Restituisce il Command specifico del database corrente
        /// </summary>
        public override DbCommand CreateCommand()
        {
            DbCommand cmd = ((SqlConnection)Connection).CreateCommand();
            cmd.CommandTimeout = 120;
            return cmd;
        }

        /// <summary>
        /// Restituisce un comando per richiedere l'ultimo id inserito di una determinata tabella
        /// </summary>
        /// <param name="Tablename">Nome completo della tabella:  {Owner}.{NomeTabella}</param>
        /// <returns>il comando</returns>
        public DbCommand GetIndentityCommand(string Tablename)
        {
            // IDENT_CURRENT returns the last identity for the table from any session or scope, so
            // a concurrent insert into the same table can return another row's id.
            DbCommand command = this.GetCommand("SELECT IDENT_CURRENT(@Tablename)");
            // Size 0 lets SqlClient infer the length from the value; a null name is sent as
            // DBNull.
            command.Parameters.Add(this.GetParameter("@Tablename", DbType.String, 0, ParameterDirection.Input, (object)Tablename ?? DBNull.Value));
            return command;
        }

        /// <summary>
        /// Esegue un oggetto SqlCommand di tipo Insert e restituisce l'id
        /// </summary>
        /// <param name="insertCommand">Command SQL di tipo SqlCommand</param>
        /// <returns>l'id</returns>
        public override T ExecuteInsert<T>(DbCommand insertCommand)
        {
            ExecuteNonQuery(insertCommand);

            // The table name is taken from the upper-cased text after the first "INTO". If "INTO"
            // is missing, IndexOf returns -1 and parsing starts at position 3.
            string commandtext = insertCommand.CommandText.ToUpper();
            int idx = commandtext.IndexOf("INTO") + 4;
            commandtext = commandtext.Substring(idx).TrimStart(' ', '\t', '\r', '\n');

            // The name ends at the first space, "(", CR or tab; with none of these, idx is -1 and
            // Substring throws.
            idx = commandtext.IndexOfAny(new char[] { ' ', '(', '\r', '\t' });
            commandtext = commandtext.Substring(0, idx);

            object retId = this.ExecuteScalar(this.GetIndentityCommand(commandtext));

            // IDENT_CURRENT gives a numeric value, or NULL for an unknown table; NULL yields
            // default(T).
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
            foreach (SqlParameter par in command.Parameters)
            {
                // DBNull or DateTime.MinValue becomes a null SqlDateTime, since MinValue lies
                // below the range SQL Server's datetime accepts; any other value is sent as it is.
                if (par.SqlDbType == SqlDbType.DateTime)
                    if (par.Value == DBNull.Value || DateTime.MinValue.Equals(par.Value))
                    {
                        par.Value = new SqlDateTime();      //assegno una value null
                    }
                // Unlike the Oracle version, a null Value is checked only here and not before
                // the MinValue test.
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
            // Placeholders use SQL Server's "@name" form.
            return "@" + nomeParametro;
        }

        /// <summary>
        /// Restituisce un oggetto DataAdapter specifico  dalla connessione corrente
        /// </summary>
        public override DbDataAdapter CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }

        /// <summary>
        /// Restituisce un oggetto DataAdapter specifico  dalla connessione corrente
        /// </summary>
        public override DbDataAdapter CreateDataAdapter(string SqlCommand)
        {
            return new SqlDataAdapter(SqlCommand, (SqlConnection)Connection);
        }

        /// <summary>
        /// Abilita o disabilita il trigger di inserimento su log
        /// </summary>
        public override bool EnableTrigger(string tableName, string triggerName, bool enabled)
        {
            string commandText = null;

            // tableName and triggerName are placed into the SQL text as is; the trigger name is
            // wrapped in brackets but the table name is not.
            if (enabled)
                commandText = string.Format("ALTER TABLE {0} ENABLE TRIGGER [{1}]", tableName, triggerName);
            else
                commandText = string.Format("ALTER TABLE {0} DISABLE TRIGGER [{1}]", tableName, triggerName);

            int count = this.ExecuteNonQuery(commandText);

            // ALTER TABLE reports no rows affected, so a count of -1 or 0 is read as success.
            return count == -1 || count == 0;
        }        

        public override DbDateFormatter GetDateFormatter()
        {
            return new SqlDateFormatter();
        }

        public override string PreSelectFilter(int Quanti)
        {
            // Example: Quanti 5 gives " TOP 5 ", meant to follow SELECT in the caller's query.
            return " TOP " + Quanti.ToString() + " ";
        }

        public override string PostSelectFilter(int Quanti, string Command)
        {
            return Command;
        }

        public override string TopRowNumFilter(int TopCount, string TopField, bool Desc, string Command)
        {
            // The ORDER BY is added after TOP on the outer query, so SQL Server applies it when
            // choosing which rows TOP keeps.
            string strTop = string.Format("SELECT TOP({0}) * FROM (  {1}  ) AS toprownumfilterTb ", TopCount,Command);
            if (!string.IsNullOrEmpty(TopField))
                strTop += " ORDER BY " + TopField + (Desc ? " DESC " : " ASC ");

            return strTop;
        }

        /// <summary>
        /// Ritorna il tipo di Connessione del dal Manager
        /// </summary>
        public override Type TypeOfConnection
        {
            get { return typeof(SqlConnection); }
        }

        /// <summary>
        /// Return the connection class for sql server
        /// </summary>
        new public static DbConnection GetConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }
    }
}
