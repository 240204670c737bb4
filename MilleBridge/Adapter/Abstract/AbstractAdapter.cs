using System;
using Utility;

namespace MilleBridge.Adapter.Abstract
{
    /// <summary>Base of the adapters: the storage of the host database they read and write.</summary>
    public abstract class AbstractAdapter : IDisposable
    {
        protected readonly MilleDbStorage Storage;

        protected AbstractAdapter(DBConnectionParams connectionParams)
        {
            Storage = new MilleDbStorage(connectionParams);
        }

        public void Dispose()
        {
            Storage.Dispose();
        }
    }
}
