/*
 * Three-level outcome severity, marked ComVisible for COM exposure.
 */
using System.Runtime.InteropServices;

namespace SoapManager
{
    [ComVisible(true)]
    public enum Severity
    {
        None,
        Warning,
        Error
    }
}
