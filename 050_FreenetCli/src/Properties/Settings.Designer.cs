namespace FreenetCli.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.11.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<freenet>\r\n  <header>\r\n    <versione>1.0</versione>\r\n    <cfrichiedente>{0}</cfri" +
            "chiedente>\r\n    <chiave>{1}</chiave>\r\n    <cfdestinazione>{2}</cfdestinazione" +
            ">\r\n    <metodo>{3}</metodo>\r\n    <parametri>\r\n      <codicefiscale>{4}</codicefisca" +
            "le>\r\n      <tessera>{5}</tessera>\r\n      <cognome>{6}</cognome>\r\n      <nome>{7" +
            "}</nome>\r\n    </parametri>\r\n  </header>\r\n</freenet>")]
        public string xmltemplatecerca {
            get {
                return ((string)(this["xmltemplatecerca"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<freenet>\r\n  <header>\r\n  <versione>1.0</versione>\r\n    <cfrichiedente>{0}</cfri" +
            "chiedente>\r\n    <cfdestinazione>{1}</cfdestinazione>\r\n    <metodo>{2}</metodo>\r\n" +
            "    <parametri>\r\n      <idcartella>{3}</idcartella>\r\n    </parametri>\r\n  </header>" +
            "\r\n</freenet>")]
        public string xmltemplatecarica {
            get {
                return ((string)(this["xmltemplatecarica"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<DatiImportazione>\r\n\t<datatime_acquisizione_cartella>{0}</datatime_acquisizione_cartella>\r\n\t<indirizzoServer>{1}</indirizzoServer>\r\n\t<idCartella>{2}</idCartella>\r\n\t<cfTitolareRemoto>{3}</cfTitolareRemoto>\r\n\t<versione>{4}</versione>\r\n</DatiImportazione>")]
        public string xmltemplateimmagine {
            get {
                return ((string)(this["xmltemplateimmagine"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("    <trascod codice=\"tipo_codice\">\r\n      <transco codice_es=\"sole\" descr" +
            "=\"Medico 2000 Sole\" codice_mw=\"REF_080000\"></transco>\r\n    </trascod>")]
        public string trascod {
            get {
                return ((string)(this["trascod"]));
            }
            set {
                this["trascod"] = value;
            }
        }
    }
}
