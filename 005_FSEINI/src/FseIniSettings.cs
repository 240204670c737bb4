using System.Configuration;

namespace FSEINI
{
    /// <summary>
    /// The settings Core reads (written from its uses): the registry value names that override the
    /// services' addresses (under HKLM\SOFTWARE\MedicalMedic_Millewin_Config), the default
    /// addresses (Properties.Settings, whose own keys are obfuscated) and the fixed codes of the
    /// FSE-INI requests, each one overridable from the app.config appSettings of the host.
    /// </summary>
    internal static class WebserviceSettings
    {
        private static string Get(string key, string value) => ConfigurationManager.AppSettings["FSEINI." + key] ?? value;

        public static string KeyFseRecuperoInformativa => Get("KeyFseRecuperoInformativa", "FseRecuperoInformativa");
        public static string KeyFseComunicazioneConsensi => Get("KeyFseComunicazioneConsensi", "FseComunicazioneConsensi");
        public static string KeyFseStatoConsensi => Get("KeyFseStatoConsensi", "FseStatoConsensi");
        public static string KeyFseRicercaDocumenti => Get("KeyFseRicercaDocumenti", "FseRicercaDocumenti");
        public static string KeyFseRecuperoDocumenti => Get("KeyFseRecuperoDocumenti", "FseRecuperoDocumenti");
        public static string KeyFseComunicazioneMetadati => Get("KeyFseComunicazioneMetadati", "FseComunicazioneMetadati");
        public static string KeyFseRecuperoInformativaExtraction => KeyFseRecuperoInformativa + "Extraction";
        public static string KeyFseComunicazioneConsensiExtraction => KeyFseComunicazioneConsensi + "Extraction";
        public static string KeyFseStatoConsensiExtraction => KeyFseStatoConsensi + "Extraction";
        public static string KeyFseRicercaDocumentiExtraction => KeyFseRicercaDocumenti + "Extraction";
        public static string KeyFseRecuperoDocumentiExtraction => KeyFseRecuperoDocumenti + "Extraction";
        public static string KeyFseComunicazioneMetadatiExtraction => KeyFseComunicazioneMetadati + "Extraction";

        public static string fseRecuperoInformativaUri => Properties.Settings.Default.FSEINI_fseRecuperoInformativa_fseRecuperoInformativa;
        public static string fseComunicazioneConsensiUri => Properties.Settings.Default.FSEINI_fseComunicazioneConsensi_fseComunicazioneConsensi;
        public static string fseStatoConsensiUri => Properties.Settings.Default.FSEINI_fseStatoConsensi_fseStatoConsensi;
        public static string fseRicercaDocumentiUri => Properties.Settings.Default.FSEINI_fseRicercaDocumenti_fseRicercaDocumenti;
        public static string fseRecuperoDocumentiUri => Properties.Settings.Default.FSEINI_fseRecuperoDocumento_fseRecuperoDocumento;
        public static string fseComunicazioneMetadatiUri => Properties.Settings.Default.FSEINI_fseComunicazioneMetadati_fseComunicazioneMetadati;

        public static string RuoloUtente => Get("RuoloUtente", "DRS");
        public static string TipoAttivita => Get("TipoAttivita", "CREATE");
        public static string ContestoOperativo => Get("ContestoOperativo", "TREATMENT");
        public static string PresaInCarico => Get("PresaInCarico", "true");
        public static string TipoIdentificativo => Get("TipoIdentificativo", "NOSOLOGICO");
        public static string IdAssistitoConsenso => Get("IdAssistitoConsenso", "IdentificativoAssistitoConsenso");
        public static string IdGenitoreTutoreOpzionale => Get("IdGenitoreTutoreOpzionale", "IdentificativoGenitoreTutore");
        public static string CodConsensoFse => Get("CodConsensoFse", "C1");
        public static string CodConsensoDossier => Get("CodConsensoDossier", "C2");
        public static string CodConsensoApp => Get("CodConsensoApp", "C3");
        public static string ForcedExchangeFilePa => Get("ForcedExchangeFilePa", "FSEINI");
        public static string ForcedExchangeFileAction => Get("ForcedExchangeFileAction", "FseIni");
    }

    /// <summary>Activity codes under which Core's exchanges go to the debug log.</summary>
    internal static class LogConstants
    {
        public const string IPCCODATTIVITA = "IPCCODATTIVITA";
        public const string IPCCONSENSO = "IPCCONSENSO";
        public const string IPCDOCUMENTO = "IPCDOCUMENTO";
        public const string IPCMETADATO = "IPCMETADATO";
    }
}

namespace FSEINI
{
    /// <summary>Steps of an exchange: the response one picks the XML filter (index 2) of the
    /// forced-exchange file dialog.</summary>
    internal static class TransactionSteps
    {
        public const int IPCRESPONSE = 2;
    }
}
