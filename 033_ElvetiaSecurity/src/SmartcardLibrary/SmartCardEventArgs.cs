/*
 * Carries the inserted, ejected or None state raised by SmartcardManager notifications.
 */
using System;

namespace Elvetia.Security.SmartcardLibrary {
    public class SmartCardEventArgs : EventArgs {

        public SmartCardEventArgs(SmartcardState state) {
            State = state;
        }

        public SmartcardState State { get; set; }
    }
}
