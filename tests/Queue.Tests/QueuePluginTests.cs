using System.Collections.Generic;
using Elvetia.Queue.Consumer;
using Xunit;

namespace Queue.Tests
{
    /// <summary>A queue plug-in as the plug-in parts write them, recording which steps ran.</summary>
    public class RecordingPlugin : MainQueuePlugin
    {
        public static bool LicenseGranted = true;
        public List<string> Steps = new List<string>();

        protected override void Init() { _name = "Plugin_Recording"; }
        protected override void DoWork() { Steps.Add("DoWork"); }
        protected override bool CheckLicense() { Steps.Add("CheckLicense"); return LicenseGranted; }
        protected override bool InitializeEnviroment() { Steps.Add("InitializeEnviroment"); return true; }
        protected override void UnInitializeEnviroment() { Steps.Add("UnInitializeEnviroment"); }
        protected override void CleanupData() { Steps.Add("CleanupData"); }
        public override void CheckDataOnDemand() { }
        public override void EnableService(bool bEnable) { }
    }

    public class QueuePluginTests
    {
        [Fact]
        public void APluginStartsOnlyWithItsLicenceAndWorksWhenScheduledNow()
        {
            RecordingPlugin.LicenseGranted = false;
            var refused = new RecordingPlugin();
            refused.Start();
            Assert.Equal(new[] { "CheckLicense" }, refused.Steps);

            RecordingPlugin.LicenseGranted = true;
            var plugin = new RecordingPlugin();
            plugin.Start();
            plugin.property_set("schedule_now", "");
            plugin.Stop();
            Assert.Equal(new[] { "CheckLicense", "CleanupData", "InitializeEnviroment", "DoWork", "UnInitializeEnviroment" }, plugin.Steps);
        }
    }
}
