using System;
using System.Runtime.InteropServices;

namespace Jalvebex.FSE
{
    /// <summary>
    /// COM interface of Jalvebex.FSE (JalvebexVaccinazioni's [ComDefaultInterface]): the
    /// vaccination operations the host calls, as JalvebexVaccinazioni declares them.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJalvebexVaccini
    {
        string InvioVaccinazione(String xml, string username, string password);

        string NuovaVaccinazioneCore(string cfPaziente, string idInoculatore, string idTitolare, string aicFarmaco, string esecuzione, string comuneSomministrazione, string fornitoDaAsl, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid);

        bool CancellaVaccinazione(string xml, string username, string password);

        string GetLotti(string codiceUsl, string aic, string codiceMwVaccino, string username, string password);

        string CertificatoVaccinale(string cfPaziente, string cfMedico, string unitaErogatrice, string password);

        string GetConvocazioni(string cfPaziente, string cfMedico, string unitaErogatrice, string nomePaziente);

        string RecuperoDatiVaccinali(string cfPaziente, string cfMedico, string unitaErogatrice, string password);

        bool IsVaccinoInviabile(string codiceAicFarmaco);
    }
}
