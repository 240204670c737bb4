using System;
using System.Runtime.InteropServices;

namespace Utility.Schema
{
    /// <summary>
    /// Entry points of the host program's native data library (MilleApi.dll, installed with the host
    /// program, one folder above the add-ons) that open and close its default database connection.
    /// </summary>
    public static class NativeBridge
    {
        [DllImport("..\\MilleApi.dll")]
        public static extern IntPtr API_create_default_data_connection();

        [DllImport("..\\MilleApi.dll")]
        public static extern int API_DCN_destroy(IntPtr handle);
    }

    /// <summary>Raised when the database schema cannot be read or updated.</summary>
    public class AggiornamentoSchemaException : Exception
    {
        public AggiornamentoSchemaException(string message) : base(message) { }
        public AggiornamentoSchemaException(string message, Exception inner) : base(message, inner) { }
    }
}
