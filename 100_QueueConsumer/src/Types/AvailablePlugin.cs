#region Using Directives

using Elvetia.Queue.Consumer;

#endregion

namespace QueueConsumer.Types
{
    /// <summary>
    /// A plugin found by PluginServices: the created instance and the assembly file it came from.
    /// </summary>
    public class AvailablePlugin
    {
        public IQueuePlugin Instance { get; set; }

        public string AssemblyPath { get; set; }
    }
}
