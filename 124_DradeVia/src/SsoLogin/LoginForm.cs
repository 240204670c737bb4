/*
 * A modal login dialog lets the user pick one of the supplied accounts and then log in, change a
 * password or choose another action, and it reports the choice back to the caller. The second
 * constructor fills a combo box and a display-name-to-user map from the given list. Selecting an
 * entry sets the current user and the SSO username. Each action handler stores a SelectedAction
 * and a password string, then sets DialogResult, which closes the modal form; the caller reads the
 * results through the public getters. Two panels share the Ok and Cancel buttons, and which panel
 * is visible decides what those buttons do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Beans;
using DradeVia;

namespace SsoLogin
{
    internal class LoginForm : Form
    {
        /// <summary>
        /// Set by whichever button or link ends the dialog, and set to Abort when the user closes
        /// the window.
        /// </summary>
        private SelectedAction selectedAction;
        /// <summary>
        /// Taken from UserList at the combo's selected index; it is changed only through
        /// UpdateSelectedUser.
        /// </summary>
        private IUser currentUser;
        private string username;
        /// <summary>
        /// Text handed to the caller; empty for the actions that need no credentials.
        /// </summary>
        private string password;
        private string newPassword;
        private List<IUser> UserList { get; set; }
        /// <summary>
        /// Keyed by the combo item text, so DrawItem can find the user behind each drawn string.
        /// Two users with the same display name make Add throw in the constructor.
        /// </summary>
        private Dictionary<string, IUser> UserDictionary { get; set; }

        public SelectedAction GetSelectedAction()
        {
            return selectedAction;
        }

        internal void SetSelectedAction(SelectedAction value)
        {
            selectedAction = value;
        }

        public IUser GetCurrentUser()
        {
            return currentUser;
        }

        private void SetCurrentUser(IUser value)
        {
            currentUser = value;
        }

        public string GetUsername()
        {
            return username;
        }

        private void SetUsername(string value)
        {
            username = value;
        }

        public string GetPassword()
        {
            return password;
        }

        internal void SetPassword(string value)
        {
            password = value;
        }

        public string GetNewPassword()
        {
            return newPassword;
        }

        internal void SetNewPassword(string value)
        {
            newPassword = value;
        }

        public LoginForm()
        { 
            // Created here so that the list constructor, which chains to this one, can fill it.
            UserDictionary = new Dictionary<string, IUser>();
            InitializeComponent();

            // Assign startpos
            this.loginGrid.Left = 0;
            // The designer places resetGrid at x=450. Moving it to 0 puts both panels in the same
            // spot, so only their visibility decides which one shows.
            this.resetGrid.Left = 0;
            loginGrid.Visible = true;
            resetGrid.Visible = false;
            txtUserLogin.Select();
            // Pressing Enter runs CloseDialogOrOk through okButton.
            this.AcceptButton = okButton;
        }

        /// <summary>
        /// Items are added in list order, so combo index i and UserList[i] always refer to the same
        /// user, which UpdateSelectedUser and DrawItem rely on.
        /// </summary>
        public LoginForm(List<IUser> userList, IUser preActiveUser, string infoTitle, string infoText)
            : this()
        {
            UserList = userList;
            foreach (var user in this.UserList)
            {
                var userToShow = DradeVia.DradeVia.BuildUserDisplayName(user);
                UserDictionary.Add(userToShow, user);
                cboUserList.Items.Add(userToShow);
            }

            // Setting SelectedIndex raises SelectedIndexChanged, so the current user and username
            // are set before the form is shown. If preActiveUser is not in the list, IndexOf gives
            // -1, which clears the selection and sets no user.
            cboUserList.SelectedIndex = preActiveUser == null ? 0 : userList.IndexOf(preActiveUser);
            atLaunchLabel.Text = infoTitle;
            claimActivationCodesLabel.Text = infoText;
        }

        private void CloseDialogOrOk(object sender, EventArgs e)
        {
            // On the login panel, Ok needs only non-empty text. On the reset panel, the change is
            // first checked against the current user and username.
            if (this.loginGrid.Visible == true)
            {
                if (DradeVia.DradeVia.ValidateNotEmpty(txtUserLogin.Text))
                {
                    this.SetSelectedAction(SelectedAction.Login);
                    this.SetPassword(txtUserLogin.Text);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
            else
            {
                // Results are stored and the dialog closed only when this check returns true;
                // otherwise the form stays open with its fields unchanged.
                if (DradeVia.DradeVia.ValidatePasswordChange(this.GetCurrentUser(), this.GetUsername(), false, txtNew.Text, txtCurrent.Text, txtConferm.Text))
                {
                    this.SetSelectedAction(SelectedAction.ChangePassword);
                    this.SetPassword(txtNew.Text);
                    this.SetNewPassword(txtCurrent.Text);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
        }

        private void CancelDialogOrResetGridVisible(object sender, EventArgs e)
        {
            // On the reset panel, this button is labelled as a back button and returns to the
            // login panel instead of closing.
            if (this.loginGrid.Visible == true) Close();
            else
            {
                this.loginGrid.Visible = true;
                this.resetGrid.Visible = false;
                this.cboUserList.Select();
                this.cancelButton.Text = "Cancel";
            }
        }
        private void passwordButton_Click(object sender, EventArgs e)
        {
            this.loginGrid.Visible = false;
            this.resetGrid.Visible = true;
            this.resetGrid.Left = 0;
            // The first name is lowered and then title-cased, so an all-caps name shows with only
            // its initial capital, and the surname is upper-cased. With no current user, the
            // null-conditional operators leave both parts empty.
            gChangePassword.Text = "Cambio password per l'utente " + System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(((INorvatecUser)this.GetCurrentUser())?.Nome?.ToLower() ?? String.Empty) + " " + ((INorvatecUser)this.GetCurrentUser())?.Cognome?.ToUpper();
            txtNew.Select();
            // Together with the reset panel now being visible, this makes Cancel route back to the
            // login panel.
            cancelButton.Text = "Indietro";
        }

        private void helpDeskButton_Click(object sender, EventArgs e)
        {
            // Helpdesk, activation codes, signup and reset-password handlers clear the password,
            // so the caller gets no stale text for actions that need none.
            this.SetSelectedAction(SelectedAction.HelpDesk);
            this.SetPassword(String.Empty);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void activationCodesButton_Click(object sender, EventArgs e)
        {
            this.SetSelectedAction(SelectedAction.ActivationCodes);
            this.SetPassword(String.Empty);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void NewUser_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SetSelectedAction(SelectedAction.Signup);
            this.SetPassword(String.Empty);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void SsoLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes reach this branch, and it leaves closing allowed.
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = false;
            }
        }

        private void SsoLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A user close is reported as Abort with a Cancel result, so the caller can tell it
            // apart from the OK-based actions.
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                this.SetSelectedAction(SelectedAction.Abort);
                this.SetPassword(String.Empty);
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        private void cboUserList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw, so nothing is painted.
            if (e.Index >= 0)
            {
                string strItem = cboUserList.Items[e.Index].ToString();
                // Inactive users are drawn in gray with the regular font, and the others in the
                // normal colour in bold.
                Color strItemColor = this.UserDictionary[strItem].IsInactive() ? Color.Gray : e.ForeColor;
                Font strFont = this.UserDictionary[strItem].IsInactive() ? e.Font : new Font(e.Font, FontStyle.Bold);
                // The entry matching the current user's display name shows that user's Username
                // instead. This reads UserList by the same index as the combo items.
                string strText = strItem.Equals(DradeVia.DradeVia.BuildUserDisplayName(this.GetCurrentUser())) ? ((INorvatecUser)this.UserList[e.Index]).Username : cboUserList.Items[e.Index].ToString();

                e.DrawBackground();
                using (Brush brush = new SolidBrush(strItemColor))
                {
                    e.Graphics.DrawString(strText, strFont, brush, e.Bounds);
                }
                e.DrawFocusRectangle();
            }
        }

        private void cboUserList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSelectedUser();
            // Focus moves to the password box after each pick, so the user can type right away.
            this.txtUserLogin.Select();
        }

        private void CheckBox_CheckChanged(object sender, EventArgs e)
        {
            // Checking the box shows the plain text; unchecking it masks the text again.
            this.txtUserLogin.UseSystemPasswordChar = !this.showHidePasswordLog.Checked;
        }

        private void CheckBoxPswReset_CheckChanged(object sender, EventArgs e)
        {
            this.txtCurrent.UseSystemPasswordChar = !this.showHideCheckBox.Checked;
            this.txtNew.UseSystemPasswordChar = !this.showHideCheckBox.Checked;
            this.txtConferm.UseSystemPasswordChar = !this.showHideCheckBox.Checked;
        }

        internal void UpdateSelectedUser()
        {
            // UserList is null when the parameterless constructor is used, and the index must fall
            // inside the list, so a missing selection leaves the previous user in place.
            if (this.UserList != null && this.cboUserList.SelectedIndex >= 0 && this.UserList.Count > cboUserList.SelectedIndex)
            {
                this.SetCurrentUser(this.UserList[cboUserList.SelectedIndex]);
                this.SetUsername(DradeVia.DradeVia.GetSsoEmailFromLocal(this.GetCurrentUser()));
                // The group shows the plain title when no SSO e-mail is found or the user is
                // no-cloud; otherwise it asks for the enabled user's credentials.
                gLogin.Text = String.IsNullOrWhiteSpace(this.GetUsername()) || this.GetCurrentUser().IsNoCloud() ? "Login" : "Inserire le credenziali dell'utente abilitato";
            }
        }

        internal void SetAccountGroupTitle(string text)
        {
            // This replaces the title set by UpdateSelectedUser until the next selection change
            // overwrites it.
            this.gLogin.Text = text;
        }

        private void digitalpassportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SetSelectedAction(SelectedAction.ResetPassword);
            this.SetPassword(String.Empty);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose (disposing true), before the
            // base form releases its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.loginGrid = new System.Windows.Forms.Panel();
            this.dResetFlow = new System.Windows.Forms.GroupBox();
            this.activationCodesButton = new System.Windows.Forms.Button();
            this.helpDeskButton = new System.Windows.Forms.Button();
            this.passwordButton = new System.Windows.Forms.Button();
            this.MilleLogoPictBox = new System.Windows.Forms.PictureBox();
            this.signUptoUseHelpDesk = new System.Windows.Forms.Label();
            this.claimActivationCodesLabel = new System.Windows.Forms.Label();
            this.atLaunchLabel = new System.Windows.Forms.Label();
            this.whenLogginLabel = new System.Windows.Forms.Label();
            this.gLogin = new System.Windows.Forms.GroupBox();
            this.passwordLink = new System.Windows.Forms.LinkLabel();
            this.showHidePasswordLog = new System.Windows.Forms.CheckBox();
            this.cboUserList = new System.Windows.Forms.ComboBox();
            this.txtUserLogin = new System.Windows.Forms.TextBox();
            this.lblPwdLogin = new System.Windows.Forms.Label();
            this.lblUserLogin = new System.Windows.Forms.Label();
            this.resetGrid = new System.Windows.Forms.Panel();
            this.gChangePassword = new System.Windows.Forms.GroupBox();
            this.showHideCheckBox = new System.Windows.Forms.CheckBox();
            this.txtConferm = new System.Windows.Forms.TextBox();
            this.lblNew = new System.Windows.Forms.Label();
            this.txtNew = new System.Windows.Forms.TextBox();
            this.txtCurrent = new System.Windows.Forms.TextBox();
            this.lbConfirm = new System.Windows.Forms.Label();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.loginGrid.SuspendLayout();
            this.dResetFlow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MilleLogoPictBox)).BeginInit();
            this.gLogin.SuspendLayout();
            this.resetGrid.SuspendLayout();
            this.gChangePassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // loginGrid
            // 
            this.loginGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.loginGrid.Controls.Add(this.dResetFlow);
            this.loginGrid.Controls.Add(this.gLogin);
            this.loginGrid.Location = new System.Drawing.Point(0, 0);
            this.loginGrid.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.loginGrid.Name = "loginGrid";
            this.loginGrid.Size = new System.Drawing.Size(480, 350);
            this.loginGrid.TabIndex = 16;
            // 
            // dResetFlow
            // 
            this.dResetFlow.Controls.Add(this.activationCodesButton);
            this.dResetFlow.Controls.Add(this.helpDeskButton);
            this.dResetFlow.Controls.Add(this.passwordButton);
            this.dResetFlow.Controls.Add(this.MilleLogoPictBox);
            this.dResetFlow.Controls.Add(this.signUptoUseHelpDesk);
            this.dResetFlow.Controls.Add(this.claimActivationCodesLabel);
            this.dResetFlow.Controls.Add(this.atLaunchLabel);
            this.dResetFlow.Controls.Add(this.whenLogginLabel);
            this.dResetFlow.Location = new System.Drawing.Point(15, 150);
            this.dResetFlow.Name = "dResetFlow";
            this.dResetFlow.Size = new System.Drawing.Size(450, 190);
            this.dResetFlow.TabIndex = 24;
            this.dResetFlow.TabStop = false;
            // 
            // activationCodesButton
            // 
            this.activationCodesButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.activationCodesButton.Location = new System.Drawing.Point(300, 150);
            this.activationCodesButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.activationCodesButton.Name = "activationCodesButton";
            this.activationCodesButton.Size = new System.Drawing.Size(119, 23);
            this.activationCodesButton.TabIndex = 4;
            this.activationCodesButton.Text = "Codici attivazione";
            this.activationCodesButton.UseVisualStyleBackColor = true;
            this.activationCodesButton.Click += new System.EventHandler(this.activationCodesButton_Click);
            // 
            // helpDeskButton
            // 
            this.helpDeskButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpDeskButton.Location = new System.Drawing.Point(170, 150);
            this.helpDeskButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.helpDeskButton.Name = "helpDeskButton";
            this.helpDeskButton.Size = new System.Drawing.Size(119, 23);
            this.helpDeskButton.TabIndex = 3;
            this.helpDeskButton.Text = "Richiesta supporto";
            this.helpDeskButton.UseVisualStyleBackColor = true;
            this.helpDeskButton.Click += new System.EventHandler(this.helpDeskButton_Click);
            // 
            // passwordButton
            // 
            this.passwordButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordButton.Location = new System.Drawing.Point(40, 150);
            this.passwordButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.passwordButton.Name = "passwordButton";
            this.passwordButton.Size = new System.Drawing.Size(119, 23);
            this.passwordButton.TabIndex = 2;
            this.passwordButton.Text = "Cambio password";
            this.passwordButton.UseVisualStyleBackColor = true;
            this.passwordButton.Click += new System.EventHandler(this.passwordButton_Click);
            // 
            // MilleLogoPictBox
            // 
            this.MilleLogoPictBox.Image = global::DradeVia.Properties.Resources.MILLE;
            this.MilleLogoPictBox.Location = new System.Drawing.Point(16, 74);
            this.MilleLogoPictBox.Name = "MilleLogoPictBox";
            this.MilleLogoPictBox.Size = new System.Drawing.Size(36, 35);
            this.MilleLogoPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.MilleLogoPictBox.TabIndex = 4;
            this.MilleLogoPictBox.TabStop = false;
            // 
            // signUptoUseHelpDesk
            // 
            this.signUptoUseHelpDesk.AutoSize = true;
            this.signUptoUseHelpDesk.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.signUptoUseHelpDesk.Location = new System.Drawing.Point(24, 115);
            this.signUptoUseHelpDesk.Name = "signUptoUseHelpDesk";
            this.signUptoUseHelpDesk.Size = new System.Drawing.Size(403, 14);
            this.signUptoUseHelpDesk.TabIndex = 3;
            this.signUptoUseHelpDesk.Text = " ";
            // 
            // claimActivationCodesLabel
            // 
            this.claimActivationCodesLabel.AutoSize = true;
            this.claimActivationCodesLabel.Font = new System.Drawing.Font("Segoe UI", 11.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.claimActivationCodesLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.claimActivationCodesLabel.Location = new System.Drawing.Point(58, 90);
            this.claimActivationCodesLabel.Name = "claimActivationCodesLabel";
            this.claimActivationCodesLabel.Size = new System.Drawing.Size(211, 19);
            this.claimActivationCodesLabel.TabIndex = 2;
            this.claimActivationCodesLabel.Text = "oppure verificare codici attivazione";
            // 
            // atLaunchLabel
            // 
            this.atLaunchLabel.AutoSize = true;
            this.atLaunchLabel.Font = new System.Drawing.Font("Segoe UI", 11.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.atLaunchLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.atLaunchLabel.Location = new System.Drawing.Point(12, 52);
            this.atLaunchLabel.Name = "atLaunchLabel";
            this.atLaunchLabel.Size = new System.Drawing.Size(267, 19);
            this.atLaunchLabel.TabIndex = 1;
            this.atLaunchLabel.Text = "All\'avvio cliccare";
            // 
            // whenLogginLabel
            // 
            this.whenLogginLabel.AutoSize = true;
            this.whenLogginLabel.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.whenLogginLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.whenLogginLabel.Location = new System.Drawing.Point(10, 23);
            this.whenLogginLabel.Name = "whenLogginLabel";
            this.whenLogginLabel.Size = new System.Drawing.Size(136, 35);
            this.whenLogginLabel.TabIndex = 0;
            this.whenLogginLabel.Text = "Login";
            // 
            // gLogin
            // 
            this.gLogin.Controls.Add(this.passwordLink);
            this.gLogin.Controls.Add(this.showHidePasswordLog);
            this.gLogin.Controls.Add(this.cboUserList);
            this.gLogin.Controls.Add(this.txtUserLogin);
            this.gLogin.Controls.Add(this.lblPwdLogin);
            this.gLogin.Controls.Add(this.lblUserLogin);
            this.gLogin.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gLogin.Location = new System.Drawing.Point(15, 15);
            this.gLogin.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gLogin.Name = "gLogin";
            this.gLogin.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gLogin.Size = new System.Drawing.Size(450, 120);
            this.gLogin.TabIndex = 23;
            this.gLogin.TabStop = false;
            this.gLogin.Text = "Login";
            // 
            // passwordLink
            // 
            this.passwordLink.AutoSize = true;
            this.passwordLink.Location = new System.Drawing.Point(297, 87);
            this.passwordLink.Name = "passwordLink";
            this.passwordLink.Size = new System.Drawing.Size(126, 15);
            this.passwordLink.TabIndex = 26;
            this.passwordLink.TabStop = true;
            this.passwordLink.Text = "la password";
            this.passwordLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.digitalpassportLink_LinkClicked);
            // 
            // showHidePasswordLog
            // 
            this.showHidePasswordLog.AutoSize = true;
            this.showHidePasswordLog.Location = new System.Drawing.Point(113, 87);
            this.showHidePasswordLog.Name = "showHidePasswordLog";
            this.showHidePasswordLog.Size = new System.Drawing.Size(109, 19);
            this.showHidePasswordLog.TabIndex = 25;
            this.showHidePasswordLog.Text = "visualizzo password";
            this.showHidePasswordLog.UseVisualStyleBackColor = true;
            this.showHidePasswordLog.CheckedChanged += new System.EventHandler(this.CheckBox_CheckChanged);
            // 
            // cboUserList
            // 
            this.cboUserList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboUserList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUserList.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboUserList.FormattingEnabled = true;
            this.cboUserList.Location = new System.Drawing.Point(103, 25);
            this.cboUserList.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cboUserList.Name = "cboUserList";
            this.cboUserList.Size = new System.Drawing.Size(327, 22);
            this.cboUserList.TabIndex = 0;
            this.cboUserList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboUserList_DrawItem);
            this.cboUserList.SelectedIndexChanged += new System.EventHandler(this.cboUserList_SelectedIndexChanged);
            // 
            // txtUserLogin
            // 
            this.txtUserLogin.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUserLogin.Location = new System.Drawing.Point(103, 60);
            this.txtUserLogin.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtUserLogin.Name = "txtUserLogin";
            this.txtUserLogin.Size = new System.Drawing.Size(327, 21);
            this.txtUserLogin.TabIndex = 1;
            this.txtUserLogin.UseSystemPasswordChar = true;
            // 
            // lblPwdLogin
            // 
            this.lblPwdLogin.AutoSize = true;
            this.lblPwdLogin.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPwdLogin.ForeColor = System.Drawing.Color.DarkViolet;
            this.lblPwdLogin.Location = new System.Drawing.Point(13, 63);
            this.lblPwdLogin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPwdLogin.Name = "lblPwdLogin";
            this.lblPwdLogin.Size = new System.Drawing.Size(68, 15);
            this.lblPwdLogin.TabIndex = 24;
            this.lblPwdLogin.Text = "LOGIN Email";
            // 
            // lblUserLogin
            // 
            this.lblUserLogin.AutoSize = true;
            this.lblUserLogin.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserLogin.ForeColor = System.Drawing.Color.DarkViolet;
            this.lblUserLogin.Location = new System.Drawing.Point(13, 28);
            this.lblUserLogin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUserLogin.Name = "lblUserLogin";
            this.lblUserLogin.Size = new System.Drawing.Size(82, 15);
            this.lblUserLogin.TabIndex = 23;
            this.lblUserLogin.Text = "USER Utenza";
            // 
            // resetGrid
            // 
            this.resetGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.resetGrid.Controls.Add(this.gChangePassword);
            this.resetGrid.Location = new System.Drawing.Point(450, 0);
            this.resetGrid.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.resetGrid.Name = "resetGrid";
            this.resetGrid.Size = new System.Drawing.Size(480, 350);
            this.resetGrid.TabIndex = 31;
            // 
            // gChangePassword
            // 
            this.gChangePassword.Controls.Add(this.showHideCheckBox);
            this.gChangePassword.Controls.Add(this.txtConferm);
            this.gChangePassword.Controls.Add(this.lblNew);
            this.gChangePassword.Controls.Add(this.txtNew);
            this.gChangePassword.Controls.Add(this.txtCurrent);
            this.gChangePassword.Controls.Add(this.lbConfirm);
            this.gChangePassword.Controls.Add(this.lblCurrent);
            this.gChangePassword.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gChangePassword.Location = new System.Drawing.Point(26, 12);
            this.gChangePassword.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gChangePassword.Name = "gChangePassword";
            this.gChangePassword.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gChangePassword.Size = new System.Drawing.Size(430, 282);
            this.gChangePassword.TabIndex = 24;
            this.gChangePassword.TabStop = false;
            this.gChangePassword.Text = "Cambio password per l\'utente ";
            // 
            // showHideCheckBox
            // 
            this.showHideCheckBox.AutoSize = true;
            this.showHideCheckBox.Location = new System.Drawing.Point(37, 92);
            this.showHideCheckBox.Name = "showHideCheckBox";
            this.showHideCheckBox.Size = new System.Drawing.Size(109, 19);
            this.showHideCheckBox.TabIndex = 28;
            this.showHideCheckBox.Text = "Visualizza testo";
            this.showHideCheckBox.UseVisualStyleBackColor = true;
            this.showHideCheckBox.CheckedChanged += new System.EventHandler(this.CheckBoxPswReset_CheckChanged);
            // 
            // txtConferm
            // 
            this.txtConferm.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtConferm.Location = new System.Drawing.Point(30, 245);
            this.txtConferm.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtConferm.Name = "txtConferm";
            this.txtConferm.Size = new System.Drawing.Size(384, 21);
            this.txtConferm.TabIndex = 7;
            this.txtConferm.UseSystemPasswordChar = true;
            // 
            // lblNew
            // 
            this.lblNew.AutoSize = true;
            this.lblNew.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNew.ForeColor = System.Drawing.Color.DarkViolet;
            this.lblNew.Location = new System.Drawing.Point(10, 220);
            this.lblNew.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNew.Name = "lblNew";
            this.lblNew.Size = new System.Drawing.Size(163, 15);
            this.lblNew.TabIndex = 27;
            this.lblNew.Text = "Conferma nuova password";
            // 
            // txtNew
            // 
            this.txtNew.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNew.Location = new System.Drawing.Point(30, 65);
            this.txtNew.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtNew.Name = "txtNew";
            this.txtNew.Size = new System.Drawing.Size(384, 21);
            this.txtNew.TabIndex = 5;
            this.txtNew.UseSystemPasswordChar = true;
            // 
            // txtCurrent
            // 
            this.txtCurrent.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCurrent.Location = new System.Drawing.Point(30, 175);
            this.txtCurrent.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtCurrent.Name = "txtCurrent";
            this.txtCurrent.Size = new System.Drawing.Size(384, 21);
            this.txtCurrent.TabIndex = 6;
            this.txtCurrent.UseSystemPasswordChar = true;
            // 
            // lbConfirm
            // 
            this.lbConfirm.AutoSize = true;
            this.lbConfirm.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbConfirm.ForeColor = System.Drawing.Color.DarkViolet;
            this.lbConfirm.Location = new System.Drawing.Point(10, 150);
            this.lbConfirm.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbConfirm.Name = "lbConfirm";
            this.lbConfirm.Size = new System.Drawing.Size(105, 15);
            this.lbConfirm.TabIndex = 24;
            this.lbConfirm.Text = "Nuova Password";
            // 
            // lblCurrent
            // 
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrent.ForeColor = System.Drawing.Color.DarkViolet;
            this.lblCurrent.Location = new System.Drawing.Point(10, 40);
            this.lblCurrent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(120, 15);
            this.lblCurrent.TabIndex = 23;
            this.lblCurrent.Text = "Password Corrente";
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.Location = new System.Drawing.Point(400, 365);
            this.okButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(70, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.CloseDialogOrOk);
            // 
            // cancelButton
            // 
            this.cancelButton.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(320, 365);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(70, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelDialogOrResetGridVisible);
            // 
            // SsoLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 401);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.resetGrid);
            this.Controls.Add(this.loginGrid);
            this.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(440, 0);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SsoLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SsoLogin_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SsoLogin_FormClosed);
            this.loginGrid.ResumeLayout(false);
            this.dResetFlow.ResumeLayout(false);
            this.dResetFlow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MilleLogoPictBox)).EndInit();
            this.gLogin.ResumeLayout(false);
            this.gLogin.PerformLayout();
            this.resetGrid.ResumeLayout(false);
            this.gChangePassword.ResumeLayout(false);
            this.gChangePassword.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// loginGrid holds the account picker and the action buttons, and resetGrid holds the
        /// password-change fields. Both are created in InitializeComponent and swapped by
        /// visibility.
        /// </summary>
        private System.Windows.Forms.Panel loginGrid;
        private System.Windows.Forms.GroupBox gLogin;
        /// <summary>
        /// Owner-drawn and limited to the list, so its items are only the display names added by
        /// the constructor.
        /// </summary>
        private System.Windows.Forms.ComboBox cboUserList;
        private System.Windows.Forms.TextBox txtUserLogin;
        private System.Windows.Forms.Label lblPwdLogin;
        private System.Windows.Forms.Label lblUserLogin;
        private System.Windows.Forms.GroupBox dResetFlow;
        private System.Windows.Forms.Label whenLogginLabel;
        private System.Windows.Forms.Label signUptoUseHelpDesk;
        private System.Windows.Forms.Label claimActivationCodesLabel;
        private System.Windows.Forms.Label atLaunchLabel;
        private System.Windows.Forms.PictureBox MilleLogoPictBox;
        private System.Windows.Forms.Button activationCodesButton;
        private System.Windows.Forms.Button helpDeskButton;
        private System.Windows.Forms.Button passwordButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox showHidePasswordLog;
        private System.Windows.Forms.Panel resetGrid;
        private System.Windows.Forms.GroupBox gChangePassword;
        private System.Windows.Forms.CheckBox showHideCheckBox;
        private System.Windows.Forms.TextBox txtConferm;
        private System.Windows.Forms.Label lblNew;
        private System.Windows.Forms.TextBox txtNew;
        private System.Windows.Forms.TextBox txtCurrent;
        private System.Windows.Forms.Label lbConfirm;
        private System.Windows.Forms.Label lblCurrent;
        private System.Windows.Forms.LinkLabel passwordLink;
    }
}
