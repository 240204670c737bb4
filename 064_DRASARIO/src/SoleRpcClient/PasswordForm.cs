using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SoleRpcClient
{
    internal class PasswordForm : Form
    {
        private CredentialAction action;

        private string password;

        private string newPassword;

        private IContainer components;

        private Panel panelChange;

        private Button buttonBack;

        private TextBox textBoxConfirmPassword;

        private Label labelConfirmPassword;

        private TextBox textBoxOldPassword;

        private Label labelOldPassword;

        private Button buttonChange;

        private TextBox textBoxNewPassword;

        private Label labelNewPassword;

        private Panel panelHeader;

        private Label labelMessage;

        private Label labelTitle;

        private Panel panelLogin;

        private LinkLabel linkChangePassword;

        private LinkLabel linkSkip;

        private Button buttonOk;

        private TextBox textBoxPassword;

        private Label labelPassword;

        private CheckBox checkBoxShowPassword;

        private CheckBox checkBoxShowChangePasswords;

        /// <summary>
        /// Set by the dialog's buttons and links; the caller reads it after the form closes with
        /// OK.
        /// </summary>
        public CredentialAction Action
        {
            get { return action; }
            internal set { action = value; }
        }

        public string Password
        {
            get { return password; }
            internal set { password = value; }
        }

        public string NewPassword
        {
            get { return newPassword; }
            internal set { newPassword = value; }
        }

        /// <summary>
        /// The designer places panelChange at x=310, so both panels are moved to x=0 here to stack
        /// them; only one is visible at a time, and AcceptButton follows the visible one.
        /// </summary>
        public PasswordForm(string message)
        {
            RuntimeInitializer.Initialize();
            InitializeComponent();
            panelLogin.Left = 0;
            panelChange.Left = 0;
            panelLogin.Visible = true;
            panelChange.Visible = false;
            AcceptButton = buttonOk;
            labelMessage.Text = message;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(textBoxPassword.Text))
            {
                Action = CredentialAction.Entered;
                Password = textBoxPassword.Text;
                DialogResult = DialogResult.OK;
                return;
            }
            // An empty or whitespace-only entry never closes the dialog; the user stays on the
            // login view with an error box.
            MessageBox.Show(EncodedStrings.Get(-2021649642 ^ -2021649642), EncodedStrings.Get(2023078331 ^ -839422558 ^ -1251814311), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void linkSkip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Action = CredentialAction.Skipped;
            // Skipping leaves NewPassword untouched, so the caller should read it only when Action
            // is Changed.
            Password = string.Empty;
            DialogResult = DialogResult.OK;
        }

        private void linkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            panelLogin.Visible = false;
            panelChange.Visible = true;
            AcceptButton = buttonChange;
        }

        private void buttonChange_Click(object sender, EventArgs e)
        {
            // All three fields must be non-blank before the match check runs, so a blank field
            // reports its own error rather than a mismatch.
            if (!string.IsNullOrWhiteSpace(textBoxOldPassword.Text) && !string.IsNullOrWhiteSpace(textBoxNewPassword.Text) && !string.IsNullOrWhiteSpace(textBoxConfirmPassword.Text))
            {
                // String.Equals is ordinal and case-sensitive, so entries differing only in case
                // count as a mismatch.
                if (textBoxNewPassword.Text.Equals(textBoxConfirmPassword.Text))
                {
                    Action = CredentialAction.Changed;
                    // For a change, Password carries the current password and NewPassword the
                    // replacement.
                    Password = textBoxOldPassword.Text;
                    NewPassword = textBoxNewPassword.Text;
                    DialogResult = DialogResult.OK;
                    return;
                }
                MessageBox.Show(EncodedStrings.Get(~552958085 ^ -552958176), EncodedStrings.Get(-1904582700 ^ -1904582764), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            MessageBox.Show(EncodedStrings.Get(-1597612749 ^ -1597612599), EncodedStrings.Get(unchecked(-880348942 - 706384488) ^ -1586733366), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            panelLogin.Visible = true;
            panelChange.Visible = false;
            AcceptButton = buttonOk;
        }

        /// <summary>
        /// Setting Cancel to false lets a user close go through even if another handler tried to
        /// block it.
        /// </summary>
        private void PasswordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = false;
            }
        }

        private void checkBoxShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box shows the typed characters; unchecking masks them again.
            textBoxPassword.UseSystemPasswordChar = !checkBoxShowPassword.Checked;
        }

        /// <summary>
        /// One box controls all three change-view fields together, so they are always masked or
        /// shown alike.
        /// </summary>
        private void checkBoxShowChangePasswords_CheckedChanged(object sender, EventArgs e)
        {
            textBoxOldPassword.UseSystemPasswordChar = !checkBoxShowChangePasswords.Checked;
            textBoxNewPassword.UseSystemPasswordChar = !checkBoxShowChangePasswords.Checked;
            textBoxConfirmPassword.UseSystemPasswordChar = !checkBoxShowChangePasswords.Checked;
        }

        /// <summary>
        /// Closing from the title bar clears Password and reports Cancel, so a cancelled dialog
        /// never hands back typed text.
        /// </summary>
        private void PasswordForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                Password = string.Empty;
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panelChange = new Panel();
            checkBoxShowChangePasswords = new CheckBox();
            buttonBack = new Button();
            textBoxConfirmPassword = new TextBox();
            labelConfirmPassword = new Label();
            textBoxOldPassword = new TextBox();
            labelOldPassword = new Label();
            buttonChange = new Button();
            textBoxNewPassword = new TextBox();
            labelNewPassword = new Label();
            panelHeader = new Panel();
            labelMessage = new Label();
            labelTitle = new Label();
            panelLogin = new Panel();
            checkBoxShowPassword = new CheckBox();
            linkChangePassword = new LinkLabel();
            linkSkip = new LinkLabel();
            buttonOk = new Button();
            textBoxPassword = new TextBox();
            labelPassword = new Label();
            panelChange.SuspendLayout();
            panelHeader.SuspendLayout();
            panelLogin.SuspendLayout();
            SuspendLayout();
            panelChange.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelChange.Controls.Add(checkBoxShowChangePasswords);
            panelChange.Controls.Add(buttonBack);
            panelChange.Controls.Add(textBoxConfirmPassword);
            panelChange.Controls.Add(labelConfirmPassword);
            panelChange.Controls.Add(textBoxOldPassword);
            panelChange.Controls.Add(labelOldPassword);
            panelChange.Controls.Add(buttonChange);
            panelChange.Controls.Add(textBoxNewPassword);
            panelChange.Controls.Add(labelNewPassword);
            panelChange.Location = new System.Drawing.Point(310, 70);
            panelChange.Name = EncodedStrings.Get(unchecked(976083192 + -1780882054) ^ -804798660);
            panelChange.Size = new System.Drawing.Size(380, 260);
            panelChange.TabIndex = 15;
            checkBoxShowChangePasswords.AutoSize = true;
            checkBoxShowChangePasswords.Location = new System.Drawing.Point(35, 53);
            checkBoxShowChangePasswords.Name = EncodedStrings.Get(1762057341 ^ 1762057497);
            checkBoxShowChangePasswords.Size = new System.Drawing.Size(99, 17);
            checkBoxShowChangePasswords.TabIndex = 6;
            checkBoxShowChangePasswords.Text = EncodedStrings.Get(2046674641 ^ 2046674777);
            checkBoxShowChangePasswords.UseVisualStyleBackColor = true;
            checkBoxShowChangePasswords.CheckedChanged += checkBoxShowChangePasswords_CheckedChanged;
            buttonBack.Font = new System.Drawing.Font(EncodedStrings.Get(2129108031 ^ 2129108371), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonBack.Location = new System.Drawing.Point(135, 212);
            buttonBack.Name = EncodedStrings.Get(1463349770 ^ 1463350226);
            buttonBack.Size = new System.Drawing.Size(81, 33);
            buttonBack.TabIndex = 10;
            buttonBack.Text = EncodedStrings.Get(~-992893199 ^ 992893152);
            buttonBack.UseVisualStyleBackColor = true;
            buttonBack.Click += buttonBack_Click;
            textBoxConfirmPassword.Font = new System.Drawing.Font(EncodedStrings.Get(255195045 ^ 255194633), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxConfirmPassword.Location = new System.Drawing.Point(25, 172);
            textBoxConfirmPassword.Name = EncodedStrings.Get(~-992893199 ^ 992893710);
            textBoxConfirmPassword.Size = new System.Drawing.Size(280, 22);
            textBoxConfirmPassword.TabIndex = 8;
            textBoxConfirmPassword.UseSystemPasswordChar = true;
            labelConfirmPassword.AutoSize = true;
            labelConfirmPassword.Font = new System.Drawing.Font(EncodedStrings.Get(817178625 ^ -470456576 ^ -750760275), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelConfirmPassword.Location = new System.Drawing.Point(25, 152);
            labelConfirmPassword.Name = EncodedStrings.Get(1437586112 ^ 1437585642);
            labelConfirmPassword.Size = new System.Drawing.Size(190, 16);
            labelConfirmPassword.TabIndex = 19;
            labelConfirmPassword.Text = EncodedStrings.Get(~-953238671 ^ 953239258);
            textBoxOldPassword.Font = new System.Drawing.Font(EncodedStrings.Get(-1023070164 ^ -1023069824), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxOldPassword.Location = new System.Drawing.Point(25, 25);
            textBoxOldPassword.Name = EncodedStrings.Get(-634639539 ^ -101409910 ^ 601403969);
            textBoxOldPassword.Size = new System.Drawing.Size(280, 22);
            textBoxOldPassword.TabIndex = 5;
            textBoxOldPassword.UseSystemPasswordChar = true;
            labelOldPassword.AutoSize = true;
            labelOldPassword.Font = new System.Drawing.Font(EncodedStrings.Get(1462702639 ^ 1462702979), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelOldPassword.Location = new System.Drawing.Point(25, 5);
            labelOldPassword.Name = EncodedStrings.Get(~1029753393 ^ -1029752962);
            labelOldPassword.Size = new System.Drawing.Size(136, 16);
            labelOldPassword.TabIndex = 17;
            labelOldPassword.Text = EncodedStrings.Get(1564667596 ^ 1564666902);
            buttonChange.Font = new System.Drawing.Font(EncodedStrings.Get(unchecked(-1684335041 - -269659745) ^ -1414675188), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonChange.Location = new System.Drawing.Point(25, 212);
            buttonChange.Name = EncodedStrings.Get(unchecked(-(-2048879129)) ^ 2048878873);
            buttonChange.Size = new System.Drawing.Size(81, 33);
            buttonChange.TabIndex = 9;
            buttonChange.Text = EncodedStrings.Get(unchecked(-880348942 - 706384488) ^ -1586733668);
            buttonChange.UseVisualStyleBackColor = true;
            buttonChange.Click += buttonChange_Click;
            textBoxNewPassword.Font = new System.Drawing.Font(EncodedStrings.Get(-1296584582 >> 4 ^ -81036629), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxNewPassword.Location = new System.Drawing.Point(25, 117);
            textBoxNewPassword.Name = EncodedStrings.Get(~-992893199 ^ 992893476);
            textBoxNewPassword.Size = new System.Drawing.Size(280, 22);
            textBoxNewPassword.TabIndex = 7;
            textBoxNewPassword.UseSystemPasswordChar = true;
            labelNewPassword.AutoSize = true;
            labelNewPassword.Font = new System.Drawing.Font(EncodedStrings.Get(unchecked(-(737058228)) ^ -737057824), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelNewPassword.Location = new System.Drawing.Point(25, 97);
            labelNewPassword.Name = EncodedStrings.Get(unchecked(-(416682998)) ^ -416682146);
            labelNewPassword.Size = new System.Drawing.Size(123, 16);
            labelNewPassword.TabIndex = 14;
            labelNewPassword.Text = EncodedStrings.Get(unchecked(-880348942 - 706384488) ^ -1586733580);
            panelHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelHeader.Controls.Add(labelMessage);
            panelHeader.Controls.Add(labelTitle);
            panelHeader.Location = new System.Drawing.Point(0, 0);
            panelHeader.Name = EncodedStrings.Get(-461814285 ^ -461814163);
            panelHeader.Size = new System.Drawing.Size(380, 70);
            panelHeader.TabIndex = 16;
            labelMessage.AutoSize = true;
            labelMessage.Font = new System.Drawing.Font(EncodedStrings.Get(~389929541 ^ -389929962), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelMessage.Location = new System.Drawing.Point(25, 45);
            labelMessage.Name = EncodedStrings.Get(unchecked(-(562709520)) ^ -562710460);
            labelMessage.Size = new System.Drawing.Size(73, 16);
            labelMessage.TabIndex = 19;
            labelMessage.Text = EncodedStrings.Get(unchecked(-(-1507966307)) ^ 1507966647);
            labelTitle.AutoSize = true;
            labelTitle.Font = new System.Drawing.Font(EncodedStrings.Get(1314669951 ^ 1314669779), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelTitle.Location = new System.Drawing.Point(25, 25);
            labelTitle.Name = EncodedStrings.Get(-1597612749 ^ -1597612323);
            labelTitle.Size = new System.Drawing.Size(58, 16);
            labelTitle.TabIndex = 18;
            labelTitle.Text = EncodedStrings.Get(1639834708 ^ 1639833690);
            panelLogin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelLogin.Controls.Add(checkBoxShowPassword);
            panelLogin.Controls.Add(linkChangePassword);
            panelLogin.Controls.Add(linkSkip);
            panelLogin.Controls.Add(buttonOk);
            panelLogin.Controls.Add(textBoxPassword);
            panelLogin.Controls.Add(labelPassword);
            panelLogin.Location = new System.Drawing.Point(0, 70);
            panelLogin.Name = EncodedStrings.Get(-1547147818 ^ -1547148856);
            panelLogin.Size = new System.Drawing.Size(380, 260);
            panelLogin.TabIndex = 17;
            checkBoxShowPassword.AutoSize = true;
            checkBoxShowPassword.Location = new System.Drawing.Point(35, 53);
            checkBoxShowPassword.Name = EncodedStrings.Get(-1074484842 ^ -1074483804);
            checkBoxShowPassword.Size = new System.Drawing.Size(99, 17);
            checkBoxShowPassword.TabIndex = 1;
            checkBoxShowPassword.Text = EncodedStrings.Get(-2077969936 >> 2 ^ -519492108);
            checkBoxShowPassword.UseVisualStyleBackColor = true;
            checkBoxShowPassword.CheckedChanged += checkBoxShowPassword_CheckedChanged;
            linkChangePassword.AutoSize = true;
            linkChangePassword.Font = new System.Drawing.Font(EncodedStrings.Get(unchecked(-(562709520)) ^ -562709924), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkChangePassword.Location = new System.Drawing.Point(25, 195);
            linkChangePassword.Name = EncodedStrings.Get(unchecked(1730542530 - 613568864) ^ 1116974632);
            linkChangePassword.Size = new System.Drawing.Size(119, 17);
            linkChangePassword.TabIndex = 4;
            linkChangePassword.TabStop = true;
            linkChangePassword.Text = EncodedStrings.Get(1437586112 ^ 1437587120);
            linkChangePassword.LinkClicked += linkChangePassword_LinkClicked;
            linkSkip.AutoSize = true;
            linkSkip.Font = new System.Drawing.Font(EncodedStrings.Get(1107176882 ^ 1107176478), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkSkip.Location = new System.Drawing.Point(25, 155);
            linkSkip.Name = EncodedStrings.Get(-457640007 ^ -457641173);
            linkSkip.Size = new System.Drawing.Size(187, 17);
            linkSkip.TabIndex = 3;
            linkSkip.TabStop = true;
            linkSkip.Text = EncodedStrings.Get(-1864620403 ^ -1864621509);
            linkSkip.LinkClicked += linkSkip_LinkClicked;
            buttonOk.Font = new System.Drawing.Font(EncodedStrings.Get(1093510910 ^ 1695490072 ^ 606242634), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonOk.Location = new System.Drawing.Point(25, 89);
            buttonOk.Name = EncodedStrings.Get(unchecked(1501818952 - -1408342128) ^ -1384805304);
            buttonOk.Size = new System.Drawing.Size(81, 33);
            buttonOk.TabIndex = 2;
            buttonOk.Text = EncodedStrings.Get(704867432 ^ 704866668);
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            textBoxPassword.Font = new System.Drawing.Font(EncodedStrings.Get(~552958085 ^ -552958250), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxPassword.Location = new System.Drawing.Point(25, 25);
            textBoxPassword.Name = EncodedStrings.Get(-185620460 ^ -185619200);
            textBoxPassword.Size = new System.Drawing.Size(280, 22);
            textBoxPassword.TabIndex = 0;
            textBoxPassword.UseSystemPasswordChar = true;
            labelPassword.AutoSize = true;
            labelPassword.Font = new System.Drawing.Font(EncodedStrings.Get(-892787713 ^ -892788141), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelPassword.Location = new System.Drawing.Point(25, 5);
            labelPassword.Name = EncodedStrings.Get(unchecked(-1684335041 - -269659745) ^ -1414676072);
            labelPassword.Size = new System.Drawing.Size(75, 16);
            labelPassword.TabIndex = 9;
            labelPassword.Text = EncodedStrings.Get(1442390160 >> 4 ^ 90150741);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(384, 331);
            Controls.Add(panelChange);
            Controls.Add(panelLogin);
            Controls.Add(panelHeader);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = EncodedStrings.Get(-1904582700 ^ -1904584028);
            StartPosition = FormStartPosition.CenterScreen;
            Text = EncodedStrings.Get(-1874442431 ^ -1874443579);
            TopMost = true;
            FormClosing += PasswordForm_FormClosing;
            FormClosed += PasswordForm_FormClosed;
            panelChange.ResumeLayout(false);
            panelChange.PerformLayout();
            panelHeader.ResumeLayout(false);
            panelHeader.PerformLayout();
            panelLogin.ResumeLayout(false);
            panelLogin.PerformLayout();
            ResumeLayout(false);
        }
    }
}
