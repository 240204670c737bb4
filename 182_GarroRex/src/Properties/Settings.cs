namespace GarroRex.Properties
{
    /// <summary>
    /// Added: the library's settings, of which the generated view proxy reads its default address.
    /// The value comes from the host's config (applicationSettings, GarroRex.Properties.Settings);
    /// it is empty when none is set.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string DEMAT_DOGE_VisualizzaDematServiceReference_demVisualizzaPrescritto => (string)this[nameof(DEMAT_DOGE_VisualizzaDematServiceReference_demVisualizzaPrescritto)];
    }
}
