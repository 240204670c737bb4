/*
 * COM-visible dual interface for logging in and out of SISS, forwarding SOAP messages and reading
 * the current token; SissWeb implements it.
 */
using Elvetia.Millewin.Contract;
using System.Runtime.InteropServices;

namespace SISS.Interfaces
{
    /// <summary>
    /// COM interface definition.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface ISissCom
    {
        string Login(string key, string secret, IMillewin dataManager);

        void Logout();
        string Consume(string soapMssage);

        string GetToken();
    }
}
