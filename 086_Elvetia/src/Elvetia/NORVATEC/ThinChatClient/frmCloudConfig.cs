/*
 * Lets the user turn the cloud feature on or off for the current user, choose HTTPS or HTTP,
 * endpoint and port, and enter, validate or change the per-user RRS credentials. Each constructor
 * runs InitializeComponent and then _load, which reads the nation-level properties (writing
 * defaults back when they are missing), the per-user cloud flag and the stored credentials, then
 * calls _arrange_control to lay out and size the form. Control handlers set _fieldChanged and
 * clear _credentialValidated. btn_close_Click saves only while _fieldChanged is true. Before
 * saving, it runs _validateCredential or _cambiaCredenziali, and both of these build a base URL
 * for Sync from the same controls. When SSO is active, the credential group is hidden and no
 * credentials are loaded or saved.
 */
using System;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using System.Drawing;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;
using System.Net;

using DAO.Millewin;
using SyncClient;
using MilleBridge;

namespace Elvetia.NORVATEC.ThinChatClient
{
    public partial class frmCloudConfig : Form
    {
        /// <summary>
        /// Raised by the connection handlers and by _load's own control assignments; while it is
        /// false, btn_close_Click neither saves nor closes.
        /// </summary>
        bool _fieldChanged = false;
        bool _credFieldChanged=false;
        IMillewin _millewin;
        /// <summary>
        /// Becomes true only after a successful btn_validate_Click; editing the user name or
        /// password clears it so that Salva validates again.
        /// </summary>
        bool _credentialValidated = false;

        /// <summary>
        /// Passed unchanged to every Sync call made by this form.
        /// </summary>
        WebProxy _proxy = null;
        /// <summary>
        /// Username and decrypted password as last read from storage; _cambiaCredenziali treats
        /// either one being empty as meaning no credentials are stored yet.
        /// </summary>
        string _usernameRRS = String.Empty;
        string _passwordRRS = String.Empty;

        /// <summary>
        /// Used to open a fresh MilleDbStorage, disposed by its using block, for every read and
        /// write here.
        /// </summary>
        DBConnectionParams _DBCP = null;

        /// <summary>
        /// When true, the Shown handler ticks the change-password box and focuses the new-password
        /// field.
        /// </summary>
        bool _reNewCredential = false;
        /// <summary>
        /// When true, _load clears the cached password, the Shown handler locks change-password
        /// off, and the success message on save differs.
        /// </summary>
        bool _reSetCredential = false;

        /// <summary>
        /// Only the first constructor reads this from properties; the other two leave it false, so
        /// their credential group stays visible.
        /// </summary>
        bool isSSOActive = false;

        public String UsernameRRS { get { return _usernameRRS; } set { _usernameRRS=value; } }
        public String PasswordRRS { get { return _passwordRRS; } set { _passwordRRS=value; } }

        private String _origine = String.Empty;
        /// <summary>
        /// When the origin equals this, the cloud checkbox and the connection group stay disabled,
        /// while the credential group stays usable.
        /// </summary>
        private const string GIR = "GIR";
        /// <summary>
        /// isSSOActive must be set before _load, because _load and _arrange_control both branch on
        /// it; InitializeComponent must come first because _load writes into the controls.
        /// </summary>
        public frmCloudConfig(IMillewin millewin, WebProxy proxy, DBConnectionParams DBCP, string origine = "")
        {
            InitializeComponent();
            // Only the exact lowercase string "yes" turns SSO on; any other value, including null,
            // leaves it off.
            isSSOActive = "yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(String.Empty, "SSO_attiva"));
            grpb_credential.Visible = !isSSOActive;
            _millewin = millewin;
            _proxy = proxy;
            _DBCP = DBCP;
            _origine = origine;

            _load();
            // Runs after _load so that the enable state _load applied to these controls is
            // overridden.
            if (origine.Equals(GIR))
            {
                this.chk_enable_cloud.Enabled = false;
                this.groupConfig.Enabled = false;
            }
        }

        /// <summary>
        /// Unlike the first constructor, this one and the next skip the SSO lookup and the GIR
        /// restriction.
        /// </summary>
        public frmCloudConfig(IMillewin millewin, WebProxy proxy, DBConnectionParams DBCP, bool reNewCredential)
        {
            InitializeComponent();
            _millewin = millewin;
            _proxy = proxy;
            _DBCP = DBCP;

            _reNewCredential = reNewCredential;

            _load();
        }
        public frmCloudConfig(IMillewin millewin, WebProxy proxy, DBConnectionParams DBCP, bool reNewCredential, bool reSetCredential)
        {
            InitializeComponent();
            _millewin = millewin;
            _proxy = proxy;
            _DBCP = DBCP;

            _reNewCredential = reNewCredential;
            _reSetCredential = reSetCredential;

            _load();
        }

        /// <summary>
        /// Also called by btn_set_default_Click to redisplay the restored defaults; every control
        /// assignment below can raise its change handler.
        /// </summary>
        private void _load()
        {

            bool isCloudEnabled = this.IsCloudEnabled();

            bool useHttps = true;

            string endPoint = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "CLOUD_Endpoint");
            string port = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "CLOUD_Port");
            // A missing value, or any text other than "True" or "False" (case-insensitive), falls
            // back to HTTPS and writes that choice back.
            if (!bool.TryParse(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "CLOUD_UseHttps"), out useHttps))
            {
                useHttps = true;
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_UseHttps", true);
            }

            // The default endpoint is persisted, so later reads and the base URL built by Sync
            // callers find a value.
            if (String.IsNullOrEmpty(endPoint))
            {
                endPoint = "api.cloudservice.example";
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Endpoint", "api.cloudservice.example");
            }

            // An empty port means the base URL gets no ":port" suffix.
            if (String.IsNullOrEmpty(port))
            {
                port = "";
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Port", "");
            }

            // The checkbox starts unchecked from the designer, so loading an enabled flag raises
            // chk_enable_cloud_CheckedChanged, which sets _fieldChanged and enables the credential
            // group; a disabled flag leaves that group disabled.
            this.chk_enable_cloud.Checked = isCloudEnabled;
            this.groupConfig.Enabled = isCloudEnabled;


            this.rbHttps.Checked = useHttps;
            this.rbHttp.Checked = !useHttps;

            // A changed text raises txt_url_TextChanged, so _fieldChanged is normally already true
            // when the form first appears.
            this.txt_url.Text = endPoint;
            this.txt_port.Text = port;

            if (!isSSOActive)
                _load_rrs_credential();

            // Placed after the credential load so that the validate button's enable state reflects
            // the loaded password.
            _arrange_control();

            // Only the cached copy is cleared; the password box keeps the loaded text, and
            // _cambiaCredenziali then sees no stored credentials.
            if (_reSetCredential)
                _passwordRRS = string.Empty;

        }

        public void disableCheckCloud()
        {
            this.chk_enable_cloud.Enabled = false;
        }

        /// <summary>
        /// Passes the global flag from CloudUtility.ReadCloudEnabled, together with the user id, to
        /// storage, which returns the per-user answer.
        /// </summary>
        private bool IsCloudEnabled()
        {
            using (MilleDbStorage storage = new MilleDbStorage(_DBCP))
            {
                bool cloudenabled = DAO.Millewin.CloudUtility.ReadCloudEnabled();
                return storage.IsCloudEnabled(_millewin.User.IdMw.IdStr, cloudenabled);
            }
        }

        /// <summary>
        /// Stored value is "user|password". For example, "abc|XYZ" gives two parts and fills both
        /// fields, "abc" fills only the user name, and an empty string gives zero parts, leaving
        /// fields and cache unchanged. With empty entries removed, "|XYZ" yields the single part
        /// "XYZ", which is taken as the user name; three or more parts are ignored.
        /// </summary>
        private void _load_rrs_credential()
        {
            String credential = String.Empty;
            using (MilleDbStorage storage = new MilleDbStorage(_DBCP))
            {
                credential = storage.GetCredenzialiRRSNet(_millewin.User.IdMw.IdStr);
            }

            string[] creds = credential.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if(creds.Length==2)
            {
                this._usernameRRS = creds[0];
                // The display and cache hold the output of rrs_pwd_decrypt, and that text is what
                // later save calls pass back to SetCredenzialiRRSNet.
                this._passwordRRS = Utility.Deda32W0.rrs_pwd_decrypt(creds[1]);

                txt_user_name.Text = this._usernameRRS;
                txt_password.Text = this._passwordRRS;
            }
            else if (creds.Length == 1)
            {
                this._usernameRRS = creds[0];
                txt_user_name.Text = this._usernameRRS;
            }

        }

        private void chk_enable_cloud_CheckedChanged(object sender, EventArgs e)
        {
            var flag = chk_enable_cloud.Checked ? true : false;

            _fieldChanged = true;
            groupConfig.Enabled = flag;

            // For the GIR origin, credentials stay editable whatever the checkbox state, while the
            // connection group remains locked.
            if (_origine.Equals(GIR))
            {
                flag = true;
                this.groupConfig.Enabled = false;
            }
            grpb_credential.Enabled = flag;
        }

        /// <summary>
        /// Resets the per-user flag to false and the three properties, then reloads and closes
        /// directly, bypassing btn_close_Click.
        /// </summary>
        private void btn_set_default_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Le impostazioni iniziali saranno ripristinate. Proseguire?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {

                using (MilleDbStorage storage = new MilleDbStorage(_DBCP))
                {
                    storage.SetUserOpzioni(_millewin.User.IdMw.IdStr, Convert.ToString(false), "cloudenabled");
                }

                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_UseHttps", true);
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Endpoint", "api.cloudservice.example");
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Port", "");

                _load();
                ThinChatClient.Properties.Settings.Default.Save();

                MessageBox.Show("Le impostazioni saranno operative solo dopo aver rilanciato il programma.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                this.Close();
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            if (_fieldChanged)
            {
                
                // Credential checks run only without SSO and with cloud ticked; saving with cloud
                // unticked never contacts the server.
                if (!isSSOActive && chk_enable_cloud.Checked)
                {
                    if (chk_change_password.Checked)
                    {
                        // This fails on an empty current password and on an empty or differing new
                        // field, and every one of those cases shows the same message.
                        if (!_enable_validate_action())
                        {
                            MessageBox.Show("Le due password non corrispondono.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (!_cambiaCredenziali())
                            return;
                    }
                    else
                    {
                        // A prior successful validation skips the server call; a failed validation
                        // clears the cached password and aborts the save.
                        if (!_credentialValidated)
                        {
                            if (!_validateCredential())
                            {
                                _passwordRRS = String.Empty;
                                return;
                            }
                        }
                    }
                }

                // Properties are written only after the credential step has succeeded.
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_UseHttps", rbHttps.Checked);
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Endpoint", txt_url.Text);

                using (MilleDbStorage storage = new MilleDbStorage(_DBCP))
                {
                    storage.SetUserOpzioni(_millewin.User.IdMw.IdStr, Convert.ToString(chk_enable_cloud.Checked), "cloudenabled");
                    // After a successful change, txt_password already holds the new password, so
                    // the new password is what gets stored; the reload then refreshes _usernameRRS
                    // and _passwordRRS.
                    if (!isSSOActive)
                        storage.SetCredenzialiRRSNet(_millewin.User.IdMw.IdStr, this.txt_user_name.Text, this.txt_password.Text);
                }
                if(!isSSOActive)
                    _load_rrs_credential();

                int portNum = 0;
                // The KeyPress filter admits only digits, so this mostly fails for an empty box or
                // an overflow such as "99999999999"; the stored port is then left as it was.
                if (Int32.TryParse(txt_port.Text, out portNum))
                {
                    DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Port", portNum.ToString());
                }
                if (chk_change_password.Checked)
                    MessageBox.Show("Password cloud rinnovata con successo." + Environment.NewLine + Environment.NewLine + "Si ricorda di inserire la nuova password nelle postazioni di eventuali altri ambulatori, facendo click destro sull'icona di Gestione Studio e selezionando la voce 'Configura Cloud'", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(_reSetCredential ? "Password cloud aggiornata con successo." : "Operazione effettuata con successo." + Environment.NewLine + "Le impostazioni saranno operative solo dopo aver rilanciato il programma.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Reset before closing so that no later save is attempted from this state.
                _fieldChanged = false;

                this.Close();
            }
        }

        private void rbHttps_CheckedChanged(object sender, EventArgs e)
        {
            _fieldChanged = true;
            _checkIsHttp();
        }

        private void _checkIsHttp()
        {
            if (rbHttp.Checked)
            {
                MessageBox.Show("Questa impostazione richiede di attivare la VPN", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void txt_url_TextChanged(object sender, EventArgs e)
        {
            _fieldChanged = true;
        }

        private void txt_port_TextChanged(object sender, EventArgs e)
        {
            _fieldChanged = true;
        }

        /// <summary>
        /// Control characters such as Backspace pass the filter; typing "8a0" yields "80".
        /// </summary>
        private void txt_port_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar));
        }

        private void chk_change_password_CheckedChanged(object sender, EventArgs e)
        {
            this._credFieldChanged = true;

            _arrange_control();
        }

        /// <summary>
        /// Shared rule for the validate button and the change-password save: the current password
        /// must be non-empty, and when changing, both new fields must be non-empty and equal.
        /// </summary>
        private bool _enable_validate_action()
        {

            if (!(txt_password.Text.Length>0))
                return false;
            if (chk_change_password.Checked)
            {

                if (String.IsNullOrEmpty(txt_password_new.Text))
                    return false;
                if (String.IsNullOrEmpty(txt_password_new_r.Text))
                    return false;
                if (!txt_password_new.Text.Equals(txt_password_new_r.Text))
                    return false;
            }
            

            return true;
        }

        private void _arrange_control()
        {

            // Under SSO, each call shrinks the form by the group height, and nothing else is laid
            // out.
            if (isSSOActive)
            {
                this.Height -= grpb_credential.Height;
                btn_validate.Enabled = _enable_validate_action();
                return;
            }
            lbl_password_new.Visible = chk_change_password.Checked;
            lbl_password_new_r.Visible = chk_change_password.Checked;
            txt_password_new.Visible = chk_change_password.Checked;
            txt_password_new_r.Visible = chk_change_password.Checked;

            // With the designer sizes, the group ends 10 px below the last visible box. Ticked:
            // 144+20+10 = 174, so the form height is 165+174+29+60 = 428. Unticked: 83+20+10 =
            // 113, so the form height is 367.
            if (chk_change_password.Checked)
            {
                grpb_credential.Height = txt_password_new_r.Location.Y + txt_password_new_r.Height + 10;
                // Every tick empties both new-password boxes, including the tick set from the
                // Shown handler.
                txt_password_new.Focus();
                txt_password_new.Text =String.Empty;
                txt_password_new_r.Text= String.Empty;

                
            }
            else
            {
                grpb_credential.Height = txt_password.Location.Y + txt_password.Height + 10;
                btn_validate.Text = "Valida  Credenziali";

            }

            // The validate button is hidden while changing, so in that mode a change can go
            // through only Salva.
            btn_validate.Visible = !chk_change_password.Checked;

            this.Height = grpb_credential.Location.Y + grpb_credential.Height + btn_close.Height+60;

            btn_validate.Enabled = _enable_validate_action();
        }

        /// <summary>
        /// Setting PasswordChar to '\0' turns masking off; the toggle acts on all three password
        /// boxes together.
        /// </summary>
        private void chk_view_password_CheckedChanged(object sender, EventArgs e)
        {
            if (!chk_view_password.Checked)
            {
                this.txt_password.PasswordChar = '*';
                txt_password_new.PasswordChar = '*';
                txt_password_new_r.PasswordChar = '*';
            }
            else
            {
                txt_password.PasswordChar = '\0';
                txt_password_new.PasswordChar = '\0';
                txt_password_new_r.PasswordChar = '\0';
            }
        }

        private void _enable_change_pwd_control()
        {
            if(String.IsNullOrEmpty(txt_password.Text))
            {
                this.chk_change_password.Checked = false;
                chk_change_password.Enabled = false;
                return;
            }

            this.chk_change_password.Checked = true;
            chk_change_password.Enabled = true;
        }
        /// <summary>
        /// Only non-empty edits clear validation; emptying the box leaves the previous state in
        /// place.
        /// </summary>
        private void txt_user_name_TextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txt_user_name.Text))
            {
                _credentialValidated = false;
            }
        }

        /// <summary>
        /// Colours the box by strength (VeryWeak or lower shows red) and re-evaluates the validate
        /// button on every keystroke.
        /// </summary>
        private void txt_password_TextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txt_password.Text))
            {
                _credentialValidated = false;
            }

            _credFieldChanged = true;
            PasswordScore score = PasswordAdvisor.CheckStrength(txt_password.Text);

            if (score <= PasswordScore.VeryWeak)
                txt_password.BackColor = Color.Red;
            else
                txt_password.BackColor = Color.Green;


            btn_validate.Enabled =_enable_validate_action(); 

        }

        /// <summary>
        /// On success, the credentials have already been saved inside _validateCredential; the flag
        /// lets Salva skip a second call.
        /// </summary>
        private void btn_validate_Click(object sender, EventArgs e)
        {
            if (!chk_change_password.Checked)
                if (_validateCredential())
                {
                    TopMostMessageBox.Show("Credenziali validate con successo.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _credentialValidated = true;
                }
            
        }

        private bool _validateCredential()
        {
            if (!(txt_password.Text.Length > 0))
            {
                TopMostMessageBox.Show("Inserire una password valida.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            Sync sync = new Sync();
            sync.BASE_URL = (rbHttps.Checked ? "https://" : "http://") + txt_url.Text +
                                (String.IsNullOrEmpty(txt_port.Text) ? string.Empty : ":") + txt_port.Text;

            try
            {
                String userRrs = this.txt_user_name.Text;
                int dueDays = 0;

                    if (_millewin.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Assistente && _millewin.User.TitolariAssociati.Count > 0)
                    {
                        String[] creddential = _millewin.GetOpzionePerAssociante(_millewin.User.TitolariAssociati[0], "PSSP_RRS_9").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (creddential.Length == 2)
                            userRrs = creddential[0];

                    }

                if (sync.EffettuaVerificaCredenziali(this.txt_user_name.Text, this.txt_password.Text, userRrs, out dueDays, _proxy))
                {
                    // A positive count warns with the number of days, zero warns that the
                    // credentials are due today, and a negative count shows nothing.
                    if (dueDays > 0)
                    {
                        TopMostMessageBox.Show("ATTENZIONE: Credenziali RRS Net in scadenza fra: " + dueDays.ToString() + " giorni.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (dueDays == 0)
                    {
                        TopMostMessageBox.Show("ATTENZIONE: Credenziali RRS Net in scadenza oggi.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // A successful check saves the typed credentials right away, even if the form
                    // is later closed without saving.
                    using (MilleDbStorage storage = new MilleDbStorage(_DBCP))
                    {
                        storage.SetCredenzialiRRSNet(_millewin.User.IdMw.IdStr,
                                this.txt_user_name.Text,
                                this.txt_password.Text);
                    }

                    return true;
                }
                else
                {
                    TopMostMessageBox.Show("Validazione credenziali fallita.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception exc)
            {
                TopMostMessageBox.Show(exc.Message, "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// When nothing is cached, the cloud flag, the typed credentials and the connection
        /// properties are persisted before the server call. The call receives only the user id and
        /// the new password.
        /// </summary>
        private bool _cambiaCredenziali()
        {

            Sync sync = new Sync();
            sync.BASE_URL = (rbHttps.Checked ? "https://" : "http://") + txt_url.Text + (String.IsNullOrEmpty(txt_port.Text) ? string.Empty : ":") + txt_port.Text;

            if (String.IsNullOrEmpty(_passwordRRS) || String.IsNullOrEmpty(_usernameRRS))
            {
                using (MilleDbStorage storage = new MilleDbStorage(_DBCP))
                {
                    storage.SetUserOpzioni(_millewin.User.IdMw.IdStr, Convert.ToString(chk_enable_cloud.Checked), "cloudenabled");

                    storage.SetCredenzialiRRSNet(_millewin.User.IdMw.IdStr,
                        this.txt_user_name.Text,
                        this.txt_password.Text);
                }
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_UseHttps", rbHttps.Checked);
                DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Endpoint", txt_url.Text);
            }
            string result = sync.ChangeRRSNetPassword(_millewin.User.IdMw.IdStr, this.txt_password_new.Text, false, 0, _proxy);
            // Only the exact string "OK" counts as success; any other text is shown to the user as
            // the error message.
            if(result.Equals("OK"))
            {
                // Copies the new password into the current-password box so that btn_close_Click
                // stores and reloads it.
                this.txt_password.Text = this.txt_password_new.Text;

                return true;
            }
            else
            {
                // Undoes the earlier pre-save when nothing was cached: the cloud flag is set to
                // false and the stored credentials are emptied.
                if (String.IsNullOrEmpty(_passwordRRS) || String.IsNullOrEmpty(_usernameRRS))
                {
                    using (MilleDbStorage storage = new MilleDbStorage(_DBCP))
                    {
                        storage.SetUserOpzioni(_millewin.User.IdMw.IdStr, Convert.ToString(false), "cloudenabled");

                        storage.SetCredenzialiRRSNet(_millewin.User.IdMw.IdStr, String.Empty, String.Empty);
                    }
                }
                TopMostMessageBox.Show(result, "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }
        }

        private void txt_password_new_TextChanged(object sender, EventArgs e)
        {
            this._credentialValidated = false;
            this._credFieldChanged = true;

            PasswordScore score = PasswordAdvisor.CheckStrength(txt_password_new.Text);

            if (score <= PasswordScore.VeryWeak)
                txt_password_new.BackColor = Color.Red;
            else
                txt_password_new.BackColor = Color.Green;


            btn_validate.Enabled = _enable_validate_action();
        }

        /// <summary>
        /// The repeat box turns red when it is weak or differs from the new password, and the
        /// button additionally requires the two to match.
        /// </summary>
        private void txt_password_new_r_TextChanged(object sender, EventArgs e)
        {
            this._credentialValidated = false;
            this._credFieldChanged = true;


            PasswordScore score = PasswordAdvisor.CheckStrength(txt_password_new_r.Text);

            if (score <= PasswordScore.VeryWeak || !txt_password_new_r.Text.Equals(txt_password_new.Text))
                txt_password_new_r.BackColor = Color.Red;
            else
                txt_password_new_r.BackColor = Color.Green;

            btn_validate.Enabled =  _enable_validate_action() &&  txt_password_new_r.Text.Equals(txt_password_new.Text);

        }

        private void frmCloudConfig_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs after the click has already toggled the box, so forcing it back to false undoes a
        /// tick and raises CheckedChanged again.
        /// </summary>
        private void chk_enable_cloud_MouseClick(object sender, MouseEventArgs e)
        {
            if (!GenericUtils.IsWinVersionCompatible())
            {
                MessageBox.Show("Le funzionalità Cloud non sono disponibili su questo sistema operativo per problemi di sicurezza.", "Attenzione");
                chk_enable_cloud.Checked = false;
            }
        }

        /// <summary>
        /// Runs after the constructor's _load; ticking the box here goes through _arrange_control,
        /// which resizes the form and clears the new-password fields.
        /// </summary>
        private void frmCloudConfig_Shown(object sender, EventArgs e)
        {
            if (_reNewCredential)
            {
                this.chk_change_password.Checked = true;
                txt_password_new.Focus();
            }
            else if (_reSetCredential)
            {
                this.chk_change_password.Checked = false;
                this.chk_change_password.Enabled = false;
                this.txt_password.Focus();
            }
        }
    }
}
