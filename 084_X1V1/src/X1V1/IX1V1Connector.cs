using System;
using System.Runtime.InteropServices;

namespace X1V1
{
    /// <summary>
    /// Dual, so COM clients can bind early through the vtable or late through IDispatch. COM has no
    /// overloading, so the two Init overloads are exported to COM clients under distinct names,
    /// with the second renamed Init_2.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface IX1V1Connector
    {
        /// <summary>
        /// Inizializza il connettore con un apposito indirizzo ip/porta
        /// </summary>
        /// <returns>true con successo, false senza</returns>
        bool Init(String projectId, string regionCode, String ipaddress, int port);

        /// <summary>
        /// Inizializza il connettore con valori di default
        /// </summary>
        /// <returns>true con successo, false senza</returns>
        bool Init(String projectId, string regionCode);

        /// <summary>
        /// Ritorna il metodo di login: 1 --> Pincode, 2 --> Username/Password
        /// </summary>
        Int32 GetLoginMethod();

        /// <summary>
        /// For the PIN login method (1 from GetLoginMethod); LoginExtended covers method 2.
        /// </summary>
        bool Login(string pincode);

        Int32 LoginExtended(string username, string password);

        bool IsLoginExpired();

        String SendMsg(String parametroChianmataAsl, String documento, String allegato, String relatedExtrinsicObject);

        String GetLastLoginError();

        bool Stop();
    }

}
