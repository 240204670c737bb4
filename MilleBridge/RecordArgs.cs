// Progress notice raised by MilleDbStorage while records are written (used by 151 SyncMLLibCommon updaters/SyncEngine).
using System;

namespace MilleBridge
{
    public delegate void NotifyRecordAffectedEventHandler(object sender, RecordArgs e);

    public class RecordArgs : EventArgs
    {
        public RecordArgs(string message, string error, int current, int total)
        {
            Message = message;
            Error = error;
            Current = current;
            Total = total;
        }

        public string Message { get; }
        public string Error { get; }
        public int Current { get; }
        public int Total { get; }
    }
}
