/*
 * Declares the plugin's user-scoped settings as typed properties. Each is stored through the
 * ApplicationSettingsBase indexer under a key equal to its property name and starts from its
 * DefaultSettingValue text until a saved value exists. Plugin reads and writes LockService through
 * the shared Settings.Default instance.
 */
namespace Elvetia.Queueconsumer.Plugins.Plugin_X1V1_JALVEBEX.Properties
{
    using System.Configuration;
    using System.Diagnostics;

    internal sealed partial class Settings
    {
        /// <summary>
        /// Settings.Default is built with this constructor and then wrapped by Synchronized, so
        /// callers share one synchronized instance.
        /// </summary>
        public Settings()
        {
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        [DebuggerNonUserCode]
        public bool show_plugin_settings
        {
            get
            {
                // The indexer returns object, so the cast unboxes it; the string key must match
                // the property name, which is the name the setting is registered under.
                return (bool) base["show_plugin_settings"];
            }
            set
            {
                base["show_plugin_settings"] = value;
            }
        }

        /// <summary>
        /// The default text is converted to int when no value is saved; the setter performs no
        /// range check, so zero or negative values are kept as given.
        /// </summary>
        [DefaultSettingValue("30000"), UserScopedSetting, DebuggerNonUserCode]
        public int short_interval_check_queue
        {
            get
            {
                return (int) base["short_interval_check_queue"];
            }
            set
            {
                base["short_interval_check_queue"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("60000")]
        public int long_interval_check_queue
        {
            get
            {
                return (int) base["long_interval_check_queue"];
            }
            set
            {
                base["long_interval_check_queue"] = value;
            }
        }

        [DefaultSettingValue("1000"), UserScopedSetting, DebuggerNonUserCode]
        public int p_interval_delay
        {
            get
            {
                return (int) base["p_interval_delay"];
            }
            set
            {
                base["p_interval_delay"] = value;
            }
        }

        [DefaultSettingValue("5"), DebuggerNonUserCode, UserScopedSetting]
        public int p_interval_iteration
        {
            get
            {
                return (int) base["p_interval_iteration"];
            }
            set
            {
                base["p_interval_iteration"] = value;
            }
        }

        [DefaultSettingValue("False"), UserScopedSetting, DebuggerNonUserCode]
        public bool LockService
        {
            get
            {
                // Uses this[...] where the other properties use base[...]; both reach the same
                // ApplicationSettingsBase indexer, since this class declares none of its own.
                return (bool) this["LockService"];
            }
            set
            {
                this["LockService"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool trace_response_history
        {
            get
            {
                return (bool) base["trace_response_history"];
            }
            set
            {
                base["trace_response_history"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("5")]
        public int max_falilure_valid
        {
            get
            {
                // The key is the name as spelled here; renaming the property changes the key, and
                // a value saved under the old name is no longer read.
                return (int) base["max_falilure_valid"];
            }
            set
            {
                base["max_falilure_valid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("25"), DebuggerNonUserCode]
        public int login_after_m
        {
            get
            {
                return (int) base["login_after_m"];
            }
            set
            {
                base["login_after_m"] = value;
            }
        }
    }
}
