/*
 * Declares a COM-exposed contract for initializing against an endpoint, logging in, checking login
 * expiry, sending service operation messages as strings, reading the last login error and
 * stopping.
 */
using LoginMessaging;
using System;

namespace LoginMessaging
{
    /// <summary>
    /// Dual lets COM clients call members through the vtable or late-bound through IDispatch.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    interface ILoginMessenger
    {
        bool Init(String endpoint, String application, String client, int timeout);
        bool Init(String endpoint, String application);
        int GetLoginMethod();
        bool Login(String credentials);
        int LoginExtended(String user, String password);
        bool IsLoginExpired();
        String SendMsg(String service, String operation, String message, String options);
        String GetLastLoginError();
        bool Stop();
    }
}
