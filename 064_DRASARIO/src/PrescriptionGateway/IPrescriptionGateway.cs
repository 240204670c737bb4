/*
 * Declares the COM-callable contract of a prescription gateway: initialize from an XML data file,
 * start and stop, read configuration and per-service web service settings, and send external
 * prescription XML with status returned in out parameters.
 */
namespace PrescriptionGateway
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual lets COM clients bind late through IDispatch or early through the vtable.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IPrescriptionGateway
    {
        string GetLastError();
        string PD_GetLastError();
        bool PD_Init(string XMLDataFile);
        bool PD_Start();
        void PD_Stop();
        string PD_GetVersionePorta();
        int PD_GetDemaConfig();
        string PD_GetCodiceSOLE(string userAslCode);
        string PD_SendMessageA(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription);
        string PD_SendMessageS(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription);
        string PD_GetWebServiceUrl(string environment, string service);
        string PD_GetWebServiceCertificatePEM(string environment, string service, string mittenteASL);
    }
}
