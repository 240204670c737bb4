/*
 * MarshalByRefObject endpoints that remote callers reach by proxy. Each holds no state and hands
 * every call to the Cache singleton, which forwards it to the observer attached in the host's
 * application domain. MyRemotableObject uses the Observer slot, LottiNreObject uses NreObserver
 * through FUNC, X1V1Object uses X1V1Observer through FUNC2, and SOLEObject uses SOLEObserver
 * through FUNC3.
 */
using System;

namespace Elvetia.NORVATEC.RemotableObjects
{
    /// <summary>
    /// The MyRemotableObject class is a simple remote object de-
    /// rived from the MarshalByRefObject class.
    /// </summary>
    public class MyRemotableObject : MarshalByRefObject
    {
        public MyRemotableObject()
        {

        }

        public void SendMessage(string message)
        {
            // Notify the attached observer
            Cache.GetInstance().SendMessage(message);
        }
        /// <summary>
        /// Returns only once the attached observer's call does.
        /// </summary>
        public string SendMessageAndWaitForResponse(string message)
        {
            // Notify the attached observer
            return Cache.GetInstance().SendMessageAndWaitForResponse(message);
        }
    }

    public class LottiNreObject : MarshalByRefObject
    {
        public LottiNreObject()
        {

        }

        public string FUNC(Guid bridge_guid, string name, string param)
        {
            return Cache.GetInstance().FUNC(bridge_guid, name, param);
        }
    }

    public class X1V1Object : MarshalByRefObject
    {
        public static string ServerPortName = "X1V1_PROXY_IpcChannel";
        public static string ServerUri = "X1V1Proxy";
        public static string ServerUrl = "ipc://" + ServerPortName + "/" + ServerUri;

        public X1V1Object()
        {

        }

        public string FUNC(Guid bridge_guid, string name, string param)
        {
            return Cache.GetInstance().FUNC2(bridge_guid, name, param);
        }
    }

    public class SOLEObject : MarshalByRefObject
    {
        public static string ServerPortName = "SOLE_PROXY_IpcChannel";
        public static string ServerUri = "SOLEProxy";
        public static string ServerUrl = "ipc://" + ServerPortName + "/" + ServerUri;

        public SOLEObject()
        {

        }

        public string FUNC(Guid bridge_guid, string name, string param)
        {
            return Cache.GetInstance().FUNC3(bridge_guid, name, param);
        }
    }
}
