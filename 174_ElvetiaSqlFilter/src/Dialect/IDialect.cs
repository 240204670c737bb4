/*
 * Criteria use this contract to translate operator keys and to obtain fresh placeholder names.
 */
namespace Elvetia.SqlFilter.Dialect
{
	public interface IDialect
	{
		string GetOperator(string op);

		string GetNewParameter();
	}
}
