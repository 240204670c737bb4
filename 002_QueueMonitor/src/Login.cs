using System;
using System.Drawing;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;

namespace QueueMonitor
{
    /// <summary>
    /// Asks the host program's user name and password and signs the user in (DAO.LoginManager,
    /// which sets Globals.User); closes with OK only once signed in.
    /// </summary>
    public class Login : Form
    {
        private readonly TextBox txtUsername = new TextBox { Location = new Point(100, 12), Width = 180 };
        private readonly TextBox txtPassword = new TextBox { Location = new Point(100, 40), Width = 180, UseSystemPasswordChar = true };
        private readonly Label lblError = new Label { Location = new Point(12, 70), Size = new Size(268, 30), ForeColor = Color.DarkRed };
        private readonly Button btnOk = new Button { Text = "OK", Location = new Point(124, 104) };
        private readonly Button btnCancel = new Button { Text = "Annulla", Location = new Point(205, 104), DialogResult = DialogResult.Cancel };

        public Login()
        {
            Text = "Login";
            ClientSize = new Size(292, 138);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = "Utente", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Password", Location = new Point(12, 43), AutoSize = true });
            Controls.AddRange(new Control[] { txtUsername, txtPassword, lblError, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string error_message = string.Empty;
            using (DAO.LoginManager login = new DAO.LoginManager(Globals.Millewin))
            {
                if (login.bAccept(txtUsername.Text, txtPassword.Text, ref error_message, null))
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
            }
            lblError.Text = error_message;
        }
    }
}
