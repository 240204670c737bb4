/*
 * Immutable pair of a printer setting id and its value, both fixed by the constructor and exposed
 * read-only.
 */
namespace Elvetia.NORVATEC.Gate
{
    public class PrintersSettings
    {
        public string Id
        {
            get { return _id; }
        }

        public string Value
        {
            get { return _value; }
        }

        string _id = string.Empty;
        string _value = string.Empty;

        public PrintersSettings(string id, string value)
        {
            _id = id;
            _value = value;
        }
    }
}
