/*
 * Declares the COM-visible contract for a health record client; each operation takes and returns
 * plain strings, with a few bool flags, and Start and Stop are the only void members.
 */
using System.Collections.Concurrent;
using System.Windows.Forms;
using Millewin.Contract;
using System.Runtime.InteropServices;

namespace App.HealthRecord
{
    /// <summary>
    /// A dual interface can be called both through IDispatch late binding, as scripting clients do,
    /// and through the early-bound vtable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface IHealthRecordClient
    {
        void Start();
        void Stop();
        /// <summary>
        /// The password defaults to null, so callers may pass only the user id.
        /// </summary>
        string Login(string userId, string password = null);
        string identifyPatient(string patientData);
        string RegistraDocumento(string documentData);
        string GetCodiceRegionale(string patientData);
        string Firma(string documentData, string pin = null);
        string GetIUD(string documentData);
        string RecuperaDocumentiDaIndice(string patientId, string documentType, string dateFrom, string dateTo, string status, string author, bool includeAll);
        string RecuperaDocumentoPerIUD(string documentUid);
        string RecuperaDocumentoDaRepository(string patientId, string documentUid, string repositoryId, string homeCommunityId, string mimeType, bool decode);
        string RecuperaNotifiche(string dateFrom, string dateTo);
        string RegistraAssunzioneResponsabilita(string requestData);
        string EsitoAnaliticoInvii(string dateFrom, string dateTo);
        /// <summary>
        /// This is the only member that returns a bool instead of a string.
        /// </summary>
        bool VerificaSmartCard();
        string GetStatoFSE(string patientId, string requestData);
    }
}
