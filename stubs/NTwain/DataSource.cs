// Plain stand-in for NTwain's TWAIN data source (a scanner device, not available here).
namespace NTwain
{
    public class DataSource
    {
        public string Name { get; set; }
    }
}
