namespace Utility
{
    /// <summary>An HTTP header to add to a request.</summary>
    public class Header
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
