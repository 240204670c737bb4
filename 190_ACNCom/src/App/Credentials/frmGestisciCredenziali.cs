using System;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;

namespace App.Credentials
{
    /// <summary>The logged-in doctor's credentials for the ACN services (SOGEI user, password, PIN, smart card), saved on OK.</summary>
    public class frmGestisciCredenziali : Form
    {
        private readonly TextBox tbUsername = new TextBox { Left = 110, Top = 12, Width = 200 };
        private readonly TextBox tbPassword = new TextBox { Left = 110, Top = 40, Width = 200, UseSystemPasswordChar = true };
        private readonly TextBox tbPincode = new TextBox { Left = 110, Top = 68, Width = 200, UseSystemPasswordChar = true };
        private readonly CheckBox cbCNS = new CheckBox { Left = 110, Top = 96, Width = 200, Text = "Usa smart card (CNS)" };
        private readonly CredenzialiManager cm = new CredenzialiManager(Globals.Millewin);

        public frmGestisciCredenziali()
        {
            Text = "Gestione credenziali";
            ClientSize = new System.Drawing.Size(330, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            var btnOk = new Button { Text = "OK", Left = 154, Top = 126, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Annulla", Left = 235, Top = 126, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { new Label { Text = "Utente", Left = 12, Top = 15 }, new Label { Text = "Password", Left = 12, Top = 43 },
                new Label { Text = "PIN", Left = 12, Top = 71 }, tbUsername, tbPassword, tbPincode, cbCNS, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Credenziali c = cm.GetCredenziali();
            tbUsername.Text = c.Username;
            tbPassword.Text = c.Password;
            tbPincode.Text = c.Pincode;
            cbCNS.Checked = c.UseSmartCard;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Credenziali c = cm.GetCredenziali();
            c.Username = tbUsername.Text.TrimEnd();
            c.Password = tbPassword.Text.TrimEnd();
            c.Pincode = tbPincode.Text;
            c.UseSmartCard = cbCNS.Checked;
            cm.SetCredenzialiTS(c);
        }
    }
}
