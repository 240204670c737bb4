namespace Flussi59BisCom.Properties
{
    /// <summary>
    /// Added: the assembly's settings, of which the PDTA check reads its error texts. The values
    /// come from the host's config (applicationSettings, Flussi59BisCom.Properties.Settings); they
    /// are empty when none is set.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string PDTA_ERR_FORMATONUM => (string)this[nameof(PDTA_ERR_FORMATONUM)];

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string PDTA_ERR_VALORENONAMMESSO => (string)this[nameof(PDTA_ERR_VALORENONAMMESSO)];

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string PDTA_ERR_FUNDUSEMPTY => (string)this[nameof(PDTA_ERR_FUNDUSEMPTY)];

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string PDTA_ERR_FUNDUSNOTDONE => (string)this[nameof(PDTA_ERR_FUNDUSNOTDONE)];
    }
}
