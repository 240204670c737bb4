/*
 * A contact value tagged with a type enum and a use enum.
 */
namespace RemoteServicesCommons.Models
{
    //structures
    public class ContactPoint
    {
        public string Value { get; set; }
        public ContactPointType Type { get; set; }
        public ContactPointUse Use { get; set; }
    }
}
