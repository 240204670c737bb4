/*
 * Holds one key/value pair tagged with a section name as three plain mutable strings, all null
 * until set; it has no logic of its own.
 */
namespace MilleUpdater.Services
{
    public class Tabella
    {
        private string _key;
        private string _value;
        private string _section;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Section
        {
            get { return _section; }
            set { _section = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
