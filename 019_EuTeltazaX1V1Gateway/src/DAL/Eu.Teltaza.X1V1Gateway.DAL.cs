/*
 * Provides a provider-neutral data layer over ADO.NET. A ConnectionFactory turns a connection
 * string and provider name into a connection, and DatabaseFactory wraps that connection in the
 * matching DatabaseManager subclass. DatabaseManager opens a connection only when it finds it
 * closed and closes only connections it opened itself. Just after opening it can activate a SQL
 * Server application role, and in SetUnset mode it reverts the role before closing; the role
 * settings are read from appSettings whenever the manager obtains a connection. Nested
 * BeginTransaction/CommitTransaction pairs share one counted DbTransaction, which the execute
 * methods attach to their commands. Results come back through DataReader, which maps database
 * nulls to defaults and converts values by parsing their text.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Configuration;
using System.Threading;
using System.Data.Common;
using System.Data.OracleClient;

/// <summary>
/// Compile-time constants: as const fields their values are copied into each assembly that reads
/// them, so a change here reaches those callers only when they are rebuilt.
/// </summary>
internal class GwAssemblyVersion{
    public const String Number="4.4.24.00";
    public const String Signed="Versione non firmata";
}
namespace Eu.Teltaza.X1V1Gateway.DAL
{
    /// <summary>
    /// Carries the SQL text handed to OnSqlExecute handlers; SqlExecute builds it from a command's
    /// CommandText or from a raw message.
    /// </summary>
    public class SqlExecuteEventArgs : EventArgs
    {
        string commandText;

        public string CommandText { get { return commandText; } }

        public SqlExecuteEventArgs(string commandText)
        {
            this.commandText = commandText;
        }

    }

    /// <summary>
    /// Abstract base that owns the connection lifecycle, application-role handling, counted
    /// transactions and an error log, and leaves command, parameter and adapter creation to
    /// subclasses. Serializable lets Clone copy it; fields marked NonSerialized come back at their
    /// default values in the copy.
    /// </summary>
    [Serializable]
    public abstract class DatabaseManager : IDisposable
	{
        #region Fields
        protected DbDateFormatter _dateFormatter;

		/// <summary>
		/// Nesting depth of BeginTransaction calls; CommitTransaction and RollbackTransaction
		/// decrement it and reset it to 0 when they end the transaction.
		/// </summary>
		[NonSerialized] private int trancount = 0;
		[NonSerialized] private DbTransaction _transaction;
		/// <summary>
		/// When true, Connection builds a new connection on every read and never caches it, and
		/// ExecuteReader lets a reader close a connection that the same call opened.
		/// </summary>
		private bool _alwaysCreateNewConnection = false;
		private string _providerName;
		/// <summary>
		/// Filled from the connection the first time Connection creates and caches one, unless a
		/// value was assigned before that.
		/// </summary>
		[NonSerialized] private string _connectionString;
		[NonSerialized] private DbConnection _connection;

        /// <summary>
        /// The three role fields are overwritten by ReadARSettings each time a connection is
        /// created, so values assigned earlier through the properties do not survive that point.
        /// </summary>
        private ApplicationRoleTypes _applicationRole = ApplicationRoleTypes.None;
        private string _applicationRoleName = "";
        private string _applicationRolePassword = "";

        /// <summary>
        /// Maps a connection's GetHashCode value to the cookie returned by sp_setapprole in
        /// SetUnset mode, or to null in Set mode; UnSetApplicationRole looks the cookie up with the
        /// same key.
        /// </summary>
        protected Dictionary<int, byte[]> _AppRoleCookies = new Dictionary<int, byte[]>();
        /// <summary>
        /// Set before sp_setapprole runs and cleared only by a successful unset, so while it stays
        /// true, opening another connection skips the role call.
        /// </summary>
        private bool _isApplicationRoleSet = false;

        public ApplicationRoleTypes ApplicationRole { get { return _applicationRole; } set { _applicationRole = value; } }
        public string ApplicationRoleName{get{return _applicationRoleName;} set{_applicationRoleName=value;}}
        public string ApplicationRolePassword{get{return _applicationRolePassword;} set{_applicationRolePassword=value;}}

        #endregion
        /// <summary>
        /// Raised by SqlExecute; of the execute methods in this class only ExecuteScalar calls
        /// SqlExecute.
        /// </summary>
        public event SqlExecuteDelegate OnSqlExecute;

        /// <summary>
        /// Checked by SqlExecute on every call; when false, no OnSqlExecute handler runs.
        /// </summary>
        public bool SqlTrack = true;

        private string _user = string.Empty;
        public string CurrentUser
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _sessionId = string.Empty;
        public string SessionId
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }

        /// <summary>
        /// Read by Connection as the name of a connectionStrings entry whenever no connection was
        /// supplied or AlwaysCreateNewConnection is set.
        /// </summary>
        private string _path = string.Empty;
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// The shared transaction created by BeginTransaction, or null when none is active.
        /// </summary>
        public DbTransaction Transaction
        {
            get { return _transaction; }
        }

        public bool AlwaysCreateNewConnection
        {
            get { return _alwaysCreateNewConnection; }
            set { _alwaysCreateNewConnection = value; }
        }

        public string ProviderName
        {
            get { return _providerName; }
            set { _providerName = value; }
        }

        /// <summary>
        /// Written only through AddError, so it always equals the last line appended to errors.
        /// </summary>
        string _LastError = "";

        /// <summary>
        /// Assigning appends the message as a new line to ErrorMessages and also makes it the value
        /// read back here.
        /// </summary>
        public string LastError
        {
            get { return _LastError; }
            set { AddError(value); }
        }

        /// <summary>
        /// Collects every message assigned to LastError, one per line, until ClearErrors replaces
        /// the builder; OpenConnection calls ClearErrors when it actually opens the connection.
        /// </summary>
        internal StringBuilder errors = new StringBuilder(string.Empty);

        public string ErrorMessages
        {
            get
            {
                return errors.ToString();
            }
        }

        // Azzera il Buffer errori
        public void ClearErrors()
        {
            // Replaces the builder instead of emptying it; LastError keeps its last message.
            errors = new StringBuilder(string.Empty);
        }

        private void AddError(string message)
        {
            errors.AppendLine(message);
            
            _LastError = message;
        }

        public string ConnectionString
		{
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }

		}

		/// <summary>
		/// In always-new mode every read returns a separate connection, so two reads never yield
		/// the same object. In cached mode the first read creates the connection and later reads
		/// return it. Both paths reread the role settings whenever they create a connection.
		/// </summary>
		public DbConnection Connection
		{
			get
			{
                if (_alwaysCreateNewConnection)
                {
                    DbConnection conn = null;
                    // ConnectionFactory looks Path up in the connectionStrings section; a Path
                    // with no matching entry makes that lookup return null, and the factory throws
                    // when it reads the entry.
                    ConnectionFactory cf = new ConnectionFactory(_path);
                    conn = cf.Connection;
                    ReadARSettings();
                    return conn;
                }
                else
                {
                    if (_connection == null)
                    {
                        ConnectionFactory cf = new ConnectionFactory(_path);
                        _connection = cf.Connection;
                        ReadARSettings();

                        // Keeps a connection string assigned earlier; only a null or empty value
                        // is replaced with the new connection's string.
                        if (string.IsNullOrEmpty(_connectionString))
                            _connectionString = _connection.ConnectionString;
                    }
                    return _connection;
                }
			}
		}

        /// <summary>
        /// Provider-specific operations that subclasses implement; the execute and role methods
        /// below build commands and parameters only through these members, without knowing the
        /// provider.
        /// </summary>
        public abstract T ExecuteInsert<T>(DbCommand insertCommand);

        public abstract DbParameter GetParameter(string nomeParametro, DbType tipo, int size, ParameterDirection direction, object value);

        public abstract DbParameter GetParameter(string nomeParametro, DbType tipo, int size, ParameterDirection direction);

        public abstract DbParameter GetParameter(string nomeParametro, DbType tipo);

        public abstract DbParameter GetParameter(PropertyInfo property);

        public abstract object ParameterOutputValue(DbCommand command, string nomeParametro);

        public abstract object GetDbType(DbType tipo);

        public abstract DataTable Fill(DbCommand selectCommand);

        public abstract DbCommand GetCommand(string text, DbConnection connection);

        /// <summary>
        /// Used by SetApplicationRole and UnSetApplicationRole, which then assign the connection to
        /// the command themselves.
        /// </summary>
        public abstract DbCommand GetCommand(string text);

        public abstract DbCommand CreateCommand();

        /// <summary>
        /// Every execute method in this class calls this first, before it opens any connection or
        /// attaches any transaction.
        /// </summary>
        public abstract void PrepareCommand(DbCommand command);

        public abstract string GetParameterName(string nomeParametro);

        public abstract bool EnableTrigger(string tableName, string triggerName, bool enabled);

        public abstract DbDateFormatter GetDateFormatter();

        /// <summary>
        /// DatabaseFactory passes the connection its ConnectionFactory created. A null connection
        /// leaves both the connection and the role settings to the first read of Connection.
        /// </summary>
        public DatabaseManager(DbConnection connection)
        {
            _connection = connection;

            if (connection != null)
                ReadARSettings();
        }

        /// <summary>
        /// ApplicationRoleType is lowercased and then matched against set, setunset and none, so
        /// SetUnset selects SetUnset. A missing or empty value means None, and any other value
        /// throws ConfigurationErrorsException. A missing role name falls back to the default name,
        /// while a missing password stays null.
        /// </summary>
        private void ReadARSettings()
        {
            ApplicationRolePassword = ConfigurationManager.AppSettings["ApplicationRolePassword"];
            ApplicationRoleName = ConfigurationManager.AppSettings["ApplicationRoleName"];

            if (string.IsNullOrEmpty(ApplicationRoleName))
                ApplicationRoleName = "EIMAROLE";

            string role = ConfigurationManager.AppSettings["ApplicationRoleType"];

            if (string.IsNullOrEmpty(role))
            {
                ApplicationRole = ApplicationRoleTypes.None;
            }
            else
            {
                role = role.ToLower();

                switch (role)
                {
                    case "set":
                        ApplicationRole = ApplicationRoleTypes.Set;
                        break;

                    case "setunset":
                        ApplicationRole = ApplicationRoleTypes.SetUnset;
                        break;

                    case "none":
                        ApplicationRole = ApplicationRoleTypes.None;
                        break;

                    default:
                        throw new ConfigurationErrorsException("Invalid Application Role Mode configuration");
                }
            }
        }

        /// <summary>
        /// Opens only a connection whose State is Closed and returns true in that case, which tells
        /// the caller it owns the open and must close it. In any other state the connection is left
        /// alone and the method returns false. After an open, every role mode except None runs
        /// SetApplicationRole on the connection.
        /// </summary>
        public bool OpenThisConnection(DbConnection TheConnection)
		{
			if (TheConnection.State == ConnectionState.Closed)
			{
                TheConnection.Open();

                if (ApplicationRole != ApplicationRoleTypes.None)
                {
                    SetApplicationRole(TheConnection);
                }

				return true;
			}
			else
				return false;
		}

		// Usata solo come 'else' dei metodi che fanno TheConnection.Open()
		public void CloseThisConnection(DbConnection TheConnection)
		{
            // The role is reverted only in SetUnset mode and only while the connection is still
            // open, because sp_unsetapprole must run on the same session; Close is called in every
            // case.
            if (TheConnection.State != ConnectionState.Closed)
            {
                if (ApplicationRole == ApplicationRoleTypes.SetUnset)
                {
                    UnSetApplicationRole(TheConnection);
                }
            }

            TheConnection.Close();
		}

		/// <summary>
		/// Metodo da utilizzare nelle execute
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public DataReader ExecuteReader(DbCommand command)
		{
			// True only when this call opened the connection; only then does this call close it on
			// failure.
			bool TheClose = false;
            PrepareCommand(command);

            // A transaction the caller already put on the command takes precedence; the manager's
            // transaction is attached only to a command that has none.
            if (_transaction!=null && command.Transaction == null)
			{
                command.Transaction = _transaction;
			}

            IDataReader dataReader;
			try
			{
			    if (OpenThisConnection(command.Connection))
			    {
			        TheClose = true;
			    }

			    // With a fresh closed connection in always-new mode, TheClose is true, so
			    // CommandBehavior.CloseConnection ties the connection's lifetime to the reader. A
			    // connection that was already open never gets that behavior.
			    if (TheClose && _alwaysCreateNewConnection)
			        dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
			    else
			        dataReader = command.ExecuteReader();
            }
			catch
			{
			    // A bare throw keeps the original exception and its stack trace after the
			    // connection opened by this call has been closed through CloseThisConnection.
			    if (TheClose)
			    {
			        CloseThisConnection(command.Connection);
			    }
			    throw;
			}
            // On success the connection stays open for the reader. Unless it was created just for
            // this call, DataReader.Close closes only the reader, so closing the connection is up
            // to the caller.
            return new DataReader(dataReader, this);
		}

        /// <summary>
        /// Builds the command on the Connection property, so in always-new mode each call runs on
        /// its own connection.
        /// </summary>
        public DataReader ExecuteReader(string text)
        {
            DbCommand cmd = GetCommand(text, Connection);
            return ExecuteReader(cmd);
        }

		/// <summary>
		/// Inserisce, aggiorna o cancella infomrazioni dal Database
		/// </summary>
		/// <param name="command">Comando da eseguire</param>
		/// <returns>Numero di record inseriti, modificati o cancellati</returns>
		public int ExecuteNonQuery(DbCommand command)
		{
            PrepareCommand(command);

            bool TheClose = false;
			int res;

            try
            {
                // When this call had to open the connection, no transaction is attached. While a
                // transaction is active, BeginTransaction has already opened the cached
                // connection, so commands on it take the else branch. Unlike ExecuteReader and
                // ExecuteScalar, that branch replaces any transaction already on the command.
                if (OpenThisConnection(command.Connection))
                {
                    TheClose = true;
                }
                else
                {
						if (_transaction!=null)
						{
							command.Transaction = _transaction;
						}
				}
                
                res = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closed through CloseThisConnection, so the application role is unset as well.
                if (TheClose)
                    CloseThisConnection(command.Connection);
            }
			return res;
		}

        /// <summary>
        /// Runs the command on its connection in whatever state that connection is: there is no
        /// open, close, transaction or role handling. SetApplicationRole and UnSetApplicationRole
        /// call it only on a connection that is already open.
        /// </summary>
        public int ExecuteNonQueryNoTrace(DbCommand command)
        {
            PrepareCommand(command);

            int res;

            try
            {
                res = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return res;
        }

        public int ExecuteNonQuery(string text)
        {
            DbCommand cmd = GetCommand(text, Connection);
            return ExecuteNonQuery(cmd);
        }

        public object ExecuteScalar(string text)
        {
            DbCommand cmd = GetCommand(text, Connection);
            return ExecuteScalar(cmd);
        }


        /// <summary>
        /// Raises OnSqlExecute with the command text before the connection is opened, so handlers
        /// see the SQL even when the open or the execution then fails.
        /// </summary>
        public object ExecuteScalar(DbCommand command)
        {
            bool TheClose = false;
            PrepareCommand(command);
            object value = null;

            try
            {
                SqlExecute(command);

                if (OpenThisConnection(command.Connection))
                {
                    TheClose = true;
                }

                if (_transaction != null && command.Transaction == null)
                {
                    command.Transaction = _transaction;
                }
                value = command.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (TheClose)
                    CloseThisConnection(command.Connection);
            }
            return value;
        }

        /// <summary>
        /// Builds the parameter through the two-argument abstract overload and then sets Value;
        /// SetApplicationRole uses it for its input parameters.
        /// </summary>
        public DbParameter GetParameter(string nomeParametro, DbType tipo, object value)
        {
            DbParameter param = GetParameter(nomeParametro, tipo);
            param.Value = value;
            return param;
        }

        #region Definizione tipologie di parametri
        /// <summary>
        /// Restituisce il DbType in base al tipo del PropertyInfo
        /// </summary>
        /// <param name="property">Proprietà .NET</param>
        /// <returns>DbType corrispondente</returns>
        public static object GetDbType(PropertyInfo property)
        {
            // String is the fallback, so any property type that no case below matches maps to
            // DbType.String.
            DbType dt = DbType.String;
            string propertyType = property.PropertyType.ToString();
            // A nullable property prints as System.Nullable`1[System.Int32]; the text between the
            // brackets is kept, which gives System.Int32.
            int pos = propertyType.ToUpper().IndexOf("NULLABLE");
            if (pos != -1)
            {
                int pos1 = propertyType.IndexOf("[");
                int pos2 = propertyType.IndexOf("]");
                propertyType = propertyType.Substring(pos1+1, pos2-pos1-1);
            }

            // Drops everything up to the first dot: System.Int32 becomes Int32 and System.Byte[]
            // becomes Byte[]. A type whose name has more dots keeps the rest after the first dot
            // and falls through to String.
            pos = propertyType.IndexOf(".");
            propertyType = propertyType.Substring(pos + 1);

            switch (propertyType)
            {
                case "Int64":
                    dt = DbType.Int64;
                    break;

                // Int16 is widened to Int32. Types that are not listed, such as Double or Guid,
                // map to String.
                case "Int32":
                case "Int16":
                    dt = DbType.Int32;
                    break;

                case "Decimal":
                    dt = DbType.Decimal;
                    break;

                case "String":
                    dt = DbType.String;
                    break;

                case "DateTime":
                    dt = DbType.DateTime;
                    break;

                case "Boolean":
                    dt = DbType.Boolean;
                    break;

                case "Byte[]":
                    dt = DbType.Binary;
                    break;

            }
            return dt;
        }
        #endregion

		public void BeginTransaction()
		{
			try
			{
				// OpenConnection does nothing while a transaction exists, so a nested call leaves
				// the connection as it is.
				OpenConnection();

                // A nested call reuses the active transaction and increments trancount.
                if (_transaction == null)
                {
                    // The transaction always starts on the cached _connection field, not on the
                    // Connection property. That field must already be set, either by the
                    // constructor or by an earlier read of Connection, and commands meant to join
                    // the transaction must use that same connection.
                    _transaction = _connection.BeginTransaction();
                }
                trancount++;
            }
			catch (Exception ex)
			{
				// The message is recorded in LastError and ErrorMessages before the exception is
				// rethrown.
				LastError = ex.Message;
				throw ex;
			}
		}

        public bool CommitTransaction()
		{
			// trancount goes up on every BeginTransaction call. After two Begin calls it is 2, so
			// only the second Commit drops it to 0 and commits.
			trancount--;
            bool result;

			// A Commit without a matching Begin drops the count below zero and also takes this
			// branch; it commits nothing when no transaction exists.
			if (trancount <= 0)
			{
                try
                {
				    if (_transaction!=null)
					    _transaction.Commit();
                
                    result = true;
                }
                catch (Exception ex)
                {
                    // A failed commit is rolled back before the exception is rethrown, and finally
                    // clears the transaction and the count either way.
                    if (_transaction != null)
                        _transaction.Rollback();

                    LastError = ex.Message;
                    throw ex;
                }
                finally
                {
                    _transaction = null;
                    trancount = 0;
                }
			}
            else
            {
                result = true;
            }
				
			// This also runs after inner commits, but CloseConnection leaves the connection open
			// while _transaction is still set; only the commit that ends the transaction closes
			// the connection here.
			CloseConnection();
            return result;
		}

		public void RollbackTransaction()
		{
            try
            {
                // _transaction is always cleared in finally, even when the count is still above
                // zero, so trancount is reset there too and the next Begin starts afresh.
                trancount--;

                // Only a rollback that brings the count to zero or below calls Rollback on the
                // database transaction.
                if (trancount <= 0)
                {
                    if (_transaction != null)
                        _transaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                throw ex;
            }
            finally
            {
                _transaction = null;
                trancount = 0;
            }
			// Closes the cached connection, since the finally block has just set _transaction to
			// null.
			CloseConnection();
		}

		public void OpenConnection()
		{
            // Locks on the cached connection, so open and close calls made on this manager from
            // different threads run one at a time. While a transaction is active the method does
            // nothing.
            lock (_connection)
            {
                if (_transaction == null)
                {
                    if (OpenThisConnection(_connection))
                    {
                        ClearErrors();
                    }
                }
            }
		}

		/// <summary>
		/// Leaves the connection open while a transaction is active; otherwise closes it through
		/// CloseThisConnection, which also reverts the role in SetUnset mode.
		/// </summary>
		public void CloseConnection()
		{
            lock (_connection)
            {
                if (_transaction == null)
                {
                    CloseThisConnection(_connection);
                }
            }
		}

		public void SqlExecute(DbCommand command)
		{
			string sqlMessage = command.CommandText;
			SqlExecute(sqlMessage);
		}

		public void SqlExecute(string Message)
		{
			// Handlers run synchronously on the calling thread, so in ExecuteScalar the command
			// waits until they return.
			if (SqlTrack && OnSqlExecute != null)
			{
				OnSqlExecute(this, new SqlExecuteEventArgs(Message));
			}
		}

		public abstract DbDataAdapter CreateDataAdapter();

		public abstract DbDataAdapter CreateDataAdapter(string Query);

		/// <summary>
		/// Each Format...AsString helper delegates to the provider's formatter held in
		/// _dateFormatter.
		/// </summary>
		public string FormatDateTimeAsString(DateTime tm)
		{
            return _dateFormatter.FormatDateTimeAsString(tm);
        }

        public string FormatDateAsString(DateTime tm)
        {
            return _dateFormatter.FormatDateAsString(tm);
        }

        public string FormatTimeAsString(DateTime tm)
        {
            return _dateFormatter.FormatTimeAsString(tm);
        }

        public string FormatNowAsString()
        {
            return _dateFormatter.FormatNowAsString();
        }

        public string FormatToDayAsString()
        {
            return _dateFormatter.FormatToDayAsString();
        }


        /// <summary>
        /// Separator between day, month and year in FormatDateTimeAsText; no code in this class
        /// changes it from a slash.
        /// </summary>
        private string _sepData = "/";

		public string FormatDateTimeAsText(DateTime tm)
		{
			// Produces a single-quoted literal in day/month/year and 24-hour order: day 5 of month
			// 3 at 14:07:09 gives '05/03/YYYY 14:07:09', with the four-digit year in place of
			// YYYY. The colons sit outside the format items, so they are literal text and not the
			// culture's time separator.
			return string.Format("'{0:dd}{1}{0:MM}{1}{0:yyyy} {0:HH}:{0:mm}:{0:ss}'",tm, _sepData);
		}

		/// <summary>
		/// Deep-copies the manager through BinaryFormatter, so every field declared here without
		/// NonSerialized is duplicated, including the role settings, Path, the error log, the
		/// cookie map and the formatter. The connection string, the transaction and trancount start
		/// empty in the copy.
		/// </summary>
		public DatabaseManager Clone()
		{
			DatabaseManager m =  this;

			if (m == null)
				return null;

			DatabaseManager _retVal = null;

			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, m);

				stream.Position = 0;

				_retVal = formatter.Deserialize(stream) as DatabaseManager;
				_retVal._transaction = null;

				// The clone gets its own new connection, cloned from the current connection,
				// so it never shares a connection or transaction with the source.
				_retVal._connection = (DbConnection)((ICloneable)m.Connection).Clone();
			}
			return _retVal;
		}

		/// <summary>
		/// Captured from the current thread's UI culture when the manager is constructed and
		/// upper-cased, for example EN; later culture changes are seen only when the setter is
		/// used.
		/// </summary>
		private string _TwoLetterISOLanguageName = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToString().ToUpper();

		public string TwoLetterISOLanguageName
		{
			get{return _TwoLetterISOLanguageName;}
			set{ _TwoLetterISOLanguageName = value;}
		}

		/// <summary>
		/// Aggiunge una SELECT TOP(x) e le condizioni specifiche per query senza ORDER BY
		/// </summary>
		/// <param name="Quanti"></param>
		/// <returns></returns>
		public virtual string PreSelectFilter(int Quanti)
		{
			// The base versions of both filters return empty text, so no clause is added unless a
			// provider manager overrides them.
			return "";
		}

		/// <summary>
		/// Modifica la query finale. Contiene la select con la condizione where generata
		/// </summary>
		/// <param name="Quanti"></param>
		/// <param name="Command"></param>
		/// <returns></returns>
		public virtual string PostSelectFilter(int Quanti, string Command)
		{
			return "";
		}

		/// <summary>
		/// Restituisce il tipo specifico di Connection per l'istanza
		/// </summary>
		public virtual Type TypeOfConnection
		{
			get
			{ 
				return typeof(DbConnection);
			}
		}

		#region Return TOP n record

		/// <summary>
		/// The base version returns the command unchanged and ignores the count, the field and the
		/// sort order.
		/// </summary>
		public virtual string TopRowNumFilter(int TopCount,string TopField, bool Desc, string Command)
		{
			return Command;
		}

		#endregion

		#region Application Role Process management

        public bool IsApplicationRoleSet { get { return _isApplicationRoleSet; } }

        /// <summary>
        /// Calls sp_setapprole with the configured name and password. In SetUnset mode it also
        /// requests a cookie through an 8000-byte output parameter, which sp_unsetapprole needs
        /// later to revert the role.
        /// </summary>
        protected virtual void SetApplicationRole(DbConnection TheConnection)
        {
            if (IsApplicationRoleSet)
                return;

            _isApplicationRoleSet = true; // Per non entrare in loop infinito
            try
            {
                DbCommand cmd = GetCommand("sp_setapprole");
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(GetParameter("@rolename", DbType.String, ApplicationRoleName));
                cmd.Parameters.Add(GetParameter("@password", DbType.String,ApplicationRolePassword));

                if (ApplicationRole == ApplicationRoleTypes.SetUnset)
                {
                    cmd.Parameters.Add(GetParameter("@fCreateCookie", DbType.Boolean, true));
                    cmd.Parameters.Add(GetParameter("@cookie", DbType.Binary, 8000, System.Data.ParameterDirection.Output));
                }

                cmd.Connection = TheConnection;
                // Runs through ExecuteNonQueryNoTrace on the connection OpenThisConnection has
                // just opened, so this call opens and closes nothing.
                ExecuteNonQueryNoTrace(cmd);

                // Keyed by the connection object's hash code. Set mode stores null under the key,
                // so UnSetApplicationRole returns early for that connection.
                int hashCode = TheConnection.GetHashCode();
                if (ApplicationRole == ApplicationRoleTypes.SetUnset)
                    _AppRoleCookies[hashCode] = (byte[])cmd.Parameters["@cookie"].Value;
                else
                    _AppRoleCookies[hashCode] = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns without doing anything when no cookie was recorded for this connection or the
        /// cookie is null. Otherwise it reverts the role with sp_unsetapprole and clears the flag,
        /// so the next open sets the role again.
        /// </summary>
        protected virtual void UnSetApplicationRole(DbConnection TheConnection)
        {
            try
            {
                int hashCode = TheConnection.GetHashCode();

                if (!_AppRoleCookies.ContainsKey(hashCode))
                    return;

                byte[] cookie = _AppRoleCookies[hashCode];

                if (cookie == null)
                    return;

                DbCommand cmd = GetCommand("sp_unsetapprole");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(GetParameter("@cookie", DbType.Binary, cookie));
                cmd.Connection = TheConnection;
                ExecuteNonQueryNoTrace(cmd);

                _isApplicationRoleSet = false;
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Close TheConnection on Disposing
        /// </summary>
        public void Dispose()
        {
            // Closes only the cached connection and only when its State is Open; Close is called
            // directly, without CloseThisConnection, and connections handed out in always-new mode
            // are not touched.
            if (_connection != null)
            {
                if (_connection.State == ConnectionState.Open)
                        _connection.Close();
            }
        }

    }

    /// <summary>
    /// Thrown by DataReader when a column name or a negative index matches no field; the message
    /// includes the name given.
    /// </summary>
    public class FieldNotFoundException : Exception
    {
        public FieldNotFoundException(string fieldName) : base(string.Format("Field {0} not found in table.", fieldName))
        {

        }
    }

    /// <summary>
    /// Each public overload builds a ConnectionFactory and hands it to the private overload, which
    /// picks the manager subclass from the detected database type.
    /// </summary>
    public class DatabaseFactory
    {

        public static DatabaseManager GetDatabaseManager(string connectionName)
        {
            ConnectionFactory cf = new ConnectionFactory(connectionName);
            return GetDatabaseManager(cf);
        }

        public static DatabaseManager GetDatabaseManager(string connectionString, string providerName)
        {
            ConnectionFactory cf = new ConnectionFactory(connectionString, providerName);
            return GetDatabaseManager(cf);
        }

        public static DatabaseManager GetDatabaseManager(ConnectionStringSettings connectionSettings)
        {
            ConnectionFactory cf = new ConnectionFactory(connectionSettings.ConnectionString, connectionSettings.ProviderName);
            return GetDatabaseManager(cf);
        }

        private static DatabaseManager GetDatabaseManager(ConnectionFactory conf)
        {
            DatabaseManager dm = null;

            // The manager gets the factory's connection and provider name; an Unknown type returns
            // null instead of throwing.
            switch (conf.DbType)
            {
                case DatabaseType.MSSqlServer:
                    dm = new SqlDatabaseManager(conf.Connection);
                    dm.ProviderName = conf.ProviderName;
                    break;
                case DatabaseType.Oracle:
                    dm = new OraDatabaseManager(conf.Connection);
                    dm.ProviderName = conf.ProviderName;
                    break;
                case DatabaseType.OleDB:
                    dm = new OleDBDatabaseManager(conf.Connection);
                    dm.ProviderName = conf.ProviderName;
                    break;
                case DatabaseType.Unknown:
                    dm = null;
                    break;
            }
            return dm;
        }
    }

    /// <summary>
    /// Turns a connection string and provider name into a connection and a DatabaseType. Only the
    /// three provider names in GetConnection are recognized, and they must match exactly, including
    /// case. Disposing the factory does not close its Connection.
    /// </summary>
    public class ConnectionFactory : DisposableType
    {
        string _connectionName;
        bool _isInApplicationRole;
        DbConnection _connection;
        DatabaseType _dbType;
        string _providerName;


        public bool IsInApplicationRole { get { return _isInApplicationRole; } }

        public DbConnection Connection { get { return _connection; } }

        public DatabaseType DbType { get { return _dbType; } }

        public string ProviderName { get { return _providerName; } }

        /// <summary>
        /// When the name has no entry in the connectionStrings section, the lookup returns null and
        /// reading its ConnectionString throws NullReferenceException.
        /// </summary>
        public ConnectionFactory(string connectionName)
        {
            _connectionName = connectionName;
            ConnectionStringSettings cfgConnection = ConfigurationManager.ConnectionStrings[_connectionName];
            string connectionString = cfgConnection.ConnectionString;
            string providerName = cfgConnection.ProviderName;
            GetConnection(connectionString, providerName);
        }

        public ConnectionFactory(string connectionString, string providerName)
        {
            GetConnection(connectionString, providerName);
        }

        private void GetConnection(string connectionString, string providerName)
        {
            // A null or empty connection string leaves Connection null, ProviderName unset and
            // DbType at the enum's default value.
            if (!string.IsNullOrEmpty(connectionString))
            {
                _providerName = providerName;
                switch (providerName)
                {
                    case "System.Data.SqlClient":
                        _connection = SqlDatabaseManager.GetConnection(connectionString);
                        _dbType = DatabaseType.MSSqlServer;
                        break;
                    case "System.Data.OracleClient":
                       _connection = OraDatabaseManager.GetConnection(connectionString);
                        _dbType = DatabaseType.Oracle;
                        break;
                    case "System.Data.OleDb":
                        _connection = OleDBDatabaseManager.GetConnection(connectionString);
                        _dbType = DatabaseType.OleDB;
                        break;
                    // Any other provider name, for example System.Data.Odbc, leaves Connection
                    // null and marks the type Unknown, which DatabaseFactory turns into a null
                    // manager.
                    default:
                        _dbType = DatabaseType.Unknown;
                        break;
                }
            }
        }
    }

    public class DisposableType : IDisposable
    {
        // Variabile di stato che indica se l'oggetto è stato disposed
        protected bool disposed = false;

        // Implementazione del pattern Dispose
        protected virtual void Dispose(bool disposing)
        {
            // Locking on the instance makes the disposed check and the assignment one step, so
            // concurrent Dispose calls and the finalizer cannot both get past the check.
            lock(this)
            {
                // Fa in modo che il codice possa essere chiamato una sola volta
                if(disposed) return;

                // Se disposing è true, allora stiamo chiamando il Dispose e non
                // il Finalize. Quindi possiamo verificare se l'oggetto indicato
                // in this è ancora vivo.
                if(disposing)
                {
                    // Libera le risorse eventualmente indicate qui
                }

                // Indica che l'oggetto è stato disposed
                disposed = true;
            }
        }
        // Questa è l'implementazione vera e propria, che può essere chiamata
        // anche dal codice per disporre dell'oggetto
        public void Dispose()
        {
            // Esegue il metodo chiamando il Dispose con true
            Dispose(true);
            // Se il Dispose è già stato chiamato, allora il GC non deve
            // eseguire il Finalize
            System.GC.SuppressFinalize(this);
        }
        // Non inseriamo nessun codice nel distruttore
        ~DisposableType()
        {
            // Esegue il metodo chiamando il Dispose con false
            Dispose(false);
        }
    }

    /// <summary>
    /// Wraps an IDataReader with getters that tolerate database nulls: strings become empty,
    /// numbers 0, bools false, dates DateTime.MinValue and byte arrays null. Getters that take a
    /// name throw FieldNotFoundException for an unknown column, while getters that take an index
    /// pass the index straight to the underlying reader.
    /// </summary>
    public class DataReader : IDisposable
    {
        IDataReader _reader;
        DatabaseManager _databaseManager;

        public DataReader(IDataReader reader, DatabaseManager databaseManager)
        {
            _reader = reader;
            _databaseManager = databaseManager;
        }

        public void Dispose()
        {
            // Closes only a reader that is still open; whether the connection closes too depends
            // on the CommandBehavior that ExecuteReader chose.
            if (!IsClosed)
                Close();
        }

        #region IDataRecord Members

        public object this[string name]
        {
            get { return _reader[name]; }
        }

        public object this[int index]
        {
            get { return _reader[index]; }
        }

        #region IDataRecord Members

        /// <summary>
        /// Compares names without regard to case and returns the first match, or -1 when nothing
        /// matches. For a dotted name the part after the first dot is also accepted, so T.CODE
        /// matches a column named CODE as well as one named T.CODE.
        /// </summary>
        public int GetOrdinal(string columnName)
        {
            int retVal = -1;
            string tableName = string.Empty;

            int pos = columnName.IndexOf(".");
            if (pos != -1)
            {
                tableName=columnName.Substring(pos + 1);
            }
            
            for (int i=0; i < _reader.FieldCount; i++)
            {
                string tableName1 = _reader.GetName(i);
                if (tableName1.ToUpper() == columnName.ToUpper() || tableName1.ToUpper() == tableName.ToUpper())
                {
                    retVal = i;
                    break;
                }
            }

            return retVal;
        }

        #endregion

        public object GetValue(int index)
        {
            object iVal = null;
            // A negative index, such as -1 returned by GetOrdinal for an unknown name, throws
            // FieldNotFoundException with the text Index -1; an index past FieldCount goes to the
            // underlying reader.
            if (index > -1)
                iVal = this[index];
            else
            {
                FieldNotFoundException ex = new FieldNotFoundException("Index " + index.ToString());
                throw ex;
            }
            return iVal;
        }

        public object GetValue(string columnName)
        {
            int index = GetOrdinal(columnName);
            return GetValue(index);
        }


        public object GetObject(string name)
        {
            object iVal;
            int index = this.GetOrdinal(name);
            if (index > -1)
            {
                iVal = this[index];
            }
            else
            {
                iVal = null;
                FieldNotFoundException ex = new FieldNotFoundException(name);
                throw ex;
            }
            return iVal;

        }
        public string GetString(string name)
        {
            object iVal = GetObject(name);
            return _GetString(iVal);
        }

        public byte[] GetByteArray(string name)
        {
            object iVal = GetObject(name) ;
            return _GetByteArray(iVal);
        }

        private byte[] _GetByteArray(object obj)
        {
            if (Convert.IsDBNull(obj))
            {
                return null;
            }
            else
            {
                // A value that is not null and not a byte array yields null here instead of an
                // exception.
                return obj as byte[];
            }

        }

        public byte[] GetByteArray(int index)
        {
            object iVal = this[index];
            return _GetByteArray(iVal);
        }

        public string GetString(int index)
        {
            object iVal = this[index];
            return _GetString(iVal);
        }

        private string _GetString(object obj)
        {
            if (Convert.IsDBNull(obj))
            {
                return string.Empty;
            }
            else
            {
                return obj.ToString();
            }

        }
        public int GetInt32(string name)
        {
            object iVal = GetObject(name);
            return _GetInt32(iVal);
        }

        public int GetInt32(int index)
        {
            object iVal = this[index];
            return _GetInt32(iVal);
        }

        private int _GetInt32(object obj)
        {
            if (Convert.IsDBNull(obj))
            {
                return 0;
            }
            else
            {
                // Parses the value's text instead of casting, so an Int16, an Int64 or the string
                // 42 all convert. Text such as 12.00 throws FormatException, and values outside
                // the Int32 range throw OverflowException.
                return Int32.Parse(obj.ToString());
            }

        }
        public long GetInt64(string name)
        {
            object iVal = GetObject(name);
            return _GetInt64(iVal);
        }

        public long GetInt64(int index)
        {
            object iVal = this[index];
            return _GetInt64(iVal);
        }

        private long _GetInt64(object obj)
        {
            if (Convert.IsDBNull(obj))
            {
                return 0;
            }
            else
            {
                // Follows the same text-parsing rule as _GetInt32, but with the Int64 range.
                return Int64.Parse(obj.ToString());
            }

        }

        public decimal GetDecimal(string name)
        {
            object iVal = GetObject(name);
            return _GetDecimal(iVal);
        }

        public decimal GetDecimal(int index)
        {
            object iVal = this[index];
            return _GetDecimal(iVal);
        }
        private decimal _GetDecimal(object obj)
        {
            if (Convert.IsDBNull(obj))
            {
                return 0;
            }
            else
            {
                // Both ToString and decimal.Parse use the current culture, so a double holding 0.1
                // becomes 0.1m. Exponent text such as 1E-05 is rejected by the default number
                // style and throws FormatException.
                return decimal.Parse(obj.ToString());
            }

        }

        public bool GetBool(string name)
        {
            object iVal = GetObject(name);
            return _GetBool(iVal);
        }

        public bool GetBool(int index)
        {
            object iVal = this[index];
            return _GetBool(iVal);
        }

        /// <summary>
        /// bool.TryParse accepts True or False in any case; any other text is tried as an integer,
        /// where non-zero means true, so 1 and -1 give true and 0 gives false. Text that is
        /// neither, such as Y, throws inside the try and the catch returns false, so this method
        /// never lets an exception out.
        /// </summary>
        private bool _GetBool(object obj)
        {
            try
            {
                if (Convert.IsDBNull(obj))
                {
                    return false;
                }

                bool b;
                if (!bool.TryParse(obj.ToString(), out b))
                {
                    int i;
                    if (!int.TryParse(obj.ToString(), out i))
                    {
                        throw new Exception("Error converting boolean.");
                    }
                    b = (i != 0);
                }
                return b;
            }
            catch
            {
                return false;
            }

        }

        public DateTime GetDateTime(string name)
        {
            object iVal = GetObject(name);
            return _GetDateTime(iVal);
        }

        public DateTime GetDateTime(int index)
        {
            object iVal = this[index];
            return _GetDateTime(iVal);
        }

        private DateTime _GetDateTime(object obj)
        {
            if (Convert.IsDBNull(obj))
            {
                return DateTime.MinValue;
            }
            else
            {
                // A DateTime value is returned unchanged; anything else is parsed from its text
                // with the current culture, so ambiguous day/month text is read in that culture's
                // order.
                if (obj is DateTime)
                    return (DateTime)obj;
                return DateTime.Parse(obj.ToString());
            }

        }



        #endregion

        public bool Read()
        {
            // Returns false instead of calling Read when the underlying reader is already closed.
            if (_reader.IsClosed)
                return false;
            return _reader.Read();
        }


        public bool IsClosed
        {
            get { return _reader.IsClosed; }
        }

        public bool IsDBNull(int i)
        {
            return _reader.IsDBNull(i);
        }

        public void Close()
        {
            if (_reader != null)
                _reader.Close();
        }

        public bool NextResult()
        {
            return _reader.NextResult();
        }

        #region IDataRecord Members


        public string GetName(int i)
        {
            return _reader.GetName(i);
        }

        public int FieldCount
        {
            get { return _reader.FieldCount; }
        }

        #endregion
    }

    /// <summary>
    /// Contract for provider-specific date formatting, used by the Format...AsString helpers of
    /// DatabaseManager; it is Serializable so Clone can copy the formatter along with the manager.
    /// </summary>
    [Serializable]
    public abstract class DbDateFormatter
    {
        public abstract string FormatNowAsString();
        public abstract string FormatDateAsString(DateTime tm);
        public abstract string FormatDateTimeAsString(DateTime tm);
        public abstract string FormatTimeAsString(DateTime tm);
        public abstract string FormatToDayAsString();

    }

}
