/*
 * Shows a small always-on-top dialog where the user types a signing token, prefilled once shown
 * with any OTP passed in. OK copies the text box into the public Token field and closes the
 * dialog. The link asks the engine to send a new OTP with the stored credentials and shows an
 * error box when the code is not the success code. A user close with an empty box asks for
 * confirmation and is cancelled unless Yes is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalreDor
{
    /// <summary>
    /// Classe Form di input del token di firma
    /// </summary>
    public class frmToken : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays null unless OK is clicked, and the caller reads it after ShowDialog returns.
        /// </summary>
        public string Token;
        private RalreDorEngine _engine;
        private string _username;
        private string _password;
        private string _otp;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.LinkLabel lnkRequestOtp;
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="engine">Interfaccia verso il server di firma</param>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="otp">Token (One time password) da input sulla form</param>
        public frmToken(RalreDorEngine engine, string username, string password, string otp)
        {
            ModuleInit.Loader.Initialize();
            this.InitializeComponent();
            this._engine = engine;
            this._password = password;
            this._username = username;
            this._otp = otp;
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Token = this.txtToken.Text;
            this.Close();
        }
        private void frmToken_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a close reported as UserClosing with an empty text box asks; Yes lets the form
            // close and any other answer cancels.
            if (string.IsNullOrEmpty(this.txtToken.Text) && e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                if (Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(EncodedText.Strings.Get(91385117 ^ 91385117), EncodedText.Strings.Get(1893939629 >> 1 ^ 946969732), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = false;
                    return;
                }
                e.Cancel = true;
            }
        }
        private void lnkRequestOtp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Response response = this._engine.OTP_request(this._username, this._password);
            if (response.code != EncodedText.Strings.Get(unchecked(-(-395293382)) ^ 395293362))
            {
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(response.code + EncodedText.Strings.Get(-684500158 << 6 ^ -858337030) + response.message, EncodedText.Strings.Get(-504684130 ^ -504684262), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            // The dialog stays open after either outcome, and focus returns to the box so the new
            // OTP can be typed.
            this.txtToken.Focus();
        }
        private void frmToken_Shown(object sender, EventArgs e)
        {
            // The prefill runs on Shown and only for a non-empty OTP, so an empty value leaves the
            // box blank.
            if (!string.IsNullOrEmpty(_otp))
            {
                this.txtToken.Text = this._otp;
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
        /// <summary>
        /// Builds the layout in code, with the OK button set as AcceptButton so Enter confirms. It
        /// also wires the click, link, closing and shown handlers that drive the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtToken = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.lnkRequestOtp = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            this.txtToken.Location = new System.Drawing.Point(5, 8);
            this.txtToken.Name = EncodedText.Strings.Get(-783111829 >> 1 ^ -391556091);
            this.txtToken.Size = new System.Drawing.Size(187, 20);
            this.txtToken.TabIndex = 1;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(198, 6);
            this.btnOk.Name = EncodedText.Strings.Get(1861429702 ^ 1861429506);
            this.btnOk.Size = new System.Drawing.Size(68, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = EncodedText.Strings.Get(~-1845123446 ^ 1845123495);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.lnkRequestOtp.AutoSize = true;
            this.lnkRequestOtp.Location = new System.Drawing.Point(2, 34);
            this.lnkRequestOtp.Name = EncodedText.Strings.Get(-245283086 ^ -245283288);
            this.lnkRequestOtp.Size = new System.Drawing.Size(264, 13);
            this.lnkRequestOtp.TabIndex = 3;
            this.lnkRequestOtp.TabStop = true;
            this.lnkRequestOtp.Text = EncodedText.Strings.Get(1581570667 ^ 1581570713);
            this.lnkRequestOtp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRequestOtp_LinkClicked);
            base.AcceptButton = this.btnOk;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            base.ClientSize = new System.Drawing.Size(284, 56);
            base.Controls.Add(this.lnkRequestOtp);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.txtToken);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            base.Name = EncodedText.Strings.Get(-1958471977 ^ -1958471753);
            base.ShowInTaskbar = false;
            this.Text = EncodedText.Strings.Get(-412837969 << 6 ^ -651826508);
            base.TopMost = true;
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmToken_FormClosing);
            base.Shown += new System.EventHandler(this.frmToken_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
