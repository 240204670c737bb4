namespace QueueConsumer
{
    /// <summary>
    /// The program's one plugin host, shared by the Monitor form and its message dispatcher.
    /// </summary>
    internal static class Global
    {
        public static PluginServices Plugins = new PluginServices();
    }
}
