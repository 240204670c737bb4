/*
 * Declares the COM contract for rendering an XML source with an XSLT source into a string, a byte
 * array, a Base64 string or an output file. Every string argument is passed in as a
 * null-terminated UTF-16 pointer, and one overload takes the XML as raw bytes in a SAFEARRAY.
 */
using System.Runtime.InteropServices;

namespace DocumentRendering
{
    /// <summary>
    /// Dual lets COM clients call either through IDispatch or through the vtable, so reordering or
    /// inserting members shifts vtable slots for early-bound callers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    interface IDocumentRenderer
    {
        /// <summary>
        /// COM has no overloading, so exported type libraries give the later Render overloads
        /// decorated names such as Render_2, in declaration order.
        /// </summary>
        string Render(
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xmlSource,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xsltSource);

        /// <summary>
        /// Unlike its neighbours, this takes the XSLT first and the XML second, as a SAFEARRAY of
        /// VT_UI1 bytes.
        /// </summary>
        byte[] RenderToStream([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xsltSource,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_UI1)] byte[] xmlSource);

        string RenderBase64(
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xmlSource,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xsltSource);

        void Render(
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xmlSource,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xsltSource,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string outputPdfFile);

        /// <summary>
        /// The extra bool has no MarshalAs, so COM interop marshals it with its default mapping,
        /// VARIANT_BOOL.
        /// </summary>
        void Render(
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xmlSource,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xsltSource,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string outputPdfFile,
            bool forceNewFor);

        byte[] RenderToBytes(
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xmlFile,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string xsltFile);

        /// <summary>
        /// With no MarshalAs, this string marshals with the interface default, BSTR, not LPWStr.
        /// </summary>
        byte[] RenderToBytes(string xmlSource);

        string GetLastError();
    }
}
