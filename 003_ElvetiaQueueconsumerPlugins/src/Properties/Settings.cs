using System.Configuration;
using System.Diagnostics;

namespace Elvetia.Queueconsumer.Plugins.Properties
{
    // The settings PluginBASE (035) and PluginBaseX1V1 read (Settings.Designer.cs is an empty shell). Defaults follow
    // the plug-ins' own settings (intervals) and the queue's states: "S" sent, "W" failed for good, "E" retried later.
    internal sealed partial class Settings
    {
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("30000")]
        public int short_interval_check_queue { get { return (int)this["short_interval_check_queue"]; } set { this["short_interval_check_queue"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("60000")]
        public int long_interval_check_queue { get { return (int)this["long_interval_check_queue"]; } set { this["long_interval_check_queue"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1000")]
        public int p_interval_delay { get { return (int)this["p_interval_delay"]; } set { this["p_interval_delay"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("5")]
        public int p_interval_iteration { get { return (int)this["p_interval_iteration"]; } set { this["p_interval_iteration"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("25")]
        public int login_after_m { get { return (int)this["login_after_m"]; } set { this["login_after_m"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("5")]
        public int max_falilure_valid { get { return (int)this["max_falilure_valid"]; } set { this["max_falilure_valid"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool trace_response_history { get { return (bool)this["trace_response_history"]; } set { this["trace_response_history"] = value; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("X1V1")]
        public string PLUGIN_NAME { get { return (string)this["PLUGIN_NAME"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string PROJECT_ID { get { return (string)this["PROJECT_ID"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("MwToSATPE")]
        public string Xslt_Mw_to_SATPE { get { return (string)this["Xslt_Mw_to_SATPE"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("MwToSATPEF")]
        public string Xslt_Mw_to_SATPEF { get { return (string)this["Xslt_Mw_to_SATPEF"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("MwToSATCER")]
        public string Xslt_Mw_to_SATCER { get { return (string)this["Xslt_Mw_to_SATCER"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("X1V1")]
        public string FILE_PREFIX { get { return (string)this["FILE_PREFIX"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("<?xml")]
        public string prefix_open_tag { get { return (string)this["prefix_open_tag"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("ISO-8859-1")]
        public string ENCODING { get { return (string)this["ENCODING"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("S")]
        public string X1V1_QUERY_SENDED { get { return (string)this["X1V1_QUERY_SENDED"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Documento inviato")]
        public string X1V1_QUERY_SENDED_MSG { get { return (string)this["X1V1_QUERY_SENDED_MSG"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("W")]
        public string X1V1_CLIENT_ERROR { get { return (string)this["X1V1_CLIENT_ERROR"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("W")]
        public string X1V1_PWD_NOT_VALID { get { return (string)this["X1V1_PWD_NOT_VALID"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("E")]
        public string X1V1_CONNECTION_ERROR { get { return (string)this["X1V1_CONNECTION_ERROR"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("W")]
        public string BOMW_FAILURE { get { return (string)this["BOMW_FAILURE"]; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Errore nei dati del documento")]
        public string BOMW_FAILURE_MSG { get { return (string)this["BOMW_FAILURE_MSG"]; } }
    }
}
