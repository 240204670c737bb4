namespace SistemaTS_Guarigione.Properties
{
    /// <summary>
    /// The project's settings (the generated Settings.Designer.cs is not in the repo): the address
    /// of the list service that the other version of its proxy (wsElencoCG/*.Designer.cs) reads.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("https://uri-rv-svil.example/SistemaTSWeb/ElencoCertificatiGuarigione")]
        public string SistemaTS_Guarigione_wsElencoCG_elencoCertificatiGuarigione => (string)this[nameof(SistemaTS_Guarigione_wsElencoCG_elencoCertificatiGuarigione)];
    }
}
