namespace Elvetia.NORVATEC.Gate.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.6.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/DemRicettaPrescrittoServicesWeb/services/demAnnullaPrescritto")]
        public string DEMAT_EVRALIA_AnnullaDematServiceRefernce_demAnnullaPrescritto {
            get {
                return ((string)(this["DEMAT_EVRALIA_AnnullaDematServiceRefernce_demAnnullaPrescritto"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:9080/DemRicettaPrescrittoServicesWeb/services/demVisualizzaPresci" +
            "ritto")]
        public string DEMAT_EVRALIA_VisualizzaDematServiceReference_demVisualizzaPrescritto {
            get {
                return ((string)(this["DEMAT_EVRALIA_VisualizzaDematServiceReference_demVisualizzaPrescritto"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://test-dem.example/sap-dema/services/demInvioPrescritto")]
        public string DEMAT_EVRALIA_InvioDematServiceReference_InvioPrescrittoService {
            get {
                return ((string)(this["DEMAT_EVRALIA_InvioDematServiceReference_InvioPrescrittoService"]));
            }
        }
    }
}
