using System;
using System.Linq;

namespace Elvetia.NORVATEC.RemotableObjects
{
    /// <summary>
    /// Cache forwards to these synchronously, so a slow implementation blocks the remote caller.
    /// </summary>
    public interface IObserver
    {
        // Receive message from a remote Subject.
        void SendMessage(string message);

        // Receive message from a remote Subject.
        string SendMessageAndWaitForResponse(string message);
    }

    /// <summary>
    /// This has the same signature as IX1V1Observer.FUNC. Separate types let Cache hold one
    /// observer per service.
    /// </summary>
    public interface INreObserver
    {
        // Receive message from a remote Subject.
        string FUNC(Guid bridge_guid, string name, string param);
    }

    public interface ISOLEObserver
    {
        // Receive message from a remote Subject.
        string FUNC(Guid bridge_guid, string name, string param);
    }
}
