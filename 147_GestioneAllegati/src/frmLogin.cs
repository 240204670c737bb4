using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using GestioneAllegatiLib;

namespace GestioneAllegati
{
    /// <summary>
    /// Added: the login asked for when the program starts without a doctor, written from its caller
    /// (frmGestioneAllegati_Load): it lists the Millewin users and checks the password through
    /// LogicLogin.Accept, which takes both values hex-encoded; medicoMw holds the accepted user.
    /// </summary>
    public class frmLogin : Form
    {
        public IUser medicoMw;
        private readonly LogicLogin logicaLogin = new LogicLogin();
        private readonly List<IUser> utenti = new List<IUser>();
        private readonly ComboBox cmb_user_name = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 260 };
        private readonly TextBox tbPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 42), Width = 260 };

        public frmLogin()
        {
            Text = "Login";
            Size = new Size(300, 150);
            StartPosition = FormStartPosition.CenterScreen;
            Button bLogin = new Button { Text = "OK", Location = new Point(116, 72) };
            Button btnCancel = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel, Location = new Point(197, 72) };
            bLogin.Click += bLogin_Click;
            Controls.AddRange(new Control[] { cmb_user_name, tbPassword, bLogin, btnCancel });
            AcceptButton = bLogin;
            CancelButton = btnCancel;
            Load += Login_Load;
        }

        private void Login_Load(object sender, EventArgs e)
        {
            foreach (IUser u in logicaLogin.LoadUtenti())
            {
                cmb_user_name.Items.Add(u.IdMw.IdStr);
                utenti.Add(u);
            }
            if (cmb_user_name.Items.Count > 0)
                cmb_user_name.SelectedIndex = 0;
        }

        private void bLogin_Click(object sender, EventArgs e)
        {
            if (cmb_user_name.SelectedIndex < 0)
                return;
            medicoMw = logicaLogin.Accept(cmb_user_name.Text.StringToHex(), tbPassword.Text.StringToHex());
            if (medicoMw != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("Password Sbagliata", "Login error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                tbPassword.Text = string.Empty;
            }
        }
    }
}
