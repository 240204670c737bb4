/*
 * Declares service operations that return strings or booleans, with five of them taking a username
 * and password on every call.
 */
namespace App.Vaccination.Client
{
    /// <summary>
    /// A dual interface lets COM callers reach members by IDispatch name or by vtable position, so
    /// reordering members would change that vtable order.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    internal interface IVaccinationService
    {
        bool IsVaccinoInviabile(string codiceVaccino);
        string InvioVaccinazione(string datiVaccinazione, string username, string password);
        string CancellaVaccinazione(string idVaccinazione, string username, string password);
        string CertificatoVaccinale(string cfPaziente, string unitaErogatrice, string username, string password);
        string RecuperoDatiVaccinali(string cfPaziente, string unitaErogatrice, string username, string password);
        string GetLotti(string codiceUsl, string aic, string codiceMwVaccino, string username, string password);
        bool VerificaStatoInvio(string idInvio);
    }
}
