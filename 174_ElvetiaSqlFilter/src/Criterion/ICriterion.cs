/*
 * Defines a criterion contract: each implementer renders itself as a SqlString for a supplied
 * dialect.
 */
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Criterion
{
	public interface ICriterion
	{
		SqlString ToSqlString(IDialect dialect);
	}
}
