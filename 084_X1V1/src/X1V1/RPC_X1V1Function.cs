/*
 * Names login operations as values; both Init overloads share one value and Stop has none.
 */
namespace X1V1
{
	public enum RPC_X1V1Function
	{
		Init,
		GetLoginMethod,
		Login,
		LoginExtended,
		IsLoginExpired,
		SendMsg,
		GetLastLoginError
	}
}
