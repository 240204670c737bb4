/*
 * Declares a signing client contract for COM callers, covering setup, error retrieval,
 * one-time-password requests, sign sessions and document or PDF signing; by parameter names, the
 * string from OpenSignSession is the id that SignDoc and CloseSignSession take.
 */
using System;
using System.Runtime.InteropServices;

namespace DigitalSigning
{
    /// <summary>
    /// Dual binding ties vtable slots to declaration order, so reordering or inserting members
    /// changes the layout that early-bound COM clients rely on.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ISignatureClient
    {
        int Init(string p0, string p1, string p2, string p3, string p4);

        string get_last_error_message();

        string get_last_error_code();

        int OTP_request();

        string OTP_request_with_gui(string p0);

        string OpenSignSession(string token);

        string SignDoc(string session_id, string cda2_full_path, string xslt_full_pat, Boolean automatic, string docType, string signMode, string processId);

        string SignPdf(String p0, String p1, String p2, Boolean p3, String p4, String p5, String p6);

        int CloseSignSession(string sessionId);

        void clear_session();

        string SignDocString(String p0, Boolean p1, String p2, String p3, String p4, String p5);
    }
}
