using System.Drawing;

namespace Plugin_Telbelia_SIST
{
    /// <summary>The plug-in's panel (not in the part): DoWork shows its state on the status label (yellow while sending, lime when done).</summary>
    public class ctrlMain : Beans.Controls.ctrl_basePlugin
    {
        public ctrlMain()
        {
            load(Properties.Settings.Default.LockService);
        }

        public void SetStatus(Color color)
        {
            lbl_Status.BackColor = color;
        }
    }
}
