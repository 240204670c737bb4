using System.Windows.Forms;

namespace Beans.Controls
{
    /// <summary>
    /// Base panel of the queue plug-ins (their MainInterface): a "lock services" check box, a
    /// status label and a message box that the plug-in panels fill and lay out themselves.
    /// </summary>
    public class ctrl_basePlugin : UserControl
    {
        protected CheckBox chk_LockServices;
        protected Label lbl_Status;
        protected TextBox txt_LockMessage;

        public ctrl_basePlugin()
        {
            this.chk_LockServices = new CheckBox();
            this.lbl_Status = new Label();
            this.txt_LockMessage = new TextBox();
            this.SuspendLayout();
            this.chk_LockServices.Appearance = Appearance.Button;
            this.chk_LockServices.Location = new System.Drawing.Point(3, 3);
            this.chk_LockServices.Name = "chk_LockServices";
            this.chk_LockServices.Size = new System.Drawing.Size(75, 23);
            this.chk_LockServices.Text = "Blocca";
            this.lbl_Status.Location = new System.Drawing.Point(84, 3);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(140, 23);
            this.txt_LockMessage.Location = new System.Drawing.Point(3, 60);
            this.txt_LockMessage.Multiline = true;
            this.txt_LockMessage.ReadOnly = true;
            this.txt_LockMessage.Name = "txt_LockMessage";
            this.txt_LockMessage.Size = new System.Drawing.Size(226, 132);
            this.txt_LockMessage.Visible = false;
            this.Controls.Add(this.chk_LockServices);
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.txt_LockMessage);
            this.Name = "ctrl_basePlugin";
            this.Size = new System.Drawing.Size(232, 195);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Takes the stored lock state of the plug-in's services and shows it.
        /// </summary>
        public void load(bool lockService)
        {
            this.chk_LockServices.Checked = lockService;
            this.RefreshControls();
        }

        /// <summary>
        /// The message box shows while the services are locked.
        /// </summary>
        public void RefreshControls()
        {
            this.txt_LockMessage.Visible = this.chk_LockServices.Checked;
        }
    }
}
