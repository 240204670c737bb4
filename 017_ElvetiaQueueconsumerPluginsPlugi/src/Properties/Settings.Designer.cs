namespace Elvetia.Queueconsumer.Plugins.Plugin_VENETO.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.1.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LockService {
            get {
                return ((bool)(this["LockService"]));
            }
            set {
                this["LockService"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool trace_response_history {
            get {
                return ((bool)(this["trace_response_history"]));
            }
            set {
                this["trace_response_history"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("30000")]
        public int short_interval_check_queue {
            get {
                return ((int)(this["short_interval_check_queue"]));
            }
            set {
                this["short_interval_check_queue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("60000")]
        public int long_interval_check_queue {
            get {
                return ((int)(this["long_interval_check_queue"]));
            }
            set {
                this["long_interval_check_queue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("1000")]
        public int p_interval_delay {
            get {
                return ((int)(this["p_interval_delay"]));
            }
            set {
                this["p_interval_delay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("5")]
        public int p_interval_iteration {
            get {
                return ((int)(this["p_interval_iteration"]));
            }
            set {
                this["p_interval_iteration"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool show_plugin_settings {
            get {
                return ((bool)(this["show_plugin_settings"]));
            }
            set {
                this["show_plugin_settings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("25")]
        public int login_after_m {
            get {
                return ((int)(this["login_after_m"]));
            }
            set {
                this["login_after_m"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue("5")]
        public int max_falilure_valid {
            get {
                return ((int)(this["max_falilure_valid"]));
            }
            set {
                this["max_falilure_valid"] = value;
            }
        }
    }
}
