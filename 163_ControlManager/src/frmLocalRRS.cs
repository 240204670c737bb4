using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Beans;
using MilleBridge;
using MilleBridge.Adapter;
using Utility;

namespace ControlManager
{
    /// <summary>
    /// Local RRS: the RRS.Net credentials each owner doctor keeps on this installation (opened only
    /// when no doctor syncs with the cloud).
    /// </summary>
    public class frmLocalRRS : Form
    {
        private readonly DBConnectionParams db = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        private readonly ComboBox medici = new ComboBox { Location = new Point(100, 12), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox utente = new TextBox { Location = new Point(100, 42), Width = 220 };
        private readonly TextBox password = new TextBox { Location = new Point(100, 72), Width = 220, UseSystemPasswordChar = true };

        public frmLocalRRS()
        {
            Text = "RRS locale";
            ClientSize = new Size(340, 140);
            Controls.Add(new Label { Text = "Medico", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Utente RRS", Location = new Point(12, 45), AutoSize = true });
            Controls.Add(new Label { Text = "Password", Location = new Point(12, 75), AutoSize = true });
            var save = new Button { Text = "Salva", Location = new Point(245, 105) };
            Controls.AddRange(new Control[] { medici, utente, password, save });
            medici.DisplayMember = "Cognome";
            medici.Items.AddRange(new UserAdapter(db).GetTitolari().Cast<object>().ToArray());
            medici.SelectedIndexChanged += (s, e) =>
            {
                string u = string.Empty, p = string.Empty;
                using (var storage = new MilleDbStorage(db))
                    storage.GetCredenzialiRRSNet(((IUser)medici.SelectedItem).IdMw.IdStr, ref u, ref p);
                utente.Text = u;
                password.Text = p;
            };
            save.Click += (s, e) =>
            {
                if (medici.SelectedItem == null) return;
                using (var storage = new MilleDbStorage(db))
                    MessageBox.Show(storage.SetCredenzialiRRSNet(((IUser)medici.SelectedItem).IdMw.IdStr, utente.Text, password.Text)
                        ? "Credenziali salvate." : "Salvataggio non riuscito: " + storage.LastError, Text);
            };
        }
    }
}
