using System;

namespace Elvetia.NORVATEC.RemotableObjects
{
    /// <summary>
    /// The interface that any observer to our subject will have to
    /// implement.
    /// </summary>
    public interface IX1V1Observer
    {
        // Receive message from a remote Subject.
        string FUNC(Guid bridge_guid, string name, string param);
    }
}
