namespace RalreDor.Properties
{
    /// <summary>
    /// The assembly's settings that the generated SyncSignService proxy reads: its default
    /// address, the signing stand-in (stubs/RalreDorServer); Init hands the real URL to the engine.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.SpecialSetting(System.Configuration.SpecialSetting.WebServiceUrl)]
        [System.Configuration.DefaultSettingValue("http://127.0.0.1:8098/SyncSign")]
        public string RalreDor_it_brinoria_valdera_ralredor_SyncSignService
        {
            get { return (string)this["RalreDor_it_brinoria_valdera_ralredor_SyncSignService"]; }
        }
    }
}
