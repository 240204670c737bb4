using System;
using System.Drawing;
using System.Windows.Forms;
using MilleBridge.Adapter;
using Utility;

namespace MillewinExporter
{
    /// <summary>
    /// Sign-in with a host-program user and its local password; user and password start with the
    /// values given. On OK medicoMw is the user signed in.
    /// </summary>
    public class frmMwLogin : Form
    {
        private readonly DBConnectionParams connectionParams;
        private readonly TextBox txtUser = new TextBox { Location = new Point(110, 15), Width = 180 };
        private readonly TextBox txtPassword = new TextBox { Location = new Point(110, 45), Width = 180, UseSystemPasswordChar = true };

        public Beans.IUser medicoMw { get; private set; }

        public frmMwLogin(DBConnectionParams connectionParams, string user, string password)
        {
            this.connectionParams = connectionParams;
            Text = "Accesso Millewin";
            ClientSize = new Size(310, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            txtUser.Text = user;
            txtPassword.Text = password;
            var btnOk = new Button { Text = "OK", Location = new Point(130, 78) };
            var btnCancel = new Button { Text = "Annulla", Location = new Point(215, 78), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { new Label { Text = "Utente", Location = new Point(10, 18) }, txtUser, new Label { Text = "Password", Location = new Point(10, 48) }, txtPassword, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            using (var userAdp = new UserAdapter(connectionParams))
            {
                var user = userAdp.GetUserFromUsername(txtUser.Text);
                if (user == null || !DradeVia.DradeVia.VerifyPassword_LOCAL(user, null, txtPassword.Text, out string message))
                {
                    MessageBox.Show("Utente o password errati", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                medicoMw = user;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
