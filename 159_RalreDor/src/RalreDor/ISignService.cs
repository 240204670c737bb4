/*
 * Declares a COM-exposed signing contract in which OpenSignSession returns a string that the Sign
 * methods and CloseSignSession then take as a session id.
 */
using System.Runtime.InteropServices;

namespace RalreDor
{
    /// <summary>
    /// Dual binding lets COM clients call members through either IDispatch late binding or the
    /// vtable.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    internal interface ISignService
    {
        int Init(string user, string password, string domain, string serviceUrl, string workingPath);
        string get_last_error_message();
        string get_last_error_code();
        int OTP_request();
        string OTP_request_with_gui(string caption);
        string OpenSignSession(string token);
        string SignDoc(string session_id, string cda2_full_path, string xslt_full_pat, bool automatic, string docType, string signMode, string processId);
        /// <summary>
        /// Unlike SignDoc, this method takes an explicit output path.
        /// </summary>
        string SignPdf(string sessionId, string pdfFullPath, string outputFullPath, bool automatic, string docType, string signMode, string processId);
        int CloseSignSession(string sessionId);
        void clear_session();
        string SignDocString(string document, bool automatic, string sessionId, string docType, string signMode, string processId);
    }
}
