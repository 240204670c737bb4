/*
 * Sets up the queue-consumer plugin for project JALVEBEX, region 190, and keeps its lock flag in
 * the user-scoped LockService setting.
 */
namespace Elvetia.Queueconsumer.Plugins.Plugin_X1V1_JALVEBEX
{
    using Elvetia.Queueconsumer.Plugins.Plugin_X1V1_JALVEBEX.Properties;

    public class Plugin : PluginBaseX1V1
    {
        private const string PROJECT_ID = "JALVEBEX";

        public Plugin()
        {
            base.projectId = "JALVEBEX";
            base.regionCode = "190";
            this._x1v1.Init(base.projectId, base.regionCode);
            base.SetUserMessages(base.projectId);
        }

        protected override string GetProjectId()
        {
            return PROJECT_ID;
        }

        public override bool Get_LockService()
        {
            return Settings.Default.LockService;
        }

        public override void Save_LockService()
        {
            // Save writes every user-scoped setting, so pending changes from Set_LockService or
            // any other Settings property are persisted together.
            Settings.Default.Save();
        }

        public override void Set_LockService(bool lockService)
        {
            Settings.Default.LockService = lockService;
        }
    }
}
