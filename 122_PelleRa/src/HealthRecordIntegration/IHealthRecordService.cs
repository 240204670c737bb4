/*
 * Declares a COM contract that clients bind to late through IDispatch. Every member takes plain
 * string arguments, plus one int, and most return a string. All members except Login take the
 * caller's user and password themselves, so the contract itself keeps no session between calls.
 */
using System.Runtime.InteropServices;

namespace HealthRecordIntegration
{
    /// <summary>
    /// With InterfaceIsIDispatch, COM clients resolve members by name at run time, so renaming a
    /// member or a parameter breaks existing callers.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IHealthRecordService
    {
        string AcquisizioneLotti(string user, string password, string ssn, string tipolotto, string lotto, string ee);
        string ElencoAnaliticoEsitoRicette(string user, string password, string ssn, string tipo, string inizio, string fine);
        string ElencoSintenticoStatoInvii(string user, string password, string ssn, string data, string ee, string sss);
        string Login(string user, string password);
        /// <summary>
        /// tipologiaProfessionista is an int here, while the similar professional-type parameters
        /// on FSE_GetEntry and FSE_GetContenutoDocumento are strings.
        /// </summary>
        string AnagraficheService(string user, string password, string codiceAzienda, string codiceRegione, int tipologiaProfessionista, string dataOraRichiesta, string nome, string cognome, string cf);
        string InvioPatientSummary(string fileCodificato, string nomeFileFirmato, string nomeFileOriginale, string mediaType, string user, string password, string idRegAss, string ruolo, string codRep);
        /// <summary>
        /// This returns nothing, so callers get no result value back from this check.
        /// </summary>
        void VerificaSostituto(string user, string password, string cfProfessionista, string cfPaziente);
        string FSE_GetEntry(string user, string password, string codiceOrganizzazione, string cfPaziente, string tipoProfessionista, string cfProfessionista, string chiaveCifratura, string responseCode);
        string FSE_GetContenutoDocumento(string user, string password, string codiceOrganizzazione, string cfProfessionista, string tipologiaProfessionista, string identificativoDocumento, string patientFiscalCode, string issuingOrganization, string attachmentContent, string attachmentUrl, string dataRichiesta);
    }
}
