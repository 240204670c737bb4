/*
 * Lazily builds one process-wide SharedResource under a static lock. Dispose and the finalizer
 * both lead to a single guarded release step.
 */
namespace Lifecycle
{
    using System;

    internal class SharedResource : IDisposable
    {
        private static readonly object syncRoot;
        private static SharedResource instance;
        private bool disposed;

        static SharedResource()
        {
            Bootstrapper.YSf28QGWUM();
            syncRoot = new object();
        }

        public static SharedResource GetInstance()
        {
            object syncRoot = SharedResource.syncRoot;
            // Holding the lock across the null check and the assignment means concurrent first
            // callers still create only one instance.
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new SharedResource();
                }
                return instance;
            }
        }

        private SharedResource()
        {
            Bootstrapper.YSf28QGWUM();
            ResourceManager.AOtJyl8H1D();
        }

        ~SharedResource()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            // The release has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag limits ResourceManager.YUnJeh6pnf to one call per instance. The disposing
            // argument is ignored, so both paths release alike.
            if (!this.disposed)
            {
                ResourceManager.YUnJeh6pnf();
                this.disposed = true;
            }
        }
    }
}
