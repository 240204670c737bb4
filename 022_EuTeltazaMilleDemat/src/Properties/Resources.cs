namespace Eu.Teltaza.MilleDemat.Properties
{
    /// <summary>
    /// The assembly's resource table (Properties.Resources of the gates), of which only the
    /// manager the gates hand to XmlEmbeddedResourcesResolver is used. Its .resx (the stylesheets'
    /// include files) is not in the repo, so every lookup falls through to the file system.
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new System.Resources.ResourceManager("Eu.Teltaza.MilleDemat.Properties.Resources", typeof(Resources).Assembly));
    }
}
