/*
 * Holds the printer section of the configuration. It keeps a list of printers and a name-to-text
 * map of the section's other child elements, and Configurazione.DecodeStampanti fills both.
 */
using System.Collections.Generic;

namespace Elvetia.NORVATEC.Dao.ConfigManager
{
    public class ConfigStampanti
    {
        private List<Stampante> _stampanti=new List<Stampante>();
        private Dictionary<string, string> _properties=new Dictionary<string,string>();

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
