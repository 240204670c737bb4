namespace PianiTerapeutici_NORLEBEX
{
    /// <summary>
    /// Added: the plug-in reads its service addresses with getResourceForRegion(group, name), a form the
    /// properties manager lacks; with no region given the value is looked up as the other forms do for a null region.
    /// </summary>
    internal static class PropertiesManagerExtensions
    {
        public static object getResourceForRegion(this Elvetia.Millewin.Contract.IPropertiesManager manager, string subKey, string key)
        {
            return manager.getResourceForRegion(subKey, key, null);
        }
    }
}
