namespace HealthBook
{
    /// <summary>COM default interface of SalutePersonale ("SalutePersonale.1.0"): the members the host program calls.</summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ISalutePersonale
    {
        void Start(string Username, string Password, string Ruolo, string idPaziente);
        bool SegnalaPendenze(string Username, string Password, string CodiceFiscale, string Cognome, string Nome, string CAP, string Provincia, string Asl, string CodiceRegione);
        bool SegnalaPendenzeEX(string Username, string Password, string CodiceFiscale, frmMonitorSalutePersonale monitorSalutePersonale);
        void SetAgenda(string userid);
        bool Stop();
        int SendMail(string strFrom, string strTo, string strSubject, string strBody);
        int SendMail(string strFrom, string strTo, string strSubject, string strBody, string cfMedico, string mail_type);
    }
}
