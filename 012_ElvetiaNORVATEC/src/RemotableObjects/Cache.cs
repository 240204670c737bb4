/*
 * Routes calls from the remoting objects to observers attached in the same application domain.
 * Each Attach overload fills one static slot, and the singleton forwards to it: SendMessage and
 * SendMessageAndWaitForResponse go to Observer, FUNC to NreObserver, FUNC2 to X1V1Observer and
 * FUNC3 to SOLEObserver. A call whose slot is still null throws NullReferenceException.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace Elvetia.NORVATEC.RemotableObjects
{
    public class Cache
    {
        private static Cache myInstance;

        /// <summary>
        /// These are public fields, so they can also be set directly; attaching again replaces the
        /// previous observer.
        /// </summary>
        public static IObserver Observer = null;
        public static INreObserver NreObserver = null;
        public static IX1V1Observer X1V1Observer = null;
        public static ISOLEObserver SOLEObserver = null;

        private Cache()
        {

        }

        public static void Attach(IObserver observer)
        {
            Observer = observer;
        }

        public static void Attach(INreObserver nre_observer)
        {
            NreObserver = nre_observer;
        }

        public static void Attach(IX1V1Observer x1v1_observer)
        {
            X1V1Observer = x1v1_observer;
        }

        public static void Attach(ISOLEObserver sole_observer)
        {
            SOLEObserver = sole_observer;
        }

        public static Cache GetInstance()
        {
            // Created on first call; the instance carries no state, so all routing goes through
            // the static fields.
            if (myInstance == null)
                myInstance = new Cache();
            return myInstance;
        }

        public void SendMessage(string message)
        {
            Observer.SendMessage(message);
        }

        public string SendMessageAndWaitForResponse(string message)
        {
            return Observer.SendMessageAndWaitForResponse(message);
        }

        public string FUNC(Guid bridge_guid, string name, string param)
        {
            return NreObserver.FUNC(bridge_guid, name, param);

        }

        public string FUNC2(Guid bridge_guid, string name, string param)
        {
            return X1V1Observer.FUNC(bridge_guid, name, param);
        }

        public string FUNC3(Guid bridge_guid, string name, string param)
        {
            return SOLEObserver.FUNC(bridge_guid, name, param);
        }
    }
}
