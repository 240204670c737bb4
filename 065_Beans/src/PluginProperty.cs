/*
 * Read-only string key/value pair fixed at construction. Neither property has a setter, so a
 * different value needs a new instance.
 */
namespace Beans
{
    public class PluginProperty
    {
        public PluginProperty(string key, string value)
        {
            _key = key;
            _value = value;
        }

        private string _key = string.Empty;
        public string Key
        {
            get { return this._key; }
        }

        private string _value = string.Empty;
        public string Value
        {
            get { return this._value; }
        }
    }
}
