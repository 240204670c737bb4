// COM interface of the PridaLixConnector component (ServiceCom): the one entry point the host calls.
using System.Runtime.InteropServices;

namespace PridaLix.ServiceConnector
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IServiceConnector
    {
        string GetSerializedResult(string evento, string dati);
    }
}
