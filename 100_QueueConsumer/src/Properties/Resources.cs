using System.Drawing;
using System.Resources;

namespace QueueConsumer.Properties
{
    /// <summary>
    /// The program's resources (Properties/Resources.resx): the tray icons a plugin asks for by
    /// name (CHANGE_ICON|name). The icon files are not in the repo, so the resources hold none and
    /// the tray keeps the default icon.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("QueueConsumer.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Icon queueConsumerIcon
        {
            get { return (Icon)ResourceManager.GetObject("queueConsumerIcon"); }
        }
    }
}
