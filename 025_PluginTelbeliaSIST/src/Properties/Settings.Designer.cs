namespace Plugin_Telbelia_SIST.Properties
{
    /// <summary>The plug-in's user settings (not in the part): LockService stops DoWork from touching the queue.</summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LockService
        {
            get { return ((bool)(this["LockService"])); }
            set { this["LockService"] = value; }
        }
    }
}
