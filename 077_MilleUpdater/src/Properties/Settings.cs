namespace MilleUpdater.Properties {

    /// <summary>
    /// The options WSettings reads and saves that the generated Settings.Designer.cs (an older
    /// version) lacks.
    /// </summary>
    internal sealed partial class Settings {

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutomaticUpdateEnabled {
            get { return ((bool)(this["AutomaticUpdateEnabled"])); }
            set { this["AutomaticUpdateEnabled"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool notify_by_mail {
            get { return ((bool)(this["notify_by_mail"])); }
            set { this["notify_by_mail"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string email_address {
            get { return ((string)(this["email_address"])); }
            set { this["email_address"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool notify_update_avaible {
            get { return ((bool)(this["notify_update_avaible"])); }
            set { this["notify_update_avaible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool notify_license_due {
            get { return ((bool)(this["notify_license_due"])); }
            set { this["notify_license_due"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool notify_license_expired {
            get { return ((bool)(this["notify_license_expired"])); }
            set { this["notify_license_expired"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool notify_license_renewed {
            get { return ((bool)(this["notify_license_renewed"])); }
            set { this["notify_license_renewed"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool notify_always {
            get { return ((bool)(this["notify_always"])); }
            set { this["notify_always"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool verify_at_startup {
            get { return ((bool)(this["verify_at_startup"])); }
            set { this["verify_at_startup"] = value; }
        }
    }
}
