/*
 * Declares a sealed attribute whose parameterless constructor calls IldasmCheck.Verify, so
 * constructing any instance runs that method first.
 */
using System;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices {
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public sealed class SuppressIldasmAttribute : Attribute {
        public SuppressIldasmAttribute() {
            IldasmGuard.IldasmCheck.Verify();
        }
    }
}
