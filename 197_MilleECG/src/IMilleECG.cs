using System.Runtime.InteropServices;

namespace MilleECG
{
    /// <summary>
    /// The COM interface through which the host program drives MilleECG (the class exposes no
    /// class interface of its own): start an exam on the device service, show its report, poll the
    /// service's notifications.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMilleECG
    {
        bool AvviaFlussoECG(string userIdEsa, string password, string pazienteId, string projectID, string rowIdAccertamento);

        bool MostraReferto(string userIdEsa, string password, string pazienteId, string projectID, string rowIdAccertamento);

        void GimaNotificationSrv(string userId, string password, string gimaUserId);
    }
}
