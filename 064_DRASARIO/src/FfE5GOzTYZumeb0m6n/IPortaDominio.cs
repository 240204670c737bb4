/*
 * Declares a COM-visible dual interface, callable through IDispatch or the vtable, with methods to
 * initialise, start and stop, read error text and send messages.
 */
namespace FfE5GOzTYZumeb0m6n
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    internal interface IPortaDominio
    {
        string GetLastError();
        string PD_GetLastError();
        bool PD_Init(string p0);
        bool PD_Start();
        void PD_Stop();
        string PD_GetVersionePorta();
        int PD_GetDemaConfig();
        string PD_GetCodiceSOLE(string p0);
        /// <summary>
        /// Both send methods return a string and also hand back two integers through out
        /// parameters.
        /// </summary>
        string PD_SendMessageA(out int p0, out int p1, string p2, string p3, string p4, string p5, string p6);
        string PD_SendMessageS(out int p0, out int p1, string p2, string p3, string p4, string p5, string p6);
        string PD_GetWebServiceUrl(string p0, string p1);
        string PD_GetWebServiceCertificatePEM(string p0, string p1, string p2);
    }
}
