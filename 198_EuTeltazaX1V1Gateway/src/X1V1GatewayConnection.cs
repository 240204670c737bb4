/*
 * Wraps a DatabaseManager from DatabaseFactory, built from a connection string builder, from a
 * connection string plus provider name, or from a connection name. The builder constructor maps
 * the Provider keyword to an ADO.NET provider name and rebuilds the connection string without it.
 * Username, Password and Source are held here, while ProviderName and ConnectionInformation read
 * through to the manager. Clone builds a fresh manager from the current connection string and
 * provider.
 */
using System;
using System.Data.Common;
using Eu.Teltaza.X1V1Gateway.DAL;

namespace Eu.Teltaza.X1V1Gateway
{
  [Serializable()]
  public class X1V1GatewayConnection : ICloneable, IDisposable
  {

    private DatabaseManager _dbman;
    public DbConnection Connection
    {
      get { return _dbman.Connection; }
    }
    private string  _username = string.Empty;
    private string _password = string.Empty;
    private string _providerName = string.Empty;
    private string _source = string.Empty;
    private string _connectionInformation = string.Empty;


    #region Constructors

    public X1V1GatewayConnection(DbConnectionStringBuilder builder)
    {
      string _sTemp = null;
      string _newConnectionString = string.Empty;
      string _providerName = string.Empty;
      try
      {
        // A missing Provider key or null value throws here and is swallowed, leaving _sTemp null
        // so the check below rejects it.
        _sTemp = builder["Provider"].ToString().ToUpper();
      }
      catch { }

      if (string.IsNullOrEmpty(_sTemp))
        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "La stringa di connessione non contiene un Provider valido. Verificare le configurazioni. Operazione annullata");

      // Test order matters: "SQLOLEDB" contains both SQL and OLE and maps to SqlClient, and
      // ORACLE.DATAACCESS must be tested before the broader ORA.
      if (_sTemp.Contains("SQL"))
        _providerName = "System.Data.SqlClient";

      else if (_sTemp.Contains("ORACLE.DATAACCESS"))
        _providerName = "Oracle.DataAccess";

      else if (_sTemp.Contains("ORA"))
        _providerName = "System.Data.OracleClient";

      else if (_sTemp.Contains("OLE"))
        _providerName = "System.Data.OleDb";
      else
        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "La stringa di connessione non contiene un Provider valido. Verificare le configurazioeni. Operazione annullata");

      foreach (string key in builder.Keys)
      {
        // Provider is dropped in any letter case, except for OleDb, whose connection string needs it;
        // it also travels separately as _providerName.
        if (string.Compare(key.ToLower(), "provider") == 0 && _providerName != "System.Data.OleDb")
          continue;

        // Each kept pair is appended with a trailing semicolon, e.g. Data Source=x;Initial
        // Catalog=y;
        _newConnectionString += string.Format("{0}={1};", key, builder[key]);
      }

      _dbman = DatabaseFactory.GetDatabaseManager(_newConnectionString, _providerName);
    }

    public X1V1GatewayConnection(string connectionString, string providerName)
    {
      _dbman = DatabaseFactory.GetDatabaseManager(connectionString, providerName);

    }

    public X1V1GatewayConnection(string ConnectionName)
    {
      _dbman = DatabaseFactory.GetDatabaseManager(ConnectionName);

    }
    #endregion
    #region IDisposable Members

    /// <summary>
    /// Does nothing when no manager was created.
    /// </summary>
    public void Dispose()
    {
      if (_dbman != null)
        _dbman.Dispose();
    }

    #endregion


    #region Properties
    public DatabaseManager DbMan
    {
      get { return _dbman; }
    }
    public string Username
    {
      get { return _username; }
      set { _username = value; }
    }
    public string Password
    {
      get { return _password; }
      set { _password = value; }
    }
    public string ProviderName
    {
      get { return _dbman.ProviderName; }
    }
    public string ConnectionInformation
    {
      get
      {
        return _dbman.Connection.ConnectionString;
      }
    }

    public string Source
    {
      get { return _source; }
      set { _source = value; }
    }
    #endregion


    #region ICloneable Members

    public object Clone()
    {
      X1V1GatewayConnection _conn = null;

      // When ConnectionInformation is null, Clone returns null; otherwise the copy gets its own
      // DatabaseManager rather than sharing this one.
      if (ConnectionInformation != null)
      {
        _conn = new Eu.Teltaza.X1V1Gateway.X1V1GatewayConnection(ConnectionInformation, ProviderName);
        _conn.Username = this.Username;
        _conn.Password = this.Password;
        _conn.Source = this.Source;
      }

      return _conn;
    }
    #endregion
  }
}
