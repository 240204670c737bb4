/*
 * Wraps a native data connection handle that NativeBridge creates, exposes it read-only, and
 * releases it through NativeBridge when disposed.
 */
namespace SchemaConnections
{
    internal class NativeDataConnection : System.IDisposable
    {
        private nint handle;

        public nint Handle
        {
            get
            {
                return handle;
            }
        }

        public NativeDataConnection()
        {
            handle = Utility.Schema.NativeBridge.API_create_default_data_connection();
            // A zero handle means the native call failed, so the constructor throws and never
            // returns an instance holding zero.
            if (handle == System.IntPtr.Zero)
            {
                throw new Utility.Schema.AggiornamentoSchemaException(hflNh28D2oFKlL5vRbX.bXQ2Dd8VL3CnBSKdd28.POFr8UOJdW(unchecked(1175240260 - 2219254) ^ 1172983708));
            }
        }

        public void Dispose()
        {
            if (handle != System.IntPtr.Zero)
            {
                Utility.Schema.NativeBridge.API_DCN_destroy(handle);
                // Zeroing the handle makes a repeated Dispose a no-op, so the same native handle
                // is not destroyed twice.
                handle = System.IntPtr.Zero;
            }
        }
    }
}
