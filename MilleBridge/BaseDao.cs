using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elvetia.SqlFilter.Criterion;
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.Driver;
using Npgsql;
using Utility;

namespace MilleBridge
{
    /// <summary>Base of the host database DAOs: connections, parameters and queries filtered by criteria.</summary>
    public abstract class BaseDao
    {
        protected readonly DBConnectionParams ConnectionParams;

        protected BaseDao(DBConnectionParams connectionParams)
        {
            ConnectionParams = connectionParams;
            Provider = new QueryProvider();
        }

        public DbProviderFactory ProviderFactory => NpgsqlFactory.Instance;

        /// <summary>Builds the readers of queries filtered by criteria.</summary>
        public QueryProvider Provider { get; }

        /// <summary>An open connection to the database; the caller disposes it.</summary>
        protected DbConnection CreateConnection()
        {
            var cnn = new NpgsqlConnection(ConnectionParams.ConnectionString());
            cnn.Open();
            return cnn;
        }

        /// <summary>A reader of the query with the named values as parameters, on the caller's open connection.</summary>
        protected DbDataReader reader(DbConnection connection, string sql, Dictionary<string, object> parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (var p in parameters)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = p.Key;
                parameter.Value = p.Value ?? System.DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command.ExecuteReader();
        }

        public static void AddParameter(DbCommand command, string name, DbType type, object value)
        {
            var p = command.CreateParameter();
            p.ParameterName = name;
            p.DbType = type;
            p.Value = value ?? System.DBNull.Value;
            command.Parameters.Add(p);
        }
    }

    /// <summary>Runs "query WHERE criterion sortAndGroup" with the criterion's values as parameters (PostgreSQL dialect).</summary>
    public class QueryProvider
    {
        public DbDataReader GetReader(DbConnection connection, string query, ICriterion filter, string sortAndGroup)
        {
            var command = GenericCommandComposer.GenerateDbCommand(new PostGreSqlDialect(), connection, null, query, filter, sortAndGroup);
            return command.ExecuteReader();
        }
    }
}
