/*
 * Wraps a native data connection handle: the constructor gets it from the native bridge and throws
 * if it is zero, and Dispose releases it and resets it to IntPtr.Zero.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using Utility.Schema;

namespace DataConnections
{
    class NativeDataConnection : IDisposable
    {
        private IntPtr HandleLocal;
        public IntPtr Handle { get { return HandleLocal; } }

        public NativeDataConnection()
        {
            HandleLocal = NativeBridge.API_create_default_data_connection();
            if (HandleLocal == IntPtr.Zero)
            {
                throw new AggiornamentoSchemaException("Errore in API_create_default_data_connection");
            }
        }

        public void Dispose()
        {
            if (HandleLocal != IntPtr.Zero)
            {
                NativeBridge.API_DCN_destroy(HandleLocal);
                // Zeroing the handle makes any later Dispose call skip the destroy call.
                HandleLocal = IntPtr.Zero;
            }
        }
    }
}
