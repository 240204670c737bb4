/*
 * Declares the members a COM client can call: setup, one-time-password requests, opening and
 * closing signing sessions, signing documents and PDFs, and reading the last error.
 */
using System.Runtime.InteropServices;

namespace RalreDor
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	interface IRalreDorCom
	{
		int Init(string userName, string password, string Url, string working_temp_dir, string prefix_file_name);

		string get_last_error_message();

		string get_last_error_code();

		int OTP_request();

		string OTP_request_with_gui(string otp);

		string OpenSignSession(string token);

		string SignDoc(string session_id, string cda2_full_path, string xslt_full_pat, bool automatic, string docType, string signMode, string processId);

		string SignPdf(string session_id, string cda2_full_path, string pdf_full_path, bool automatic, string docType, string signMode, string processId);

		int CloseSignSession(string sessionId);

		void clear_session();

        string SignDocString(string xslt_full_path, bool automatic, string docType, string signMode, string processId, string xml_source);
    }
}
