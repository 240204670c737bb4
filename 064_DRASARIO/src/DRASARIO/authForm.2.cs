using System;
using System.Windows.Forms;

namespace DRASARIO
{
	internal partial class authForm : Form
	{
		#region properties

		/// <summary>
		/// Azione richiesta da maschera di autenticazione per il medico
		/// </summary>
		public RequiredAction RequiredAction { get; internal set; }

		/// <summary>
		/// Password corrente inserita dal medico in maschera
		/// </summary>
		public string CurrentPassword { get; internal set; }

		/// <summary>
		/// Nuova password inserita (eventualmente) dal medico in maschera
		/// </summary>
		public string NewPassword { get; internal set; }

		#endregion

		#region init and load

		/// <summary>
		/// Costruttore di classe
		/// </summary>
		/// <param name="cfMedico">Codice fiscale del medico delegato</param>
		public authForm(string cfMedico)
		{
			InitializeComponent();

			// gestione dei pannelli
			pnlLogin.Left = 0;
			pnlChange.Left = 0;
			pnlLogin.Visible = true;
			pnlChange.Visible = false;
			this.AcceptButton = this.btnLogin;

			// inizializzazioni varie
			this.lblMedicoValue.Text = cfMedico;
		}

		/// <summary>
		/// Richiesta di cambiare la password
		/// Presentazione dei campi per l'input
		/// </summary>
		private void lnkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// gestione dei pannelli
			pnlLogin.Visible = false;
			pnlChange.Visible = true;
			this.AcceptButton = this.btnChange;
		}

		#endregion

		#region chiamate servizio

		/// <summary>
		/// Login del medico
		/// </summary>
		private void btnLogin_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(this.txtPasswordValue.Text))
			{
				MessageBox.Show("Valorizzare il campo password!", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			this.RequiredAction = RequiredAction.Login;
			this.CurrentPassword = this.txtPasswordValue.Text;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Richiesta di resettare la password
		/// </summary>
		private void lnkResetPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.RequiredAction = RequiredAction.ResetPassword;
			this.CurrentPassword = string.Empty;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Conferma richiesta di cambio password del medico
		/// </summary>
		private void btnChange_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(this.txtOldPasswordValue.Text) ||
				string.IsNullOrWhiteSpace(this.txtNewPasswordValue.Text) ||
				string.IsNullOrWhiteSpace(this.txtRptPasswordValue.Text))
			{
				MessageBox.Show("Tutti i campi devono essere valorizzati!", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			if (!this.txtNewPasswordValue.Text.Equals(this.txtRptPasswordValue.Text))
			{
				MessageBox.Show("I campi ''Nuova passowrd'' e ''Conferma nuova password'' devono essere uguali!", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			this.RequiredAction = RequiredAction.ChangePassword;
			this.CurrentPassword = this.txtOldPasswordValue.Text;
			this.NewPassword = this.txtNewPasswordValue.Text;
			this.DialogResult = DialogResult.OK;
		}

		#endregion

		#region gestione controlli in maschera

		/// <summary>
		/// Annulo la richiesta di cambiare la password.
		/// Torno alla login
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// gestione dei pannelli
			pnlLogin.Visible = true;
			pnlChange.Visible = false;
			this.AcceptButton = this.btnLogin;
		}

		#endregion

		#region uscita dalla maschera

		/// <summary>
		/// Intercetto l'uscita dalla maschera in modo solo testuale
		/// </summary>
		private void authForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason.Equals(CloseReason.UserClosing))
				e.Cancel = false;
		}

		/// <summary>
		/// Intercetto l'uscita dalla maschera in modo effettivo
		/// </summary>
		private void authForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (e.CloseReason.Equals(CloseReason.UserClosing))
			{
				// pulisco le password per sicurezza
				this.CurrentPassword = string.Empty;
				this.DialogResult = DialogResult.Cancel;
			}
		}

		#endregion

		#region password shows o hide

		/// <summary>
		/// Cambiamento dello stato di visibilità dei caratteri della password in Login
		/// </summary>
		private void chkShowPwd_CheckedChanged(object sender, EventArgs e)
		{
			this.txtPasswordValue.UseSystemPasswordChar = !this.chkShowPwd.Checked;
		}

		/// <summary>
		/// Cambiamento dello stato di visibilità dei caratteri delle passowrd in Cambio password
		/// </summary>
		private void chkShowChangePwd_CheckedChanged(object sender, EventArgs e)
		{
			this.txtOldPasswordValue.UseSystemPasswordChar = !this.chkShowChangePwd.Checked;
			this.txtNewPasswordValue.UseSystemPasswordChar = !this.chkShowChangePwd.Checked;
			this.txtRptPasswordValue.UseSystemPasswordChar = !this.chkShowChangePwd.Checked;
		}

		#endregion

	}
}
