/*
 * Declares the contract of a COM-visible signing client, with members for setup, error text and
 * codes, one-time-password requests, and opening, using and closing signing sessions.
 */
namespace App.Signing
{
	/// <summary>
	/// Dual means members can be called through IDispatch or through the vtable; vtable slots
	/// follow declaration order, so reordering or inserting members breaks COM clients that are
	/// already compiled.
	/// </summary>
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	[global::System.Runtime.InteropServices.ComVisible(true)]
	internal interface ISigningClient
	{
		int Init(string p0, string p1, string p2, string p3, string p4);

		string get_last_error_message();

		string get_last_error_code();

		int OTP_request();

		string OTP_request_with_gui(string p0);

		string OpenSignSession(string token);

		string SignDoc(string session_id, string cda2_full_path, string xslt_full_pat, bool automatic, string docType, string signMode, string processId);

		string SignPdf(string p0, string p1, string p2, bool p3, string p4, string p5, string p6);

		int CloseSignSession(string sessionId);

		void clear_session();

		string SignDocString(string p0, bool p1, string p2, string p3, string p4, string p5);
	}
}
