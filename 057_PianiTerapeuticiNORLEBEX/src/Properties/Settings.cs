// Added: the plug-in's settings class (Properties.Settings), which is missing; it holds the one
// setting the view service client reads: its built-in address, the one the plug-in also names.
namespace PianiTerapeutici_NORLEBEX.Properties {

    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase {

        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.ApplicationScopedSettingAttribute()]
        [System.Configuration.SpecialSettingAttribute(System.Configuration.SpecialSetting.WebServiceUrl)]
        [System.Configuration.DefaultSettingValueAttribute("https://dem.sanita.norlebex.it/pianiterapeutici/visualizzazionePianoTerapeuticoAifaSecure")]
        public string PianiTerapeutici_NORLEBEX_ptServiceVisualizza_visualizzazionePianoTerapeuticoAifa_v1_0 {
            get {
                return ((string)(this["PianiTerapeutici_NORLEBEX_ptServiceVisualizza_visualizzazionePianoTerapeuticoAifa_v1_0"]));
            }
        }
    }
}
