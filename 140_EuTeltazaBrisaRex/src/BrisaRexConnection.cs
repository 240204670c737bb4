using System;
using System.Data.Common;
using Eu.Teltaza.X1V1Gateway.DAL;

namespace Eu.Teltaza.BrisaRex {
	[Serializable()]
	public class BrisaRexConnection : ICloneable, IDisposable {
		private DatabaseManager _dbMan;

		private string _username;
		private string _password;
		private string _providerName;
		private string _connectionInformation;
		private string _source;
		
		public DbConnection Connection {
			get { 
				return _dbMan.Connection; 
			}
		}

		/// <summary>
		/// Accepted providers map to the full provider names the database factory is given
		/// (System.Data.SqlClient, System.Data.OleDb, System.Data.Odbc, Oracle.DataAccess); any other
		/// value throws a client-side error.
		/// </summary>
		public BrisaRexConnection (DbConnectionStringBuilder builder) {
			_username = String.Empty;
			_password = String.Empty;
			_providerName = String.Empty;
			_connectionInformation = String.Empty;
			_source = String.Empty;
			
			string providerGuid = null;
			string connectionInfos = String.Empty;
			string parName = String.Empty;
			
			//find provider into connectionstring
			try {
				// The indexer throws when the builder has no "Provider" key; the catch turns that
				// into a null value so the check below reports it as an empty provider.
				providerGuid = builder["Provider"].ToString().ToUpper();
			}
			catch {}
			
			// Upper-casing above makes the provider checks below case-insensitive, so they must
			// stay in upper case.
			if (String.IsNullOrEmpty(providerGuid))
				throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "Provider cannot be empty.");
			
			//find what kind of provider it is
			if (providerGuid.Contains("SYSTEM.DATA.SQLCLIENT"))
				parName = "System.Data.SqlClient";
			else if (providerGuid.Contains("MICROSOFT.JET.OLEDB.4.0"))
				parName = "System.Data.OleDb";
			else if (providerGuid.Contains("SYSTEM.DATA.ODBC"))
				parName = "System.Data.Odbc";
			else if (providerGuid.Contains("ORACLE.DATAACCESS.CLIENT"))
				parName = "Oracle.DataAccess";
			else
				throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "Wrong information into connectionstring.");

			//recompose connection string without provider infos
			foreach (string key in builder.Keys) {
				// Every key except the provider is copied back as "key=value;", so the database
				// manager never sees the provider entry, except for OleDb, whose connection string needs it.
				if (String.Compare(key.ToLower(), "provider") != 0 || parName == "System.Data.OleDb")
					connectionInfos += String.Format("{0}={1};", key, builder[(String)key]);
			}

			//Apro la connessione al db
			_dbMan = DatabaseFactory.GetDatabaseManager(connectionInfos, parName);
		}

		public BrisaRexConnection (string connectionString, string providerName) {
			_username = String.Empty;
			_password = String.Empty;
			_providerName = String.Empty;
			_connectionInformation = String.Empty;
			_source = String.Empty;
			
			//Apro la connessione al db
			_dbMan = DatabaseFactory.GetDatabaseManager(connectionString,providerName);
		}

		public BrisaRexConnection (string ConnectionName) {
			_username = String.Empty;
			_password = String.Empty;
			_providerName = String.Empty;
			_connectionInformation = String.Empty;
			_source = String.Empty;

			//Apro la connessione al db
			_dbMan = DatabaseFactory.GetDatabaseManager(ConnectionName);
		}

		/// <summary>
		/// Safe to call more than once only as far as the database manager's own Dispose allows; a
		/// null manager is skipped.
		/// </summary>
		public void Dispose() {
			if (_dbMan != null)
				_dbMan.Dispose();
		}

		public DatabaseManager DbMan {
			get {
				return this._dbMan;
			}
		}

		public string Username {
			get {
				return _username;
			}
			set {
				_username = value;
			}
		}

		public string Password {
			get {
				return _password;
			}
			set {
				_password = value;
			}
		}

		/// <summary>
		/// Read from the database manager, not from the field set in the constructor, which stays
		/// empty.
		/// </summary>
		public string ProviderName {
			get {
				return _dbMan.ProviderName; 
			}
		}

		public string ConnectionInformation {
			get { 
				return _dbMan.Connection.ConnectionString;
			}
		}

		public string Source  {
			get {
				return _source;
			}
			set {
				_source = value;
			}
		}

		#region ICloneable Members

		/// <summary>
		/// Returns null when the connection string is null; otherwise the clone opens its own
		/// database manager from the connection string and provider, and copies only credentials
		/// and source.
		/// </summary>
		public object Clone() {
			BrisaRexConnection c = null;
			if (ConnectionInformation != null) {
				c = new BrisaRexConnection(ConnectionInformation, ProviderName);
				c.Username = Username;
				c.Password = Password;
				c.Source = Source;
			}
			return c;
		}
		#endregion
	}
}
