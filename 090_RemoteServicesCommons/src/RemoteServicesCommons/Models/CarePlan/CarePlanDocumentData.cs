/*
 * Plain string holder; JsonData keeps its payload as text, not as a parsed object.
 */
namespace RemoteServicesCommons.Models.CarePlan
{
    public class CarePlanDocumentData
    {
        public string ProtocolNumber { get; set; }
        public string Type { get; set; }
        public string Root { get; set; }
        public string JsonData { get; set; }
    }
}
