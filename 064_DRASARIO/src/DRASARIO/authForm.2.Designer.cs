using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRASARIO
{
	partial class authForm
	{
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private IContainer components;

		/// <summary> 
		/// Pulire le risorse in uso.
		/// </summary>
		/// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlChange = new System.Windows.Forms.Panel();
			this.chkShowChangePwd = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtRptPasswordValue = new System.Windows.Forms.TextBox();
			this.lblRptPasswordTitle = new System.Windows.Forms.Label();
			this.txtOldPasswordValue = new System.Windows.Forms.TextBox();
			this.lblOldPasswordTitle = new System.Windows.Forms.Label();
			this.btnChange = new System.Windows.Forms.Button();
			this.txtNewPasswordValue = new System.Windows.Forms.TextBox();
			this.lblNewPasswordTitle = new System.Windows.Forms.Label();
			this.pnlMedico = new System.Windows.Forms.Panel();
			this.lblMedicoValue = new System.Windows.Forms.Label();
			this.lblMedicoTitle = new System.Windows.Forms.Label();
			this.pnlLogin = new System.Windows.Forms.Panel();
			this.chkShowPwd = new System.Windows.Forms.CheckBox();
			this.lnkChangePassword = new System.Windows.Forms.LinkLabel();
			this.lnkResetPassword = new System.Windows.Forms.LinkLabel();
			this.btnLogin = new System.Windows.Forms.Button();
			this.txtPasswordValue = new System.Windows.Forms.TextBox();
			this.lblPasswordTitle = new System.Windows.Forms.Label();
			this.pnlChange.SuspendLayout();
			this.pnlMedico.SuspendLayout();
			this.pnlLogin.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlChange
			// 
			this.pnlChange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlChange.Controls.Add(this.chkShowChangePwd);
			this.pnlChange.Controls.Add(this.btnCancel);
			this.pnlChange.Controls.Add(this.txtRptPasswordValue);
			this.pnlChange.Controls.Add(this.lblRptPasswordTitle);
			this.pnlChange.Controls.Add(this.txtOldPasswordValue);
			this.pnlChange.Controls.Add(this.lblOldPasswordTitle);
			this.pnlChange.Controls.Add(this.btnChange);
			this.pnlChange.Controls.Add(this.txtNewPasswordValue);
			this.pnlChange.Controls.Add(this.lblNewPasswordTitle);
			this.pnlChange.Location = new System.Drawing.Point(310, 70);
			this.pnlChange.Name = "pnlChange";
			this.pnlChange.Size = new System.Drawing.Size(380, 260);
			this.pnlChange.TabIndex = 15;
			// 
			// chkShowChangePwd
			// 
			this.chkShowChangePwd.AutoSize = true;
			this.chkShowChangePwd.Location = new System.Drawing.Point(35, 53);
			this.chkShowChangePwd.Name = "chkShowChangePwd";
			this.chkShowChangePwd.Size = new System.Drawing.Size(99, 17);
			this.chkShowChangePwd.TabIndex = 6;
			this.chkShowChangePwd.Text = "Mostra caratteri";
			this.chkShowChangePwd.UseVisualStyleBackColor = true;
			this.chkShowChangePwd.CheckedChanged += new System.EventHandler(this.chkShowChangePwd_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(135, 212);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(81, 33);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Annulla";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// txtRptPasswordValue
			// 
			this.txtRptPasswordValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtRptPasswordValue.Location = new System.Drawing.Point(25, 172);
			this.txtRptPasswordValue.Name = "txtRptPasswordValue";
			this.txtRptPasswordValue.Size = new System.Drawing.Size(280, 22);
			this.txtRptPasswordValue.TabIndex = 8;
			this.txtRptPasswordValue.UseSystemPasswordChar = true;
			// 
			// lblRptPasswordTitle
			// 
			this.lblRptPasswordTitle.AutoSize = true;
			this.lblRptPasswordTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRptPasswordTitle.Location = new System.Drawing.Point(25, 152);
			this.lblRptPasswordTitle.Name = "lblRptPasswordTitle";
			this.lblRptPasswordTitle.Size = new System.Drawing.Size(190, 16);
			this.lblRptPasswordTitle.TabIndex = 19;
			this.lblRptPasswordTitle.Text = "Conferma nuova password";
			// 
			// txtOldPasswordValue
			// 
			this.txtOldPasswordValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtOldPasswordValue.Location = new System.Drawing.Point(25, 25);
			this.txtOldPasswordValue.Name = "txtOldPasswordValue";
			this.txtOldPasswordValue.Size = new System.Drawing.Size(280, 22);
			this.txtOldPasswordValue.TabIndex = 5;
			this.txtOldPasswordValue.UseSystemPasswordChar = true;
			// 
			// lblOldPasswordTitle
			// 
			this.lblOldPasswordTitle.AutoSize = true;
			this.lblOldPasswordTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblOldPasswordTitle.Location = new System.Drawing.Point(25, 5);
			this.lblOldPasswordTitle.Name = "lblOldPasswordTitle";
			this.lblOldPasswordTitle.Size = new System.Drawing.Size(136, 16);
			this.lblOldPasswordTitle.TabIndex = 17;
			this.lblOldPasswordTitle.Text = "Password corrente";
			// 
			// btnChange
			// 
			this.btnChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnChange.Location = new System.Drawing.Point(25, 212);
			this.btnChange.Name = "btnChange";
			this.btnChange.Size = new System.Drawing.Size(81, 33);
			this.btnChange.TabIndex = 9;
			this.btnChange.Text = "Conferma";
			this.btnChange.UseVisualStyleBackColor = true;
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			// 
			// txtNewPasswordValue
			// 
			this.txtNewPasswordValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNewPasswordValue.Location = new System.Drawing.Point(25, 117);
			this.txtNewPasswordValue.Name = "txtNewPasswordValue";
			this.txtNewPasswordValue.Size = new System.Drawing.Size(280, 22);
			this.txtNewPasswordValue.TabIndex = 7;
			this.txtNewPasswordValue.UseSystemPasswordChar = true;
			// 
			// lblNewPasswordTitle
			// 
			this.lblNewPasswordTitle.AutoSize = true;
			this.lblNewPasswordTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNewPasswordTitle.Location = new System.Drawing.Point(25, 97);
			this.lblNewPasswordTitle.Name = "lblNewPasswordTitle";
			this.lblNewPasswordTitle.Size = new System.Drawing.Size(123, 16);
			this.lblNewPasswordTitle.TabIndex = 14;
			this.lblNewPasswordTitle.Text = "Nuova password";
			// 
			// pnlMedico
			// 
			this.pnlMedico.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMedico.Controls.Add(this.lblMedicoValue);
			this.pnlMedico.Controls.Add(this.lblMedicoTitle);
			this.pnlMedico.Location = new System.Drawing.Point(0, 0);
			this.pnlMedico.Name = "pnlMedico";
			this.pnlMedico.Size = new System.Drawing.Size(380, 70);
			this.pnlMedico.TabIndex = 16;
			// 
			// lblMedicoValue
			// 
			this.lblMedicoValue.AutoSize = true;
			this.lblMedicoValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMedicoValue.Location = new System.Drawing.Point(25, 45);
			this.lblMedicoValue.Name = "lblMedicoValue";
			this.lblMedicoValue.Size = new System.Drawing.Size(73, 16);
			this.lblMedicoValue.TabIndex = 19;
			this.lblMedicoValue.Text = "[cf medico]";
			// 
			// lblMedicoTitle
			// 
			this.lblMedicoTitle.AutoSize = true;
			this.lblMedicoTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMedicoTitle.Location = new System.Drawing.Point(25, 25);
			this.lblMedicoTitle.Name = "lblMedicoTitle";
			this.lblMedicoTitle.Size = new System.Drawing.Size(58, 16);
			this.lblMedicoTitle.TabIndex = 18;
			this.lblMedicoTitle.Text = "Medico";
			// 
			// pnlLogin
			// 
			this.pnlLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlLogin.Controls.Add(this.chkShowPwd);
			this.pnlLogin.Controls.Add(this.lnkChangePassword);
			this.pnlLogin.Controls.Add(this.lnkResetPassword);
			this.pnlLogin.Controls.Add(this.btnLogin);
			this.pnlLogin.Controls.Add(this.txtPasswordValue);
			this.pnlLogin.Controls.Add(this.lblPasswordTitle);
			this.pnlLogin.Location = new System.Drawing.Point(0, 70);
			this.pnlLogin.Name = "pnlLogin";
			this.pnlLogin.Size = new System.Drawing.Size(380, 260);
			this.pnlLogin.TabIndex = 17;
			// 
			// chkShowPwd
			// 
			this.chkShowPwd.AutoSize = true;
			this.chkShowPwd.Location = new System.Drawing.Point(35, 53);
			this.chkShowPwd.Name = "chkShowPwd";
			this.chkShowPwd.Size = new System.Drawing.Size(99, 17);
			this.chkShowPwd.TabIndex = 1;
			this.chkShowPwd.Text = "Mostra caratteri";
			this.chkShowPwd.UseVisualStyleBackColor = true;
			this.chkShowPwd.CheckedChanged += new System.EventHandler(this.chkShowPwd_CheckedChanged);
			// 
			// lnkChangePassword
			// 
			this.lnkChangePassword.AutoSize = true;
			this.lnkChangePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkChangePassword.Location = new System.Drawing.Point(25, 195);
			this.lnkChangePassword.Name = "lnkChangePassword";
			this.lnkChangePassword.Size = new System.Drawing.Size(119, 17);
			this.lnkChangePassword.TabIndex = 4;
			this.lnkChangePassword.TabStop = true;
			this.lnkChangePassword.Text = "Cambio password";
			this.lnkChangePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkChangePassword_LinkClicked);
			// 
			// lnkResetPassword
			// 
			this.lnkResetPassword.AutoSize = true;
			this.lnkResetPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkResetPassword.Location = new System.Drawing.Point(25, 155);
			this.lnkResetPassword.Name = "lnkResetPassword";
			this.lnkResetPassword.Size = new System.Drawing.Size(187, 17);
			this.lnkResetPassword.TabIndex = 3;
			this.lnkResetPassword.TabStop = true;
			this.lnkResetPassword.Text = "Non ricordo la mia password";
			this.lnkResetPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkResetPassword_LinkClicked);
			// 
			// btnLogin
			// 
			this.btnLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnLogin.Location = new System.Drawing.Point(25, 89);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(81, 33);
			this.btnLogin.TabIndex = 2;
			this.btnLogin.Text = "Accedi";
			this.btnLogin.UseVisualStyleBackColor = true;
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// txtPasswordValue
			// 
			this.txtPasswordValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPasswordValue.Location = new System.Drawing.Point(25, 25);
			this.txtPasswordValue.Name = "txtPasswordValue";
			this.txtPasswordValue.Size = new System.Drawing.Size(280, 22);
			this.txtPasswordValue.TabIndex = 0;
			this.txtPasswordValue.UseSystemPasswordChar = true;
			// 
			// lblPasswordTitle
			// 
			this.lblPasswordTitle.AutoSize = true;
			this.lblPasswordTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPasswordTitle.Location = new System.Drawing.Point(25, 5);
			this.lblPasswordTitle.Name = "lblPasswordTitle";
			this.lblPasswordTitle.Size = new System.Drawing.Size(75, 16);
			this.lblPasswordTitle.TabIndex = 9;
			this.lblPasswordTitle.Text = "Password";
			// 
			// authForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 331);
			this.Controls.Add(this.pnlChange);
			this.Controls.Add(this.pnlLogin);
			this.Controls.Add(this.pnlMedico);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "authForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Autenticazione medico";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.authForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.authForm_FormClosed);
			this.pnlChange.ResumeLayout(false);
			this.pnlChange.PerformLayout();
			this.pnlMedico.ResumeLayout(false);
			this.pnlMedico.PerformLayout();
			this.pnlLogin.ResumeLayout(false);
			this.pnlLogin.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel pnlChange;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtRptPasswordValue;
		private System.Windows.Forms.Label lblRptPasswordTitle;
		private System.Windows.Forms.TextBox txtOldPasswordValue;
		private System.Windows.Forms.Label lblOldPasswordTitle;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.TextBox txtNewPasswordValue;
		private System.Windows.Forms.Label lblNewPasswordTitle;
		private System.Windows.Forms.Panel pnlMedico;
		private System.Windows.Forms.Label lblMedicoValue;
		private System.Windows.Forms.Label lblMedicoTitle;
		private System.Windows.Forms.Panel pnlLogin;
		private System.Windows.Forms.LinkLabel lnkChangePassword;
		private System.Windows.Forms.LinkLabel lnkResetPassword;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.TextBox txtPasswordValue;
		private System.Windows.Forms.Label lblPasswordTitle;
		private System.Windows.Forms.CheckBox chkShowPwd;
		private System.Windows.Forms.CheckBox chkShowChangePwd;
	}
}
