/*
 * A settings dialog that reads the persisted Properties.Settings values into private fields when
 * the form loads, copies them into the controls, and writes the control states back and saves when
 * Salva is clicked. Which controls are enabled is kept in step by CheckedChanged handlers. The
 * proxy checkbox gates the proxy text boxes. Automatic update gates the interval spinner.
 * Automatic update or startup verification gates the whole mail group. The mail checkbox gates the
 * notification options. The mail checkbox and the update and renewed-licence checkboxes also set
 * each other, so setting one control's Checked can fire further handlers.
 */
using System;
using System.Windows.Forms;

namespace MilleUpdater
{
    public partial class WSettings : Form
    {
        #region Variabili Private

        /// <summary>
        /// Snapshot of the stored settings, filled by _load_settings and read only by
        /// _set_settings; saving reads the controls directly, not these fields.
        /// </summary>
        private bool _proxy_server_enabled = false;
        private string _proxy_server_name = string.Empty;
        private string _proxy_server_user_name = string.Empty;
        private string _proxy_server_user_password = string.Empty;
        private bool _automatic_update = false;
        private int _update_interval = 0;
        private bool _notify_by_mail = false;
        private string _email_address = string.Empty;
        private bool _notify_update_avaible = false;
        private bool _notify_license_due = false;
        private bool _notify_license_expired = false;
        private bool _notify_license_renewed = false;
        private bool _notify_always = false;
        private bool _verify_at_startup = true;
        #endregion
        #region Metodi
        /// <summary>
        /// Only builds the controls; stored values reach them later, in the Load handler.
        /// </summary>
        public WSettings()
        {
            InitializeComponent();
        }

      

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void lbl_proxy_server_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Carica i valori del configuratore 
        /// </summary>
        private  void  _load_settings()
        {
            _proxy_server_enabled=Properties.Settings.Default.ProxyEnabled;
            _proxy_server_name = Properties.Settings.Default.ProxyServerName;
            _proxy_server_user_name = Properties.Settings.Default.ProxyUserName;
            _proxy_server_user_password = Properties.Settings.Default.ProxyUserPassword;
            _automatic_update = Properties.Settings.Default.AutomaticUpdateEnabled;
            _update_interval = Properties.Settings.Default.UpdateInterval;
            _notify_by_mail = Properties.Settings.Default.notify_by_mail;
            _email_address = Properties.Settings.Default.email_address;
            _notify_update_avaible = Properties.Settings.Default.notify_update_avaible;
            _notify_license_due = Properties.Settings.Default.notify_license_due;
            _notify_license_expired = Properties.Settings.Default.notify_license_expired;
            _notify_license_renewed = Properties.Settings.Default.notify_license_renewed;
            _notify_always = Properties.Settings.Default.notify_always;
            _verify_at_startup = Properties.Settings.Default.verify_at_startup; 
        }

        private void WSettings_Load(object sender, EventArgs e)
        {
            // Must run before _set_settings, or the controls would receive the field initialisers
            // instead of the stored values.
            _load_settings();
            _set_settings();
        }
        /// <summary>
        /// Imposta i parametri nel configuratore
        /// </summary>
        private void _set_settings()
        {
            chk_enable_proxy.Checked = _proxy_server_enabled;
            txt_proxy_server.Text = _proxy_server_name;
            txt_proxy_user_name.Text = _proxy_server_user_name;
            txt_proxy_user_password.Text = _proxy_server_user_password;
            chk_enable_automatic_update.Checked = _automatic_update;
            try
            {
                // The stored value is the spinner value times 60, so 180 shows as 3 and 150 shows
                // as 2 by integer division. The spinner only accepts 1 to 12, so a stored 0 or 900
                // (giving 15) throws, and the catch falls back to 1.
                nupd_verify_minutes.Value = _update_interval / 60;
            }
            catch { nupd_verify_minutes.Value = 1; }
            chk_notifi_by_mail.Checked = _notify_by_mail;
            txt_mail_address.Text = _email_address;
            // Each assignment that changes a checkbox fires its handler, so this line and the next
            // lines can rewrite chk_notifi_by_mail and the enabled states set above.
            chk_notify_update.Checked = _notify_update_avaible;
            chk_notify_licenze_in_scadenza.Checked = _notify_license_due;
            chk_notify_licenze_scadute.Checked = _notify_license_expired;
            chk_notify_licenze_rinnovate.Checked = _notify_license_renewed;
            chk_notify_always.Checked = _notify_always;
            chk_verfy_at_startup.Checked = _verify_at_startup;
            grpb_notify_by_mail.Enabled = chk_enable_automatic_update.Checked || chk_verfy_at_startup.Checked;
            // Overrides the stored mail flag loaded earlier: mail ends up enabled exactly when
            // update or renewed-licence notification is checked.
            chk_notifi_by_mail.Checked = chk_notify_licenze_rinnovate.Checked || chk_notify_update.Checked;

        }
        /// <summary>
        /// Salva le modifiche apportate nel configuratore
        /// </summary>
        private void _save_settings()
        {
            Properties.Settings.Default.ProxyEnabled = chk_enable_proxy.Checked;
            Properties.Settings.Default.ProxyServerName = txt_proxy_server.Text;
            Properties.Settings.Default.ProxyUserName = txt_proxy_user_name.Text;
            Properties.Settings.Default.ProxyUserPassword = txt_proxy_user_password.Text;
            Properties.Settings.Default.AutomaticUpdateEnabled = chk_enable_automatic_update.Checked;
            // Inverse of the division on load, so 3 in the spinner is saved as 180.
            Properties.Settings.Default.UpdateInterval = (int)nupd_verify_minutes.Value * 60;
            Properties.Settings.Default.notify_by_mail = chk_notifi_by_mail.Checked;
            Properties.Settings.Default.email_address = txt_mail_address.Text;
            Properties.Settings.Default.notify_update_avaible = chk_notify_update.Checked;
            Properties.Settings.Default.notify_license_due = chk_notify_licenze_in_scadenza.Checked;
            Properties.Settings.Default.notify_license_expired = chk_notify_licenze_scadute.Checked;
            Properties.Settings.Default.notify_license_renewed = chk_notify_licenze_rinnovate.Checked;
            Properties.Settings.Default.notify_always = chk_notify_always.Checked;
            Properties.Settings.Default.verify_at_startup = chk_verfy_at_startup.Checked;
            // Persists the values written above; without this call they would be lost when the
            // application exits.
            Properties.Settings.Default.Save();
            
        }

        private void chk_enable_proxy_CheckedChanged(object sender, EventArgs e)
        {
            txt_proxy_server.Enabled = chk_enable_proxy.Checked;
            txt_proxy_user_name.Enabled = chk_enable_proxy.Checked;
            txt_proxy_user_password.Enabled = chk_enable_proxy.Checked;
        }

        /// <summary>
        /// Runs when focus enters the update group, syncing the spinner with the checkbox in case
        /// the handler below has not yet fired.
        /// </summary>
        private void grpb_update_Enter(object sender, EventArgs e)
        {
            nupd_verify_minutes.Enabled = chk_enable_automatic_update.Checked;
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // An invalid address only shows a warning. _save_settings runs in either case, and the
            // button's DialogResult closes the dialog afterwards.
            if (!_check_mail())

                MessageBox.Show(
                    "L'indirizzo di posta elettronica inserito non è valido. Le notifiche sono state disabilitate.",
                    "Mille Live Update", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            _save_settings();
        }

        private void chk_enable_automatic_update_CheckedChanged(object sender, EventArgs e)
        {
            nupd_verify_minutes.Enabled = chk_enable_automatic_update.Checked;
            // The mail group stays usable while either startup verification or automatic update is
            // on; the same expression appears in the startup handler.
            grpb_notify_by_mail.Enabled = chk_enable_automatic_update.Checked || chk_verfy_at_startup.Checked;
        }

        private void chk_notifi_by_mail_CheckedChanged(object sender, EventArgs e)
        {
            txt_mail_address.Enabled = chk_notifi_by_mail.Checked;
            chk_notify_update.Enabled = chk_notifi_by_mail.Checked;
            chk_notify_licenze_in_scadenza.Enabled = chk_notifi_by_mail.Checked;
            chk_notify_licenze_scadute.Enabled = chk_notifi_by_mail.Checked;
            chk_notify_licenze_rinnovate.Enabled = chk_notifi_by_mail.Checked;
            chk_notify_always.Enabled = chk_notifi_by_mail.Checked;
            if (chk_notifi_by_mail.Checked)
            {
                // Enabling mail with neither notification chosen checks the update one. That fires
                // chk_notify_update_CheckedChanged, which sets mail to true again; since it is
                // already true, no further event follows.
                if (!chk_notify_update.Checked && !chk_notify_licenze_rinnovate.Checked)
                    chk_notify_update.Checked = true;
            }
        }
       /// <summary>
       /// Controlla se le mail sono valide
       /// </summary>
        private bool _check_mail()
        {
            // With mail notification off, the address text is ignored and the check passes even if
            // it is empty or malformed.
            if (chk_notifi_by_mail.Checked)
            {
                string[] mail_addresses = txt_mail_address.Text.Split(';');
                bool valid = true;
                foreach(string mail_address in mail_addresses){
                    EmailAddress ea = new EmailAddress(mail_address);
                    if (!ea.IsValid)
                    {
                        valid = false;
                        // Stops at the first address that fails, because one failure already
                        // decides the result.
                        break;
                    }
                }
                return valid;
            }
            else return true;
        }
        #endregion

        private void chk_verfy_at_startup_CheckedChanged(object sender, EventArgs e)
        {
            // Turning off startup verification while automatic update is also off disables the
            // whole mail group, but leaves its checkboxes as they are.
            grpb_notify_by_mail.Enabled = chk_enable_automatic_update.Checked || chk_verfy_at_startup.Checked;
        }

        private void chk_notify_licenze_rinnovate_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking both this box and the update box turns mail off, which in turn disables
            // all notification options through chk_notifi_by_mail_CheckedChanged.
            chk_notifi_by_mail.Checked = chk_notify_licenze_rinnovate.Checked || chk_notify_update.Checked;
        }
        private void chk_notify_update_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the renewed-licence handler, so mail stays on while at least one of the two
            // notifications is checked.
            chk_notifi_by_mail.Checked = chk_notify_licenze_rinnovate.Checked || chk_notify_update.Checked;
        }
    }

    
}
