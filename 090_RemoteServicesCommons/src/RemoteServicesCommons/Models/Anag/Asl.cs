/*
 * Plain data holder for an Asl record: a code plus region, county and district strings.
 */
namespace RemoteServicesCommons.Models.Anag
{
    public class Asl
    {
        public string Code { get; set; }
        public string RegionCode { get; set; }
        public string County { get; set; }
        public string District { get; set; }
        public string AslDistrict { get; set; }
    }
}
