using QueueConsumer;
using Xunit;

namespace Queue.Tests
{
    public class PluginServicesTests
    {
        [Fact]
        public void AddingAPluginFileHostsEachQueuePluginItHolds()
        {
            var services = new PluginServices();

            services.AddPlugin(typeof(RecordingPlugin).Assembly.Location);

            var found = services.AvailablePlugins.Find("Plugin_Recording");
            Assert.Single(services.AvailablePlugins);
            Assert.IsType<RecordingPlugin>(found.Instance);
            Assert.Same(services, found.Instance.Host);
            Assert.Same(found, services.AvailablePlugins.Find(typeof(RecordingPlugin).Assembly.Location));
        }
    }
}
