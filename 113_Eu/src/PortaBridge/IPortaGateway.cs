/*
 * Declares a gateway contract for COM callers, covering setup from one string argument, start and
 * stop, error text, version and configuration queries, and message, URL and certificate lookups.
 */
using System.Runtime.InteropServices;

namespace PortaBridge
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IPortaGateway
    {
        string GetLastError();

        string PD_GetLastError();

        bool PD_Init(string IpPortaDemaPos);

        bool PD_Start();

        void PD_Stop();

        string PD_GetVersionePorta();

        int PD_GetDemaConfig();

        string PD_GetCodiceSOLE(string IdProdotto);

        /// <summary>
        /// The two out integers carry numeric codes beside the returned string.
        /// </summary>
        string PD_SendMessageA(out int CodRisposta, out int OpReturnCode, string clientId, string operatorId, string userId, string oggettoSole, string parSole);

        string PD_SendMessageS(out int CodRisposta, out int OpReturnCode, string clientId, string operatorId, string userId, string oggettoSole, string parSole);

        string PD_GetWebServiceUrl(string IdProdotto, string operationType);

        string PD_GetWebServiceCertificatePEM(string IdProdotto, string urlOperazione, string secondoPassaggio);
    }
}
