/*
 * A single string key/value pair; Person holds a list of them.
 */
namespace RemoteServicesCommons.Models
{
    public class ExtraInfo
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
