using Elvetia.Millewin.Contract;

namespace HealthBook
{
    /// <summary>The two-value setting look-up SalutePersonale calls: the region value with no region given.</summary>
    internal static class PropertiesManagerExtensions
    {
        public static object getResourceForRegion(this IPropertiesManager manager, string subKey, string key)
        {
            return manager.getResourceForRegion(subKey, key, null);
        }
    }
}
