namespace Elvetia.NORVATEC.Gate.Properties
{
    /// <summary>The service references' default addresses (the send ones are overridden by the registry's DEMAT_NORLEBEX_URL).</summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("https://pec.regione.norlebex.it/demservizi/invokeListenerService")]
        public string DEMAT_NORLEBEX_demInvioPrescrittoWebReference_inboundGatewayInvioPrescrittoService_v1_0 => (string)this[nameof(DEMAT_NORLEBEX_demInvioPrescrittoWebReference_inboundGatewayInvioPrescrittoService_v1_0)];

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("https://pec.regione.norlebex.it/demservizi/invokeListenerRicetteBianche")]
        public string DEMAT_NORLEBEX_demInvioPrescrittoNSSNWebReference_invioPrescrittoRicettaBianca => (string)this[nameof(DEMAT_NORLEBEX_demInvioPrescrittoNSSNWebReference_invioPrescrittoRicettaBianca)];

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("https://pec.regione.norlebex.it/demservizi/invokePrintService")]
        public string DEMAT_NORLEBEX_demVisualizzaPrescrittoWebReference_inboundGatewayVisualizzaPrescrittoService_v1_0 => (string)this[nameof(DEMAT_NORLEBEX_demVisualizzaPrescrittoWebReference_inboundGatewayVisualizzaPrescrittoService_v1_0)];

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("https://pec.regione.norlebex.it/demservizi/invokeListenerRicetteBianche")]
        public string DEMAT_NORLEBEX_demVisualizzaPrescrittoNSSNWebReference_visualizzaPrescrittoRicettaBianca => (string)this[nameof(DEMAT_NORLEBEX_demVisualizzaPrescrittoNSSNWebReference_visualizzaPrescrittoRicettaBianca)];
    }
}
