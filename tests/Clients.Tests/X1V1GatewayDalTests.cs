using System;
using Eu.Teltaza.X1V1Gateway.DAL;
using Xunit;

namespace Clients.Tests
{
    public class X1V1GatewayDalTests
    {
        // No SQL Server or Oracle here: the managers are built and write their SQL dialect without connecting.
        [Fact]
        public void FactoryPicksTheManagerForTheProvider()
        {
            DatabaseManager sql = DatabaseFactory.GetDatabaseManager("Data Source=127.0.0.1;Initial Catalog=gw", "System.Data.SqlClient");
            DatabaseManager ora = DatabaseFactory.GetDatabaseManager("Data Source=gw;User Id=u;Password=p", "System.Data.OracleClient");

            Assert.IsType<SqlDatabaseManager>(sql);
            Assert.IsType<OraDatabaseManager>(ora);
            Assert.Equal("@cf", sql.GetParameterName("cf"));
            Assert.Equal(":cf", ora.GetParameterName("cf"));
            Assert.Equal("SELECT TOP(5) * FROM (  q  ) AS toprownumfilterTb  ORDER BY Id DESC ", sql.TopRowNumFilter(5, "Id", true, "q"));
            Assert.EndsWith("ORDER BY Id DESC ) WHERE ROWNUM <= 5 ", ora.TopRowNumFilter(5, "Id", true, "q"));
            Assert.Equal(" CONVERT( datetime, '2024-03-15 08:05:09', 120) ", sql.FormatDateTimeAsString(new DateTime(2024, 3, 15, 8, 5, 9)));
            Assert.Null(DatabaseFactory.GetDatabaseManager("Host=x", "Npgsql"));
        }

        // A date parameter that holds a date as text (or a provider date) reaches the server as given.
        [Fact]
        public void PrepareCommandKeepsADateGivenAsText()
        {
            DatabaseManager ora = DatabaseFactory.GetDatabaseManager("Data Source=gw;User Id=u;Password=p", "System.Data.OracleClient");
            DatabaseManager sql = DatabaseFactory.GetDatabaseManager("Data Source=127.0.0.1;Initial Catalog=gw", "System.Data.SqlClient");
            foreach (DatabaseManager db in new[] { ora, sql })
            {
                var command = db.CreateCommand();
                command.CommandText = "SELECT Nome FROM Pazienti WHERE DataNascita = " + db.GetParameterName("d");
                command.Parameters.Add(db.GetParameter(db.GetParameterName("d"), System.Data.DbType.DateTime, 0, System.Data.ParameterDirection.Input, "1980-01-01"));

                db.PrepareCommand(command);

                Assert.Equal("1980-01-01", command.Parameters[0].Value);
            }
        }

        [Fact]
        public void OraclePrepareCommandDropsOnlyTheDboSchemaPrefix()
        {
            DatabaseManager ora = DatabaseFactory.GetDatabaseManager("Data Source=gw;User Id=u;Password=p", "System.Data.OracleClient");
            var command = ora.CreateCommand();
            command.CommandText = "SELECT IdboxA FROM dbo.Pazienti";

            ora.PrepareCommand(command);

            Assert.Equal("SELECT IdboxA FROM  Pazienti", command.CommandText);
        }
    }
}
