namespace PelleRa
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interface of PelleRaCom (Servizi's [ComDefaultInterface]): the NORLEBEX services the host
    /// program calls, as Servizi declares them.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IServizi
    {
        string Login(string codiceFiscaleMedico, string codiceASL);
        string AcquisizioneLotti(string CFMedico, string CodRegione, string IdentificativoLotto, string ProxyServer, string ProxyUsername, string ProxyPassword);
        string ElencoAnaliticoEsitoRicette(string protocollo, string dataDa, string dataA, string ProxyServer, string ProxyUsername, string ProxyPassword);
        string ElencoSintenticoStatoInvii(string protocollo, string dataDa, string dataA, string ProxyServer, string ProxyUsername, string ProxyPassword);
        void VerificaSostituto(string userId, string ProxyServer, string ProxyUsername, string ProxyPassword);
        string InvioPatientSummary(string ProxyServer, string ProxyUsername, string ProxyPassword, string xmlPS, string htmlPS, string cfAssistito, string cfUtente, string idStruttura, string oscuramento);
        string FSE_GetEntry(string ProxyServer, string ProxyUsername, string ProxyPassword, string cfAssistito, string cfUtente, string idStruttura, string motivazione, string tipoDocumento);
        string FSE_GetContenutoDocumento(string ProxyServer, string ProxyUsername, string ProxyPassword, string cfAssistito, string cfUtente, string idStruttura, string idDocumento, string idRepository, string formatoDocumento, string tipoDocumento, string motivazione);
        void ShowReferto(string idRepository, string formatoDocumento, byte[] documento, string cfAssistito, string tipoDocumento);
        string AnagraficheService(string cfMedico, string url, string servicename, string messageId, int timeout, string message_hl7, string ProxyServer, string ProxyUsername, string ProxyPassword);
    }
}
