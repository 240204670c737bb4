/*
 * Exposes to COM a session gateway contract: initialize, log in, send string messages, stop.
 */
using System.Runtime.InteropServices;

namespace Gateway.Session
{
	/// <summary>
	/// Dual binding lets COM clients call either through IDispatch or through the vtable.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	internal interface ISessionGateway
	{
		bool Init(string serviceUrl, string applicationCode, string userCode, int timeout);
		/// <summary>
		/// COM lacks overloading, so type library export gives this overload a decorated name.
		/// </summary>
		bool Init(string serviceUrl, string applicationCode);
		int GetLoginMethod();
		bool Login(string credentials);
		int LoginExtended(string userName, string password);
		bool IsLoginExpired();
		string SendMsg(string service, string operation, string message, string options);
		string GetLastLoginError();
		bool Stop();
	}
}
