namespace FSEINI.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.1.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/FseInsServicesWeb/services/fseRecuperoInformativa"), global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string FSEINI_fseRecuperoInformativa_fseRecuperoInformativa
        {
            get
            {
                return ((string)(this[StringResources.SettingKeys.GetString(1279191091 ^ 1279173943)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/FseInsServicesWeb/services/fseStatoConsensi"), global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string FSEINI_fseStatoConsensi_fseStatoConsensi
        {
            get
            {
                return ((string)(this[StringResources.SettingKeys.GetString(-628187111 >> 5 ^ -19646352)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/FseInsServicesWeb/services/fseComunicazioneConsensi"), global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string FSEINI_fseComunicazioneConsensi_fseComunicazioneConsensi
        {
            get
            {
                return ((string)(this[StringResources.SettingKeys.GetString(1215710496 >> 5 ^ 38010861)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/FseInsServicesWeb/services/fseComunicazioneMetadati"), global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string FSEINI_fseComunicazioneMetadati_fseComunicazioneMetadati
        {
            get
            {
                return ((string)(this[StringResources.SettingKeys.GetString(~46429108 ^ -46415245)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/FseInsServicesWeb/services/fseRicercaDocumenti"), global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string FSEINI_fseRicercaDocumenti_fseRicercaDocumenti
        {
            get
            {
                return ((string)(this[StringResources.SettingKeys.GetString(151726977 >> 1 ^ 75881324)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/FseInsServicesWeb/services/fseRecuperoDocumento"), global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string FSEINI_fseRecuperoDocumento_fseRecuperoDocumento
        {
            get
            {
                return ((string)(this[StringResources.SettingKeys.GetString(950120675 ^ 950140911)]));
            }
        }
    }
}
