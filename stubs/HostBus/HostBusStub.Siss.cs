// The host's SISS session behind the bus: the host program keeps one SISS.SissCom (189) and hands it the SISS_*
// events its plug-ins and programs notify (SISS_LOGIN "key|secret", SISS_CONSUME <envelope> with the action as
// s_rg_regole_stream, SISS_TOKEN, SISS_LOGOUT), answering what SissCom.Notification returns.
namespace HostBus
{
    public partial class HostBusStub
    {
        private SISS.SissCom siss;

        private string Siss(string evento, string data, string custom)
        {
            if (!evento.StartsWith("SISS_"))
                return null;
            lock (values)
                return (siss ?? (siss = new SISS.SissCom())).Notification(evento, data, custom ?? string.Empty);
        }
    }
}
