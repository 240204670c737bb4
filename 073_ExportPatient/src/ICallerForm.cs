/*
 * Base form whose progress, message and BackgroundWorker hooks do nothing by default; getBckWrk
 * returns null unless a subclass overrides it.
 */
using ExportPatient;
using System.ComponentModel;
using System.Windows.Forms;

namespace ExportPatient
{
    public class ICallerForm : Form
    {
        public virtual void progressManagerTouch(int val) { }
        public virtual void infoMessage(string msg, string tipo, FileImportManager fmgr) { }

        public virtual BackgroundWorker getBckWrk() { return null; }
    }
}
