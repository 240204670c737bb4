using System.Drawing;

namespace Elvetia.Queueconsumer.Plugins
{
    /// <summary>The plug-ins' panel (not in the part): shows the service lock and, on the status label, the
    /// state PluginBASE sets (gray/lime/green on Start, yellow while a pass runs, lime when done).</summary>
    public class ctrlMain : Beans.Controls.ctrl_basePlugin
    {
        private readonly PluginBASE plugin;

        public ctrlMain(PluginBASE plugin)
        {
            this.plugin = plugin;
            load(plugin.Get_LockService());
            chk_LockServices.CheckedChanged += (s, e) =>
            {
                plugin.Set_LockService(chk_LockServices.Checked);
                plugin.Save_LockService();
                RefreshControls();
            };
        }

        public void SetStatus(Color color)
        {
            lbl_Status.BackColor = color;
        }
    }
}
