namespace HealthBook
{
    /// <summary>A doctor's surgery as the calendar web API sends and takes it (MMGCalendarInfo.LocationCreate/LocationList, panelMedico grid columns).</summary>
    public class MilleLocation
    {
        public string id { get; set; }
        public string practitionerId { get; set; }
        public string organizationId { get; set; }
        public string organizationName { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string description { get; set; }
        public string telephone { get; set; }
        public string fax { get; set; }
    }
}
