/*
 * Provides a static Verify entry point, invoked by an attribute constructor.
 */
using System;

namespace IldasmGuard {
    /* internal */ class IldasmCheck {
        private static Boolean checkEnabled = false;

        static internal void Verify() {
        }
    }
}
