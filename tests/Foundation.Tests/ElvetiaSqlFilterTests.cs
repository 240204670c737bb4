using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Elvetia.SqlFilter.Criterion;
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.Driver;
using Xunit;

namespace Foundation.Tests
{
    public class ElvetiaSqlFilterTests
    {
        static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines) + Environment.NewLine;

        [Fact]
        public void GenerateDbCommandAddsTheFilterAsWhereAndBindsEachValue()
        {
            var filter = Restrictions.And(
                Restrictions.Eq("codice_fiscale", DbType.String, "RSSMRA80A01H501U"),
                Restrictions.In("pa_medi", DbType.Int32, new List<object> { 7, 9 }));

            using (var connection = new SqlConnection())
            {
                var command = GenericCommandComposer.GenerateDbCommand(new PostGreSqlDialect(), connection, null, "select * from paziente", filter, "order by codice");

                Assert.Equal(Lines("select * from paziente", "WHERE", " (codice_fiscale = @0)  AND  (pa_medi in (@1, @2)) ", "order by codice"), command.CommandText);
                Assert.Equal(3, command.Parameters.Count);
                Assert.Equal("@0", command.Parameters[0].ParameterName);
                Assert.Equal("RSSMRA80A01H501U", command.Parameters[0].Value);
                Assert.Equal(DbType.Int32, command.Parameters[2].DbType);
                Assert.Equal(9, command.Parameters[2].Value);
            }
        }

        [Fact]
        public void WithoutAFilterNoWhereAndNoParametersAreAdded()
        {
            using (var connection = new SqlConnection())
            {
                var command = GenericCommandComposer.GenerateDbCommand(new SqlServerDialect(), connection, null, "select 1", null, null);

                Assert.Equal(Lines("select 1"), command.CommandText);
                Assert.Empty(command.Parameters);
            }
        }

        [Fact]
        public void ChainingKeepsGroupingAndValuelessCriteriaBindNothing()
        {
            var criterion = Restrictions.IsNull("a");
            criterion.And(Restrictions.NotLike("b", "x%"));
            var sql = criterion.Or(Restrictions.IsNotNull("c")).ToSqlString(new PostGreSqlDialect());

            Assert.Equal(" ( (a is null)  AND  (b not like @0) )  OR  (c is not null) ", sql.Sql);
            Assert.Single(sql.SqlParameters);
            Assert.Null(Restrictions.Or(Restrictions.IsNull("a")).ToSqlString(new PostGreSqlDialect()).SqlParameters);
        }
    }
}
