using Elvetia.Millewin.Contract;

namespace Elvetia.LottiNre
{
    /// <summary>
    /// The typed nation-scope settings read that LottiNreManager.GetInfoErrore calls: the value
    /// stored under subKey/key, or the type's default when it is missing or of another type.
    /// </summary>
    internal static class PropertiesManagerExtensions
    {
        public static T getResourceForNation<T>(this IPropertiesManager propertiesManager, string subKey, string key)
        {
            object value = propertiesManager.getResourceForNation(subKey, key);
            return value is T typed ? typed : default(T);
        }
    }
}
