/*
 * Plain holder of five string codes; Patient uses it for both BelongingAsl and AssistanceAsl.
 */
namespace RemoteServicesCommons.Models
{
    //structures
    public class Asl
    {
        public string Code { get; set; }
        public string RegionCode { get; set; }
        public string County { get; set; }
        public string District { get; set; }
        public string AslDistrict { get; set; }
    }
}
