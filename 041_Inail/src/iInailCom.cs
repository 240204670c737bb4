/*
 * A COM dispatch interface through which callers set logging options and a log directory, then
 * call Start with credentials and a patient id.
 */
using System.Runtime.InteropServices;

namespace Inail
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface iInailCom
    {
        bool Log { set; }

        bool Debug { set; }

        string LogDir { set; }

        void Start(string MwUsername, string MwPassword, string patient_id);

    }
}
