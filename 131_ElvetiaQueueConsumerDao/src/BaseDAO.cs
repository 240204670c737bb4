/*
 * Provides the shared database plumbing for the DAO classes. A provider factory and a connection
 * string are held as fields, and derived classes set them before use. They are then combined to
 * open connections and to build typed command parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

namespace Elvetia.Queue.Consumer.Dao
{
    public class BaseDao
    {

        protected DbProviderFactory _providerFactory;
        protected System.String _connectionString;

        public System.Data.Common.DbProviderFactory ProviderFactory
        {
            get { return _providerFactory; }
            set { _providerFactory = value; }
        }

        public System.String ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Creates the parameter through the command's own provider and sets only its type and
        /// name. The caller assigns Value and adds it to Command.Parameters.
        /// </summary>
        protected System.Data.Common.DbParameter CreateParameter(System.Data.Common.DbCommand Command, System.String Name, DbType Type)
        {
            DbParameter loPar = Command.CreateParameter();
            loPar.DbType = Type;
            loPar.ParameterName = Name;
            return loPar;
        }

        /// <summary>
        /// Returns an already opened connection, so the caller must dispose it. Both fields must be
        /// set first, or the factory call fails on null.
        /// </summary>
        protected System.Data.Common.DbConnection CreateConnection()
        {
            DbConnection lcCon = _providerFactory.CreateConnection();
            lcCon.ConnectionString = _connectionString;
            lcCon.Open();
            return lcCon;
        }

        /// <summary>
        /// Doubles each single quote and wraps the value in quotes, so O'Neil becomes 'O''Neil'. A
        /// null Value throws on Replace.
        /// </summary>
        protected String Quote(String Value)
        {
            return "'" + Value.Replace("'", "''") + "'";
        }

    }
}
