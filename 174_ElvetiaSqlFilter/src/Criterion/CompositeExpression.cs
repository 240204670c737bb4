/*
 * Renders several criteria joined by one logical operator. Each child is rendered with the same
 * dialect and wrapped in parentheses, with the dialect's form of the operator placed between
 * children. The children's parameters are gathered in the same order as their placeholders appear
 * in the text.
 */
using System.Collections.Generic;
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Criterion
{
    public class CompositeExpression : ICriterion
    {
        private string m_operator;
        private ICriterion[] m_expressions;

        public CompositeExpression(string op, params ICriterion[] expressions)
        {
            m_operator = op;
            m_expressions = expressions;
        }

        public SqlString ToSqlString(IDialect dialect)
        {
            var result = "";
            var first = true;
            var parameters = new List<SqlParameter>();
            foreach (var expression in m_expressions)
            {
                var sqlExpression = expression.ToSqlString(dialect);

                if (!first)
                {
                    // The operator goes only between children, so a single child yields just its
                    // parenthesised text. Two children a = @0 and b like @1 under AND give " (a =
                    // @0)  AND  (b like @1) ".
                    result += " " + dialect.GetOperator(m_operator) + " ";
                }

                result += " (" + sqlExpression.Sql + ") ";
                first = false;
                if (sqlExpression.SqlParameters != null && sqlExpression.SqlParameters.Length > 0)
                {
                    parameters.AddRange(sqlExpression.SqlParameters);
                }
            }

            // With no child parameters, the one-argument constructor leaves SqlParameters null
            // rather than an empty array.
            if (parameters.Count == 0)
            {
                return new SqlString(result);
            }
            else
            {
                return new SqlString(result, parameters.ToArray());
            }
        }
    }
}
