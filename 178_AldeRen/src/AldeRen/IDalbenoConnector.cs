/*
 * Declares a connector contract for initialising, optionally with an address and port, logging in
 * by PIN or by username and password, sending a message with a document and attachment, and
 * stopping.
 */
using Eu.Teltaza.BrisaRex;
using System.Runtime.InteropServices;

namespace AldeRen
{
    public interface IDalbenoConnector
    {
        /// <summary>
        /// The ComVisible attribute marks only this overload; the parameterless Init carries none.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        bool Init(string ipaddress, int port);
        bool Init();
        int GetLoginMethod();
        bool Login(string pincode);
        int LoginExtended(string username, string password);
        string SendMsg(string parametroChianmataAsl, string documento, string allegato);
        string GetLastLoginError();
        bool Stop();
    }
}
