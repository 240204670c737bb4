/*
 * Holds the read-only endpoint addresses of three SOAP services, each read from the application
 * configuration or from its default attribute. All reads go through one shared, synchronized
 * instance.
 */
#pragma warning disable 1591

namespace Elvetia.NORVATEC.Gate.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.6.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// One instance is created when the type is first used. Synchronized wraps it so that reads
        /// from several threads are locked.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application-scoped settings have no setter, so changing the value at runtime is not
        /// possible; it must change in the configuration file.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://dem-test.example/DemRicettaPrescrittoServicesWeb/services/demAnnul" +
            "laPrescritto")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DEMAT_OBDALIN_SalAnnullaDematWebReference_demAnnullaPrescritto {
            get {
                return ((string)(this["DEMAT_OBDALIN_SalAnnullaDematWebReference_demAnnullaPrescritto"]));
            }
        }
        
        /// <summary>
        /// The default names the local host on a port of 1024 or higher. The
        /// demVisualizzaPrescritto constructor therefore switches on UseDefaultCredentials when
        /// this default is used.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8080/DemRicettaPrescrittoServicesWeb/services/demVisualizzaPrescri" +
            "tto")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DEMAT_OBDALIN_VisualizzaDematServiceReference_demVisualizzaPrescritto {
            get {
                // The indexer key must match the property name exactly, or the lookup fails.
                return ((string)(this["DEMAT_OBDALIN_VisualizzaDematServiceReference_demVisualizzaPrescritto"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://dem-test.example/DemRicettaPrescrittoServicesWeb/services/demInvioP" +
            "rescritto")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DEMAT_OBDALIN_SalInvioDematWebReference_demInvioPrescritto {
            get {
                // The value comes back as an object and is cast to string here.
                return ((string)(this["DEMAT_OBDALIN_SalInvioDematWebReference_demInvioPrescritto"]));
            }
        }
    }
}
