using System.Runtime.InteropServices;

namespace Calsavio.BELVATO
{
    /// <summary>
    /// Missing from the part: the default COM interface of VaccinazioniBELVATO (ProgId Calsavio.BELVATO). Written from
    /// the class's public methods that take and return COM types (strings and booleans).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICalsavioBELVATO
    {
        string InvioVaccinazione(string xml, string username, string password);

        bool CancellaVaccinazione(string xml, string username, string password);

        string GetLotti(string codiceUsl, string aic, string codiceMwVaccino, string username, string password);

        string CertificatoVaccinale(string cfPaziente, string cfMedico, string unitaErogatrice, string password);

        string GetConvocazioni(string cfPaziente, string cfMedico, string unitaErogatrice, string nomePaziente);

        string RecuperoDatiVaccinali(string cfPaziente, string cfMedico, string unitaErogatrice, string password);

        string GetAssociazioneVaccinale(string codiceAicFarmaco);

        bool IsVaccinoInviabile(string codiceAicFarmaco);
    }
}
