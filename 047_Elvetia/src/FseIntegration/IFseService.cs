/*
 * Declares a COM-exposed contract. Apart from Start, Stop and VerificaSmartCard, every operation
 * takes a JSON configuration or search string and returns a string, so callers exchange serialized
 * text rather than typed objects.
 */
using System.Runtime.InteropServices;

namespace FseIntegration
{
    /// <summary>
    /// A dual interface lets COM clients call members through early-bound vtable calls or
    /// late-bound IDispatch.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    internal interface IFseService
    {

        void Start();

        void Stop();

        /// <summary>
        /// The second argument defaults to null, so callers may omit it.
        /// </summary>
        string Login(string JSONConfiguration, string json = null);

        string identifyPatient(string JSONRicercaPaziente);

        string RegistraDocumento(string JSONConfiguration);

        string GetCodiceRegionale(string JSONConfiguration);

        string Firma(string JSONConfiguration, string json = null);

        string GetIUD(string JSONConfiguration);

        /// <summary>
        /// Search filters arrive as separate arguments, with date bounds passed as text rather than
        /// DateTime.
        /// </summary>
        string RecuperaDocumentiDaIndice(string JSONConfiguration, string CodiceRegionale, string servizioTSAmbito, string dateFrom, string dateTo, string language, bool convertBase64Documents);

        string RecuperaDocumentoPerIUD(string JSONConfiguration);

        string RecuperaDocumentoDaRepository(string JSONConfiguration, string homeCommunityId, string repositoryUniqueId, string documentUniqueId, string servizioTSAmbito, bool convertBase64Documents);

        string RecuperaNotifiche(string JSONConfiguration, string notifica);

        string RegistraAssunzioneResponsabilita(string JSONConfiguration);

        string EsitoAnaliticoInvii(string JSONConfiguration, string codicePresa);

        bool VerificaSmartCard();

        string GetStatoFSE(string JSONConfiguration, string refresh);

    }
}
