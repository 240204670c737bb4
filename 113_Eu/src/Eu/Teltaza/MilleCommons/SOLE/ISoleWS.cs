/*
 * Declares a dual COM interface, so COM clients can call its members by late binding through
 * IDispatch or directly through the vtable; it groups init, start and stop calls, lookups and two
 * message sends.
 */
using System.Runtime.InteropServices;

namespace Eu.Teltaza.MilleCommons.SOLE
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   
    public interface ISoleWS
    {
        string GetLastError();

        string PD_GetLastError();

        bool PD_Init(string projectId);

        bool PD_Start();

        void PD_Stop();

        string PD_GetVersionePorta();

        int PD_GetDemaConfig();

        string PD_GetCodiceSOLE(string userAslCode);

        /// <summary>
        /// Besides the returned string, this call reports through two out int parameters, which COM
        /// clients pass by reference.
        /// </summary>
        string PD_SendMessageA(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription);

        string PD_SendMessageS(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, 
            string mittenteASL, string xmlExternalPrescription);

        string PD_GetWebServiceUrl(string regione, string ASL);

        string PD_GetWebServiceCertificatePEM(string servizio, string regione, string ASL);
    }
}
