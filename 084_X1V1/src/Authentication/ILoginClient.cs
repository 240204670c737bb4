/*
 * Declares a COM-exposed login client contract covering initialization, login, expiry checks,
 * service messaging, error retrieval and shutdown.
 */
using System.Runtime.InteropServices;

namespace Authentication
{
	/// <summary>
	/// Dual makes the members callable through both the vtable and late-bound IDispatch.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	internal interface ILoginClient
	{
		bool Init(string configuration, string applicationId, string userId, int mode);

		bool Init(string configuration, string applicationId);

		int GetLoginMethod();

		bool Login(string credentials);

		int LoginExtended(string credentials, string options);

		bool IsLoginExpired();

		string SendMsg(string service, string operation, string header, string message);

		string GetLastLoginError();

		bool Stop();
	}
}
