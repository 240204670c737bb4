/*
 * Builds a DbCommand from a base query, an optional criterion and an optional trailing clause. The
 * criterion is rendered with the dialect and appended after a WHERE line. Each resulting
 * SqlParameter is then copied onto a provider parameter of a command created by the connection.
 */
using System.Data.Common;
using System.Text;
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.Criterion;
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Driver
{
    public class GenericCommandComposer
    {
        public static DbCommand GenerateDbCommand(IDialect dialect, DbConnection connection, DbTransaction transaction, string query, ICriterion filter, string sortAndGroup)
        {
            StringBuilder stringBuilderFilter = new StringBuilder();
            stringBuilderFilter.AppendLine(query);
            SqlString sqlString = null;
            // A null filter means no WHERE line at all, and no parameters are added.
            if (filter != null)
            {
                sqlString = filter.ToSqlString(dialect);
                stringBuilderFilter.AppendLine("WHERE");
                stringBuilderFilter.AppendLine(sqlString.Sql);
            }

            // This text is appended raw after the filter, each piece on its own line.
            if (!string.IsNullOrEmpty(sortAndGroup))
            {
                stringBuilderFilter.AppendLine(sortAndGroup);
            }

            var command = connection.CreateCommand();

            // The command joins the transaction only when one is given.
            if (transaction != null)
            {
                command.Transaction = transaction;
            }

            string query2 = stringBuilderFilter.ToString();
            command.CommandText = query2;

            // Names, types and values are copied in the rendered order, so the placeholders in the
            // text match the parameter names.
            if (sqlString != null && sqlString.SqlParameters != null)
            {
                int j = 0;
                for (int i = 0; i < sqlString.SqlParameters.Length; i++)
                {
                    var dbParameter = command.CreateParameter();
                    dbParameter.DbType = sqlString.SqlParameters[i].Type;
                    dbParameter.Value = sqlString.SqlParameters[i].Value;
                    dbParameter.ParameterName = sqlString.SqlParameters[i].Name;
                    command.Parameters.Add(dbParameter);
                    j++;
                }
            }

            return command;
        }
    }
}
