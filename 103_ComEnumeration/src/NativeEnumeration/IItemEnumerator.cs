using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace NativeEnumeration {
    /// <summary>
    /// Declared as IUnknown-only, so the order of these methods must match the native vtable slots.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
    interface IItemEnumerator {
        /// <summary>
        /// Next returns the raw HRESULT instead of throwing, so callers must check it along with
        /// fetched.
        /// </summary>
        [PreserveSig]
        int Next([In]  uint count, out IntPtr items,out uint fetched);
        void Skip([In]  uint count);
        void Reset();
        void Clone([MarshalAs(UnmanagedType.Interface)] out IItemEnumerator enumerator);
    }
}
