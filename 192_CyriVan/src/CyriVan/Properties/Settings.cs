// Missing from the part: the settings class of the riceviPip web reference. Its default address is
// not in the code; SAL59BisSender sets Url from its own setting.
namespace CyriVan.Properties
{
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = new Settings();

        [System.Configuration.ApplicationScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string CyriVan_RiceviPipWebReference_RiceviPipService { get { return (string)this["CyriVan_RiceviPipWebReference_RiceviPipService"]; } }
    }
}
