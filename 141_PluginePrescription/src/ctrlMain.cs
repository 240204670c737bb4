/*
 * Plugin panel tied to the stored LockService setting: RefreshControls passes it to the base
 * control, and sync shows the lock message and relabels the checkbox as "Sblocca" or "Blocca". The
 * constructor upgrades settings from an earlier version only once, by clearing UpdateSettings
 * after the upgrade.
 */
using System;
using System.Windows.Forms;

namespace Plugin_ePrescription
{
    public partial class ctrlMain : Beans.Controls.ctrl_basePlugin
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(ctrlMain));
        private string _message = "Servizi di invio bloccati perchè le credenziali dell'utente non sono valide. Controllare o rinnovare le stesse se scadute collegandosi al portale Progetto Tessera Sanitaria";

        public ctrlMain()
        {
            Logger.Debug("pre InitializeComponent");
            InitializeComponent();

            Logger.Debug("pre txt_LockMessage.Text");
            this.txt_LockMessage.Text = _message;

            if (Properties.Settings.Default.UpdateSettings)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateSettings = false;
                Properties.Settings.Default.Save();
            }
            Logger.Debug("pre RefreshControls");
            RefreshControls();
            Logger.Debug("post RefreshControls");
        }

        public void RefreshControls()
        {
            base.load(Properties.Settings.Default.LockService);

            sync();
        }

        private void Save()
        {
            Properties.Settings.Default.LockService = this.chk_LockServices.Checked;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Every sync ends by writing the checkbox state back to LockService, so ticking the box
        /// locks or unlocks sending immediately.
        /// </summary>
        private void sync()
        {
            this.txt_LockMessage.Visible = this.chk_LockServices.Checked;
            this.chk_LockServices.Text = chk_LockServices.Checked ? "Sblocca" : "Blocca";
            Save();
        }

        public void SetStatus(System.Drawing.Color color)
        {
            lbl_Status.BackColor = color;
        }

        private void chk_LockServices_CheckedChanged(object sender, EventArgs e)
        {
            sync();
        }
    }
}
