/*
 * Declares a COM interface with two methods, each taking a Millewin username and password.
 */
using Millewin.Contract;

using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace ACNCom
{
    /// <summary>
    /// IsIDispatch means COM clients call these methods late-bound, by name.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]

    internal interface IACNCom
    {
        void Start(string MwUsername, string MwPassword);
        int VerificaGiorniScadenzaCredenziali(string MwUsername, string MwPassword);
    }
}
