/*
 * Watches the PC/SC smart card readers through one shared instance. The constructor opens a
 * resource manager context and lists the reader names into a state array. If any reader exists, it
 * starts a background worker that waits for status changes on that array and raises
 * CardNotification on the worker thread. The query methods read the array the worker updates.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;

namespace Elvetia.Security.SmartcardLibrary {

    public class SmartcardManager : IDisposable {
        /// <summary>
        /// Created when the class is first used, so context setup and monitoring begin at that
        /// point.
        /// </summary>
        private static readonly SmartcardManager _instance = new SmartcardManager();
        private SmartcardContextSafeHandle _context;
        private SmartcardErrorCode _lastErrorCode;
        private bool _disposed, _disabled;
        /// <summary>
        /// Holds one entry per reader, in ListReaders order; the index passed to
        /// isSmartCardInserted selects an entry.
        /// </summary>
        private ReaderState[] _states;
        private BackgroundWorker _worker;

        public delegate void SmartCardEventHandler(object sender, SmartCardEventArgs ea);
        public event SmartCardEventHandler CardNotification;

        protected virtual void OnCardNotification(SmartCardEventArgs ea) {
            if (CardNotification != null)
                CardNotification(this, ea);
        }

        private SmartcardManager() {

            _context = new SmartcardContextSafeHandle();

            //Establish the resource manager context
            EstablishContext();
            var readers = ListReaders();

            _states = new ReaderState[readers.Count];

            // Only Reader is set. CurrentState stays zero, so the first GetStatusChange call
            // reports each reader's actual state.
            for (int idx = 0; idx <= readers.Count - 1; idx++)
                _states[idx].Reader = readers[idx].ToString();


            if (readers.Count > 0) {
                _worker = new BackgroundWorker();
                _worker.WorkerSupportsCancellation = true;
                _worker.DoWork += new DoWorkEventHandler(WaitChangeStatus);
                _worker.RunWorkerAsync();
            }
        }
        public static SmartcardManager GetManager() {
            return _instance;
        }

        private bool EstablishContext() {
            // A valid handle is reused, so calls from ListReaders never open a second context.
            if (HasContext)
                return true;

            // Create establish context structure
            _lastErrorCode = (SmartcardErrorCode)UnsafeNativeMethods.EstablishContext(
                ScopeOption.System,
                IntPtr.Zero,
                IntPtr.Zero,
                ref _context);

            return (_lastErrorCode == SmartcardErrorCode.None);
        }

        public bool isSmartCardInserted(int index) {
            if (_disabled)
                return true;
            bool allStateChanged;
            // Spins until every entry's EventState is nonzero, which means the worker's first
            // status call has filled all readers.
            do {
                // We need to syncronized until all readers has changed their status
                allStateChanged = true;
                for (int idx = 0; idx <= _states.Length - 1; idx++)
                    allStateChanged &= ((_states[idx].EventState != 0));
            } while (!allStateChanged);

            // Only the Present bit decides the result; flags such as Changed are ignored.
            if ((_states[index].EventState & CardState.Present) == CardState.Present)
                return true;
            else
                return false;
        }

        public bool isAnySmartCardInserted() {
            if (_disabled)
                return true;

            for (int idx = 0; idx < _states.Length; idx++)
                if (isSmartCardInserted(idx))
                    return true;

            return false;
        }

        private void WaitChangeStatus(Object sender, DoWorkEventArgs e) {
            SmartcardErrorCode lastErrorCode;

            while (!e.Cancel) {
                // The context check and the native wait run under the instance lock. A wait with
                // no change returns Timeout after 1000 ms, so the loop tests its exit conditions
                // at least once a second.
                lock (this) {
                    if (!HasContext)
                        break;
                    lastErrorCode = (SmartcardErrorCode)UnsafeNativeMethods.GetStatusChange(
                            _context,
                            1000,
                            _states,
                            _states.Length);
                }
                // Any result other than Timeout, errors included, leads to a scan of each entry's
                // Changed flag.
                if (lastErrorCode != SmartcardErrorCode.Timeout) {
                    for (int i = 0; i <= _states.Length - 1; i++) {
                        if ((_states[i].EventState & CardState.Changed) == CardState.Changed) {
                            var newState = SmartcardState.None;
                            // Inserted means Present is newly set compared with the acknowledged
                            // state, and Ejected means Empty is newly set. Example: CurrentState
                            // Empty and EventState Present with Changed gives Inserted.
                            if (((_states[i].EventState & CardState.Present) == CardState.Present) && ((_states[i].CurrentState & CardState.Present) != CardState.Present)) {
                                newState = SmartcardState.Inserted;
                            } else if (((_states[i].EventState & CardState.Empty) == CardState.Empty) && ((_states[i].CurrentState & CardState.Empty) != CardState.Empty)) {
                                newState = SmartcardState.Ejected;
                            }
                            // Each changed reader raises one notification, and the event does not
                            // name the reader. A change that is neither an insertion nor an
                            // ejection raises None.
                            switch (newState) {
                                case SmartcardState.Inserted:
                                    OnCardNotification(new SmartCardEventArgs(SmartcardState.Inserted));
                                    break;
                                case SmartcardState.Ejected:
                                    OnCardNotification(new SmartCardEventArgs(SmartcardState.Ejected));
                                    break;
                                case SmartcardState.None:
                                    OnCardNotification(new SmartCardEventArgs(SmartcardState.None));
                                    break;
                            }
                            try {
                                // Records the state as seen, so the next GetStatusChange waits for
                                // a new change instead of reporting this one again.
                                _states[i].CurrentState = _states[i].EventState;
                            }
                            catch {
                            }
                        }
                    }

                }
            }
        }

        private int GetReaderListBufferSize() {
            if (_context.IsInvalid)
                return 0;

            int bufferSize = 0;
            // With a null buffer, SCardListReaders only writes the needed length, in characters,
            // into bufferSize.
            _lastErrorCode = (SmartcardErrorCode)UnsafeNativeMethods.ListReaders(
                _context,
                null,
                null,
                ref bufferSize);

            return bufferSize;
        }

        /// <summary>
        /// Polling List of Smartcard readers
        /// </summary>
        /// <returns>List of Smartcard readers</returns>
        public ArrayList ListReaders() {
            ArrayList readers = new ArrayList();
            // When disabled, a single placeholder name is returned without querying the system.
            if (_disabled) {
                readers.Add("SmartCardManagerDisabled");
                return readers;
            }
            if (EstablishContext()) {
                // Get the readers list buffer size
                int bufferSize = GetReaderListBufferSize();
                char[] message = new char[bufferSize];
                _lastErrorCode = (SmartcardErrorCode)UnsafeNativeMethods.ListReaders(
                                    _context,
                                    null,
                                    message,
                                    ref bufferSize);
                if (_lastErrorCode == SmartcardErrorCode.None) {
                    string s = String.Empty;
                    // The buffer holds names separated by nulls and ends with an extra null.
                    // Example: A, null, B, null, null yields A and B, and empty segments are
                    // skipped.
                    for (int i = 0; i <= message.Length - 1; i++) {
                        if ((char)message[i] == '\0') {
                            if (s.Length > 0) {
                                readers.Add(s);
                                s = String.Empty;
                            }
                        } else {
                            s = s + new string(message[i], 1);
                        }
                    }
                }
            }
            return readers;
        }

        private void Dispose(bool disposing) {
            // The _disposed flag makes repeated calls do nothing.
            if (!_disposed) {
                _states = null;
                if (_worker != null) {
                    _worker.CancelAsync();
                    _worker.Dispose();
                }
                // Disposing the safe handle releases the native context, after which HasContext is
                // false.
                _context.Dispose();
            }
            _disposed = true;
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool HasContext {
            get { return !_context.IsInvalid; }
        }
    }

}
