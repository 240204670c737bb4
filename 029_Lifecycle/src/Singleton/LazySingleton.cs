using System;

namespace Singleton {
	/// <summary>
	/// Lazily created single instance that opens the resource handle on creation
	/// and releases it when disposed.
	/// </summary>
	internal class LazySingleton : IDisposable {
		// Lock guarding instance creation
		private static readonly object syncRoot = new object();
		private static LazySingleton instance;
		
		// Disposal tracking
		private bool disposed;
		
		/// <summary>
		/// Returns the single instance, creating it if it does not exist yet.
		/// </summary>
		public static LazySingleton GetInstance() {
			// Checking and creating under one lock means concurrent callers open the handle only
			// once.
			lock (syncRoot) {
				if (instance == null) {
					instance = new LazySingleton();
				}
				return instance;
			}
		}
		
		/// <summary>
		/// Internal constructor for singleton management.
		/// </summary>
		private LazySingleton() {
			ResourceManager.ResourceHandle.lZoOs35J0x();
		}
		
		/// <summary>
		/// Destructor for finalization.
		/// </summary>
		~LazySingleton() {
			// Releases the handle if Dispose was never called.
			Dispose(false);
		}
		
		/// <summary>
		/// Releases the resource handle.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			// The handle is already released, so the finalizer is skipped to avoid a second
			// release.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the resource handle once.
		/// </summary>
		/// <param name="disposing">True if disposing managed resources</param>
		private void Dispose(bool disposing) {
			// The release runs whether called from Dispose or the finalizer, and the flag makes
			// sure it runs only once per instance.
			if (!disposed) {
				ResourceManager.ResourceHandle.u4FOZaG6ug();
				disposed = true;
			}
		}
	}
}
