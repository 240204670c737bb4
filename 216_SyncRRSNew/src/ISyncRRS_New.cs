using System.Runtime.InteropServices;

namespace SyncRRS_New
{
    /// <summary>
    /// Interfaccia pubblica per la COM visibility
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISyncRRS_New
    {
        void doWork(string userid, string SyncMLCredential);
        string DownloadPatients(string userid, string SyncMLCredential);
        string getState();
    }
}
