namespace Plugin_Lanvedor_Medir.Properties
{
    /// <summary>The plug-in's user settings (not in the part; written from Plugin's calls): the service lock.</summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("False")]
        public bool LockService
        {
            get { return (bool)this["LockService"]; }
            set { this["LockService"] = value; }
        }
    }
}
