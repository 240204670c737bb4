/*
 * Describes one plugin and whether it is enabled. Name, description, license name and id are fixed
 * by the constructor and have only getters. Enabled can be changed later.
 */
namespace Beans
{
    /// <summary>
    /// Info su i plugin abilitati
    /// </summary>
    public class PluginInfo
    {
        public PluginInfo(string name, bool enabled, string descrizione, string license_name, int plugin_id)
        {
            // Arguments are stored unchecked, so a null string argument overrides the field's
            // empty-string default.
            _name = name;
            _enabled = enabled;
            _descrizione = descrizione;
            _license_name = license_name;
            _plugin_id = plugin_id;
        }

        /// <summary>
        /// Enabled is the only property with a setter, so the state can be toggled without
        /// rebuilding the object.
        /// </summary>
        private bool _enabled;
        public bool Enabled
        {
            get { return this._enabled; }
            set { this._enabled = value; }
        }

        private string _name = string.Empty;
        public string Name
        {
            get { return this._name; }
        }

        private string _descrizione = string.Empty;
        public string Descrizione
        {
            get { return this._descrizione; }
        }

        private string _license_name = string.Empty;
        public string LicenseName
        {
            get { return this._license_name; }
        }

        private int _plugin_id;
        public int PluginId
        {
            get { return this._plugin_id; }
        }
    }
}
