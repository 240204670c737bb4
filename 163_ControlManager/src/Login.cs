using System.Drawing;
using System.Windows.Forms;
using Beans;
using DAO;
using Utility;

namespace ControlManager
{
    /// <summary>
    /// Sign-in of a host program user (user name and password of the host database), with the
    /// restrictions the caller asks for; with SSO the same credentials also get the SSO token.
    /// UserCorrente stays null when the sign-in does not complete.
    /// </summary>
    public class Login : Form
    {
        private readonly TextBox username = new TextBox { Location = new Point(100, 12), Width = 180 };
        private readonly TextBox password = new TextBox { Location = new Point(100, 40), Width = 180, UseSystemPasswordChar = true };
        private readonly CheckBox local = new CheckBox { Text = "Database locale (portatile)", Location = new Point(100, 66), AutoSize = true };
        private readonly Label error = new Label { Location = new Point(12, 90), Size = new Size(268, 30), ForeColor = Color.DarkRed };

        public Login(bool onlyPractitioner, bool noAdmin, bool noOspiti, bool askLocal, bool ssoActive)
        {
            Text = "Login";
            ClientSize = new Size(292, 158);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            local.Visible = askLocal;
            Controls.Add(new Label { Text = "Utente", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Password", Location = new Point(12, 43), AutoSize = true });
            var ok = new Button { Text = "OK", Location = new Point(124, 124) };
            var cancel = new Button { Text = "Annulla", Location = new Point(205, 124), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { username, password, local, error, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                var db = local.Checked ? GenericUtils.GetParamsForLocalMillePs_dsn(GenericUtils.MilleDbCnnString()) : GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                User user = MillepatPorting.Connetti(username.Text, password.Text, db);
                var tipo = user?.Tipo;
                if (user == null)
                    error.Text = "Nome utente o password non validi";
                else if (onlyPractitioner && tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Titolare && tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Sostituto)
                    error.Text = "L'utente non è un medico";
                else if (noAdmin && tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Amministratore)
                    error.Text = "L'amministratore non può accedere a questa funzione";
                else if (noOspiti && user.SonoOspite)
                    error.Text = "Gli utenti ospiti non possono accedere a questa funzione";
                else
                {
                    if (ssoActive)
                        using (var sso = new DAO_BASE.SSOAccountManager(user.IdMw.IdStr))
                            SSOToken = sso.GetAccessTokenByUserAndPwd(username.Text, password.Text, DAO_BASE.SSOAccountManager.CachingMode.ReadWrite, out _);
                    UserCorrente = user;
                    ConnectToLocal = local.Checked;
                    DialogResult = DialogResult.OK;
                }
            };
        }

        public User UserCorrente { get; private set; }

        public bool ConnectToLocal { get; private set; }

        public string SSOToken { get; private set; }
    }
}
