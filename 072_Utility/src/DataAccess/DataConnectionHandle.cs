/*
 * Owns one native data connection: the constructor opens it or throws, and Dispose releases it.
 */
using System;

namespace DataAccess
{
    using Utility.Schema;

    internal class DataConnectionHandle : IDisposable
    {
        private IntPtr _handle;
        public IntPtr Handle { get { return this._handle; } }

        public DataConnectionHandle()
        {
            _handle = NativeBridge.API_create_default_data_connection();
            // The native call returns a zero handle on failure, so throwing here means no instance
            // keeps an invalid one.
            if (_handle == IntPtr.Zero)
            {
                throw new AggiornamentoSchemaException("Errore in connessione a DB!");
            }
        }

        public void Dispose()
        {
            if (this._handle != IntPtr.Zero)
            {
                NativeBridge.API_DCN_destroy(this._handle);
                // Zeroing the handle makes a second Dispose call skip the destroy.
                this._handle = IntPtr.Zero;
            }
        }
    }
}
