/*
 * Holds a printer configuration as a mutable list of Stampante entries plus string key/value
 * properties; both start empty, and the setters replace them outright, accepting null.
 */
using System.Collections.Generic;

namespace Beans.ConfigManager
{
    public class ConfigStampanti
    {
        private List<Stampante> _stampanti = new List<Stampante>();

        private Dictionary<string, string> _properties = new Dictionary<string, string>();


        public List<Stampante> Stampanti
        {
            get { return _stampanti; }
            set { _stampanti = value; }
        }

        public Dictionary<string, string> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }
    }
}
