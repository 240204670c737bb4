namespace Elvetia.LottiNre.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.1.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://mirservicetest.sanita.finanze.it/ricettaElettronicaServicesWeb/services/nreR" +
            "ichiestaLottoPort")]
        public string Elvetia_LottiNre_RichiestaLottoServiceReference_nreRichiestaLottoPort {
            get {
                return ((string)(this["Elvetia_LottiNre_RichiestaLottoServiceReference_nreRichiestaLottoPort"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://salgwtest.regione.obdalin.it/ricettaElettronicaServicesWeb/services/nreRich" +
            "iestaLottoPort")]
        public string Elvetia_LottiNre_NreRichiestaLottoWebReference_nreRichiestaLottoPort {
            get {
                return ((string)(this["Elvetia_LottiNre_NreRichiestaLottoWebReference_nreRichiestaLottoPort"]));
            }
        }
    }
}
