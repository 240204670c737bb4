/*
 * Declares a managed binding to a COM enumerator interface that is called through IUnknown vtable
 * slots, with methods to fetch, skip, reset and clone.
 */
namespace ComEnumeration
{
    /// <summary>
    /// COM calls use vtable order, so the members must stay in this order.
    /// </summary>
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
    internal interface IComSequenceEnumerator
    {
        /// <summary>
        /// PreserveSig returns the raw HRESULT, so non-zero success codes reach the caller instead
        /// of being dropped.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        global::System.Int32 NextItems
        (
            [global::System.Runtime.InteropServices.In] global::System.UInt32 count,
            out global::System.IntPtr items,
            out global::System.UInt32 fetched
        );

        /// <summary>
        /// These methods have no PreserveSig, so a failing HRESULT is thrown as an exception.
        /// </summary>
        void SkipItems
        (
            [global::System.Runtime.InteropServices.In] global::System.UInt32 count
        );

        void Reset();

        void Clone
        (
            [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] out global::ComEnumeration.IComSequenceEnumerator enumerator
        );
    }
}
