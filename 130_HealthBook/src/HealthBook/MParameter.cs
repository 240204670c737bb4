using RestSharp;

namespace HealthBook
{
    /// <summary>One request parameter of the calendar service calls (MilleCalendar_Service.MakeGetRequest): name, value and RestSharp kind.</summary>
    public class MParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public ParameterType Type { get; set; }
    }
}
