/*
 * Shows a login dialog that lists the users returned by LogicLogin.LoadUtenti in a combo box and
 * accepts a typed name and password when they match a loaded user, ignoring case. On success the
 * matching user is left in medicoMw and the dialog closes with OK. With no users, or when the user
 * chooses ESCI, it closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Beans;
using System.Collections.Generic;
using GestioneAllegatiLib;

namespace IntegrazioneFENRATRA
{
    public partial class frmLogin : System.Windows.Forms.Form
    {
        public LogicLogin logicaLogin;
        /// <summary>
        /// Set only by a successful match; the caller reads it after an OK result.
        /// </summary>
        public IUser medicoMw;
        /// <summary>
        /// Filled alongside the combo items, so it holds exactly the users offered for login.
        /// </summary>
        List<IUser> utenti;


        public frmLogin()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            utenti = new List<IUser>();
            logicaLogin = new LogicLogin();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void bLogin_Click(object sender, System.EventArgs e)
        {
            // An empty field makes CheckData show its own message, after which this branch also
            // shows the wrong-password box.
            if (bAccept()) {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("Password Sbagliata", "Login error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                tbPassword.Text = string.Empty;
            }
        }


        private bool bAccept()
        {
            if(!CheckData())
                return false;

            bool bAccepted = false;
            string strErrorMessage = string.Empty;
            string username = cmb_user_name.Text;
            string password = tbPassword.Text;

            // The loop does not break, so if several users match, the last one wins.
            foreach (IUser u in utenti)
            {
                // Both name and password are compared after ToUpperInvariant; for example
                // "user1"/"pw" matches a stored "USER1"/"PW".
                if (username.ToUpperInvariant() == ((INorvatecUser)u).Username.ToUpperInvariant() && password.ToUpperInvariant() == ((INorvatecUser)u).Password.ToUpperInvariant())
                {
                    medicoMw = u;
                    bAccepted = true;
                }
            }

            return bAccepted;
        }


        private bool CheckData()
        {
            bool errors = false;
            string messageErrore = "";

            if(String.IsNullOrEmpty(cmb_user_name.Text))
            {
                messageErrore += "Nome Utente Vuoto!\n";
                errors = true;
            }

            if(String.IsNullOrEmpty(tbPassword.Text)) 
            {
                messageErrore += "Password Vuota!\n";
                errors = true;
            }

            if(errors)
            {
                MessageBox.Show( messageErrore, "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Hand );
            }

            return !errors;
        }

        
        /// <summary>
        /// When no users are loaded, the dialog is closed with Cancel after the message; otherwise
        /// the first user is preselected.
        /// </summary>
        private void _load_users()
        {
            foreach (IUser u in logicaLogin.LoadUtenti())
            {
                cmb_user_name.Items.Add(((INorvatecUser)u).Username);
                utenti.Add(u);
            }

            if (cmb_user_name.Items.Count == 0)
            {
                if (MessageBox.Show("Nessun utente Millewin trovato") == DialogResult.OK)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else if (cmb_user_name.Items.Count > 0)
                cmb_user_name.SelectedIndex = 0;
        }

        private void Login_Load(object sender, System.EventArgs e)
        {
            _load_users();
            tbPassword.Text = string.Empty;
            tbPassword.Focus();
            
        }

        private void tbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The click handler ignores its arguments, so passing null is enough to reuse it
                // for Enter.
                bLogin_Click(null, null);
            }
        }
    }
}
