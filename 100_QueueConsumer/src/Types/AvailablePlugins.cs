#region Using Directives

using System.Collections;

#endregion

namespace QueueConsumer.Types
{
    /// <summary>
    /// A collection for holding all available plugins in the system.
    /// </summary>
    public class AvailablePlugins : CollectionBase
    {
        /// <summary>
        /// Add a plugin to the collection
        /// </summary>
        /// <param name="pluginToAdd">Plugin to add to the collection</param>
        public void Add(AvailablePlugin pluginToAdd)
        {
            //Add the plugin discovered above to our collection of 
            //AvailablePlugins
            List.Add(pluginToAdd);
        }

        /// <summary>
        /// Remove a plugin from the collection.
        /// </summary>
        /// <param name="pluginToRemove">plugin to remove</param>
        public void Remove(AvailablePlugin pluginToRemove)
        {
            //Basically removes the plugin sent as an argument to this method from our
            //collection.
            List.Remove(pluginToRemove);
        }

        /// <summary>
        /// Finds a plugin based on the name or the path of the plugin
        /// </summary>
        /// <param name="pluginNameOrPath">name of the plugin or the plugin path</param>
        public AvailablePlugin Find(string pluginNameOrPath)
        {
            // Stays null when nothing matches or the collection is empty.
            AvailablePlugin oSelectedPlugin = null;

            //Go through our collection in search of the plugin
            foreach (AvailablePlugin oPlugin in List)
            {
                //Either we find the plugin matching the name or the path
                if (oPlugin.Instance.Name.Equals(pluginNameOrPath) ||
                    oPlugin.AssemblyPath.Equals(pluginNameOrPath))
                {
                    //Break and return the value in the foreach loop
                    oSelectedPlugin = oPlugin;
                    // The first match wins. A name shared by several plugins, or a path shared by
                    // plugins from one assembly, only returns the earliest entry added.
                    break;
                }
            }

            return oSelectedPlugin;
        }
    }
}
