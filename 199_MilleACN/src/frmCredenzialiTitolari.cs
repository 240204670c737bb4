// Added: the dialog frmProprieta opens for a substitute to set the SOGEI (TS) credentials of the holders it works for,
// missing from the first commit: written from that use (UtentiPerCredenziali, the holders) and from frmProprieta's
// check, which reads them back with EncryptedCredentialsWrapper.GetCredenziali("sogei", true, holder's fiscal code).
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Beans;
using DAO.Millewin;
using Elvetia.Millewin.Contract;

namespace MilleACN
{
    public class frmCredenzialiTitolari : Form
    {
        private readonly ComboBox cmbTitolari = new ComboBox { Left = 110, Top = 10, Width = 240, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox tbUsername = new TextBox { Left = 110, Top = 38, Width = 240 };
        private readonly TextBox tbPassword = new TextBox { Left = 110, Top = 66, Width = 240, PasswordChar = '*' };
        private readonly TextBox tbPincode = new TextBox { Left = 110, Top = 94, Width = 240, PasswordChar = '*' };

        public List<User> UtentiPerCredenziali { get; set; }

        public frmCredenzialiTitolari()
        {
            Text = "Credenziali SOGEI dei titolari";
            ClientSize = new System.Drawing.Size(365, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Button save = new Button { Text = "Salva", Left = 190, Top = 125 };
            Button close = new Button { Text = "Chiudi", Left = 275, Top = 125, DialogResult = DialogResult.Cancel };
            string[] labels = { "Titolare", "Utente", "Password", "PIN" };
            for (int i = 0; i < labels.Length; i++)
                Controls.Add(new Label { Text = labels[i], Left = 10, Top = 13 + i * 28, Width = 95 });
            Controls.AddRange(new Control[] { cmbTitolari, tbUsername, tbPassword, tbPincode, save, close });
            CancelButton = close;
            Load += (s, e) =>
            {
                foreach (User u in UtentiPerCredenziali) cmbTitolari.Items.Add(u.CodiceFiscale);
                if (cmbTitolari.Items.Count > 0) cmbTitolari.SelectedIndex = 0;
            };
            cmbTitolari.SelectedIndexChanged += (s, e) =>
            {
                X509Certificate2 cert;
                Credenziali c = EncryptedCredentialsWrapper.GetCredenziali("sogei", true, (string)cmbTitolari.SelectedItem, Globals.Millewin.User, out cert, "_uid", false);
                tbUsername.Text = c.Username; tbPassword.Text = c.Password; tbPincode.Text = c.Pincode;
            };
            save.Click += (s, e) =>
            {
                if (cmbTitolari.SelectedItem == null) return;
                EncryptedCredentialsWrapper.SetCredenziali("sogei", true, (string)cmbTitolari.SelectedItem, Globals.Millewin.User,
                    new Credenziali { Username = tbUsername.Text.Trim(), Password = tbPassword.Text, Pincode = tbPincode.Text });
                MessageBox.Show("Credenziali salvate.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
        }
    }
}
