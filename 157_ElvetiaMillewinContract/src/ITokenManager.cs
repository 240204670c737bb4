/*
 * Declares storing, fetching and removing class-typed tokens by name and cf, with expiry on store.
 */
using System;
namespace Elvetia.Millewin.Contract
{
	public interface ITokenManager
	{
		T GetToken<T>(string tokenName, string cf) where T : class;
		bool PutToken<T>(T token, string tokenName, string cf, DateTime Expires) where T : class;
		bool RemoveToken(string tokenName, string cf);
	}
}
