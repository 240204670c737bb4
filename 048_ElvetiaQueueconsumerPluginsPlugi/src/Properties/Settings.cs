/*
 * Typed user-scoped settings for the plugin, backed by ApplicationSettingsBase. Each property
 * reads and writes the base indexer under its own name, and each declared default applies until a
 * saved user value exists. Default exposes one shared instance, and Plugin reads, writes and saves
 * LockService through it.
 */
namespace Elvetia.Queueconsumer.Plugins.Plugin_LAZIO_FSE.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a wrapper whose accessors are synchronized, so the single Default
        /// instance can be shared across threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Defaults to False; the Plugin lock-service methods use it, and a change survives
        /// restarts only after Save.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LockService {
            get {
                // The indexer key must match the property name exactly, and the stored value is
                // unboxed to bool, so a value of another type throws here.
                return ((bool)(this["LockService"]));
            }
            set {
                this["LockService"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool trace_response_history {
            get {
                return ((bool)(this["trace_response_history"]));
            }
            set {
                this["trace_response_history"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 30000, half of long_interval_check_queue's default of 60000.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int short_interval_check_queue {
            get {
                return ((int)(this["short_interval_check_queue"]));
            }
            set {
                this["short_interval_check_queue"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60000")]
        public int long_interval_check_queue {
            get {
                return ((int)(this["long_interval_check_queue"]));
            }
            set {
                this["long_interval_check_queue"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 1000; the paired p_interval_iteration defaults to 5.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int p_interval_delay {
            get {
                return ((int)(this["p_interval_delay"]));
            }
            set {
                this["p_interval_delay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int p_interval_iteration {
            get {
                return ((int)(this["p_interval_iteration"]));
            }
            set {
                this["p_interval_iteration"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool show_plugin_settings {
            get {
                return ((bool)(this["show_plugin_settings"]));
            }
            set {
                this["show_plugin_settings"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 25, stored as an int.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int login_after_m {
            get {
                return ((int)(this["login_after_m"]));
            }
            set {
                this["login_after_m"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 5; the indexer key repeats the property name's spelling, so renaming one
        /// without the other breaks lookup of saved values.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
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
