/*
 * Holds one criterion and lets And or Or swap it in place for a two-item composite of the old and
 * new criterion; rendering uses whatever is held at that moment.
 */
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Criterion
{
    public class ComposableCriterion : ICriterion
    {
        protected ICriterion _crit;

        public ComposableCriterion(ICriterion crit)
        {
            _crit = crit;
        }

        public ICriterion And(ICriterion criterion)
        {
            _crit = new CompositeExpression("AND", new ICriterion[] { _crit, criterion });
            // The caller gets the composite itself, while this wrapper keeps it too.
            return _crit;
        }

        public ICriterion Or(ICriterion criterion)
        {
            _crit = new CompositeExpression("OR", new ICriterion[] { _crit, criterion });
            return _crit;
        }

        public SqlString ToSqlString(Dialect.IDialect dialect)
        {
            return _crit.ToSqlString(dialect);
        }
    }
}
