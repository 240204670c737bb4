/*
 * Plain mutable record of a plugin's name, numeric id, description and license name. The single
 * constructor sets all four values, and every property can be rewritten afterwards.
 */
namespace Beans
{
    /// <summary>
    /// Definisce i parametri base di un plugin
    /// </summary>
    public class PluginBase
    {
        /// <summary>
        /// Costruttore Plugins - Possibile effettuare il caricamento tramite database
        /// </summary>
        public PluginBase(string name, int id, string descrizione, string license_name)
        {
            // Arguments are stored exactly as passed, so a null argument replaces the empty-string
            // default of its field with null.
            _name = name;
            _id = id;
            _descrizione = descrizione;
            _license_name = license_name;
        }

        private string _name = string.Empty;
        public string Name
        {
            set { this._name = value; }
            get { return this._name; }
        }

        private int _id;
        public int Id
        {
            set { this._id = value; }
            get { return this._id; }
        }

        private string _descrizione = string.Empty;
        public string Descrizione
        {
            set { this._descrizione = value; }
            get { return this._descrizione; }
        }

        private string _license_name = string.Empty;
        public string LicenseName
        {
            set { this._license_name = value; }
            get { return this._license_name; }
        }
    }
}
