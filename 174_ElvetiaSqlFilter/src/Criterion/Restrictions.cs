/*
 * Each static method in this factory builds one concrete expression and wraps it in a
 * ComposableCriterion so that callers can chain And or Or. The comparison methods differ only in
 * the operator string passed to SimpleExpression. The Like family chooses between LikeExpression
 * and NotLikeExpression and sets the case flag. In and NotIn share one DbType across every list
 * value. And and Or accept any number of criteria. Nothing is rendered here, so placeholder names
 * are assigned only later, when ToSqlString runs against a dialect.
 */
using System.Collections.Generic;
using System.Data;

namespace Elvetia.SqlFilter.Criterion
{
    public class Restrictions
    {
        public static ComposableCriterion IsNull(string fieldName)
        {
            return new ComposableCriterion(new NullExpression(fieldName));
        }

        public static ComposableCriterion IsNotNull(string fieldName)
        {
            return new ComposableCriterion(new NotNullExpression(fieldName));
        }

        /// <summary>
        /// The field name is later placed into the SQL text as given, while the value travels as a
        /// parameter typed by dbType.
        /// </summary>
        public static ComposableCriterion Eq(string fieldName, DbType dbType, object fieldValue)
        {
            return new ComposableCriterion(new SimpleExpression(fieldName, dbType, fieldValue, "="));
        }

        public static ComposableCriterion NotEq(string fieldName, DbType dbType, object fieldValue)
        {
            return new ComposableCriterion(new SimpleExpression(fieldName, dbType, fieldValue, "<>"));
        }

        public static ComposableCriterion Gt(string fieldName, DbType dbType, object fieldValue)
        {
            return new ComposableCriterion(new SimpleExpression(fieldName, dbType, fieldValue, ">"));
        }

        public static ComposableCriterion Ge(string fieldName, DbType dbType, object fieldValue)
        {
            return new ComposableCriterion(new SimpleExpression(fieldName, dbType, fieldValue, ">="));
        }

        public static ComposableCriterion Lt(string fieldName, DbType dbType, object fieldValue)
        {
            return new ComposableCriterion(new SimpleExpression(fieldName, dbType, fieldValue, "<"));
        }

        public static ComposableCriterion Le(string fieldName, DbType dbType, object fieldValue)
        {
            return new ComposableCriterion(new SimpleExpression(fieldName, dbType, fieldValue, "<="));
        }

        /// <summary>
        /// A false flag selects the plain like key, and ILike below passes true to select ilike.
        /// </summary>
        public static ComposableCriterion Like(string fieldName, string fieldValue)
        {
            return new ComposableCriterion(new LikeExpression(fieldName, fieldValue, false));
        }

        public static ComposableCriterion ILike(string fieldName, string fieldValue)
        {
            return new ComposableCriterion(new LikeExpression(fieldName, fieldValue, true));
        }

        public static ComposableCriterion NotLike(string fieldName, string fieldValue)
        {
            return new ComposableCriterion(new NotLikeExpression(fieldName, fieldValue, false));
        }

        public static ComposableCriterion NotILike(string fieldName, string fieldValue)
        {
            return new ComposableCriterion(new NotLikeExpression(fieldName, fieldValue, true));
        }

        /// <summary>
        /// The list is stored by reference, so changes made to it before rendering alter the
        /// placeholders produced.
        /// </summary>
        public static ComposableCriterion In(string fieldName, DbType dbType, List<object> fieldValue)
        {
            return new ComposableCriterion(new InExpression(fieldName, dbType, fieldValue));
        }

        public static ComposableCriterion NotIn(string fieldName, DbType dbType, List<object> fieldValue)
        {
            return new ComposableCriterion(new NotInExpression(fieldName, dbType, fieldValue));
        }

        /// <summary>
        /// Unlike ComposableCriterion.And, this accepts any count. With one criterion the result is
        /// just that criterion in parentheses, and with none the text is empty.
        /// </summary>
        public static ComposableCriterion And(params ICriterion[] expressions)
        {
            return new ComposableCriterion(new CompositeExpression("AND", expressions));
        }

        public static ComposableCriterion Or(params ICriterion[] expressions)
        {
            return new ComposableCriterion(new CompositeExpression("OR", expressions));
        }
    }
}
