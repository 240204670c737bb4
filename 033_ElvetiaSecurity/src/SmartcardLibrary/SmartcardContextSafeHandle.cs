/*
 * Owns a smart card resource manager context handle and treats zero as invalid. On dispose or
 * finalization it releases the handle through SCardReleaseContext, which succeeds only on a zero
 * result.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Elvetia.Security.SmartcardLibrary {
    sealed class SmartcardContextSafeHandle : SafeHandle {
        public SmartcardContextSafeHandle() : base(IntPtr.Zero, true) { }

        public override bool IsInvalid {
            [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle() {
            return UnsafeNativeMethods.ReleaseContext(handle) == 0;
        }
    }
}
