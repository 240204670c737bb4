// COM interface of the PridaLixCom component: the methods the host program calls on it (the class's
// public methods and its two explicit members). Missing from the repo; written from the class.

using Beans;
using Elvetia.NORVATEC.Contract;
using System.Runtime.InteropServices;

namespace PridaLix
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPridaLix
    {
        bool Login(string codiceFiscaleMedico, string codiceRegionaleMedico, string codiceAsl);
        void Firma(string pathDocumento, string serialNumberCertFirma = null, string pinSmartCard = null);
        string GetListaAssistitiMedico(string dataRiferimento);
        string GetAssistibili(string codiceFiscale, string codSanitario, string nome, string cognome, string dataNascita);
        string GetListaEsenti(string par);
        string GetAssistibileInAnagrafe(string dataRiferimento, string codiceAssistito);
        string ChkPrescrizione(
            enTipologiaPrescrizione tipologia,
            string dataPrescrizione,
            string codiceIdentificativoAssistito,
            string codEsenzione,
            bool prescrizioneCiclica,
            string codiceMedicoPrescrittore,
            string identificativoRicetta = null,
            string iup = null,
            string codiceMedicoSostituito = null,
            string annotazione = null,
            string codBranca = null,
            string relazioneRicovero = null,
            string richiestaRicovero = null,
            string assistitoCodNazionaleAslResidenza = null,
            string assistitoCognome = null,
            string assistitoNome = null,
            string assistitoDataNascita = null,
            string assistitoNomeComuneResidenza = null,
            string assistitoSesso = null,
            string assistitoCodSanitarioAssFuoriAnag = null,
            string prestazioni = null);
        string GetListaScelteRevoche(string dataInizioPeriodo, string dataFinePeriodo);
        string InvioPatientSummary(string documento, string codiceFiscaleAssistito, string codiceFiscaleMedico, string codiceLoincDocumento, bool oscuramento, bool tutela);
        string SetAnnullaPrescrizione(string iup);
        string GetPrescrizioniIdentificate(string codiceFiscaleAssistito, string dataDa, string dataA);
        string GetPrescrizioneIdentificata(string codiceFiscaleAssistito, string iup);
        string GetStatoPrescrizione(string codiceFiscaleAssistito, string iup);
        string GetStatoPrescrizioneNSSN(string codiceFiscaleAssistito, string nrbe);
        string GetNreRichiestaLotto();
        string ImpostaConsensiPrivacy(string codiceFiscaleAssistito, string codiceTutore, string alimentazione, string consultazione, string pregresso, string tipoPersonaRiferimento);
        string GetTranscodeAgreement(string value);
        string GetTranscodeBranca(string branca);
        void Stop();
        string GeneraIupOffline(string codicePrescrittore);
        string GetConsensiPrivacy(string xmlDati);
        string GetConsenso(string consenso);
        string Notification(string evento, string datiXml, string custom);
        string QueryDocument(string codiceFiscaleAssistito, string dalData, string alData);
        string RetrieveDocument(string codiceFiscaleAssistito, string id, string tipo);
        string InvioVaccinazione(string xml);
        string GetVaccineExt(Vaccino vac);
        string CancellaVaccinazione(string xml);
        bool ImportaFileVaccinazioni(string filenameExcel, string fnXsltSarvToMw, string downloadDir, bool silent, out string errorMessage);
    }

    /// <summary>Synchronisation state of a vaccination sent to the regional registry.</summary>
    public enum enStati
    {
        Inserita,
        Modificata,
        Sincronizzata,
        AnnullataRete
    }

    /// <summary>A vaccination as sent to the regional registry, with its outcome.</summary>
    public class ImmunizationView
    {
        public string Id { get; set; }
        public bool DaInviare { get; set; }
        public enStati StatoVaccino { get; set; }
        public string Stato { get; set; }
        public bool InErrore { get; set; }
        public string Errore { get; set; }
        public string Error { get; set; }
    }
}
