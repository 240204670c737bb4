/*
 * Dialog that asks for a username and password for the "Reports" credentials of the current
 * Millewin user. On Load it hides or shows the username field as AskUsername says, fills the
 * fields from EncryptedCredentialsWrapper.GetCredenziali, and disables the save button. Any edit
 * enables that button, and pressing it stores the values with SetCredenziali. OK checks that the
 * required fields are filled and then closes with DialogResult.OK, after which callers read
 * Username and Password.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Elvetia.Millewin.Contract;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Beans;


/// <summary>
/// Form utilizzata per chiedere all'utente di inserire l'identificativo di login
/// </summary>
/// 
namespace Flussi59BisCom
{
    public class FormMultiLogin : Form
    {
        /// <summary>
        /// Indica se non commuta in utente presidio
        /// </summary>
        private bool HaUsername = true;

        /// <summary>
        /// Only its User is used, as the owner of the stored credentials being read and saved.
        /// </summary>
        private IMillewin _millewin;

        private IContainer components = null;
        private Panel pnlBottoni;
        private Button btAnnulla;
        private Button btOk;
        private Panel pnlTesto;
        private Panel pnlCredenziali;
        private TextBox txPassword;
        private TextBox txUtente;
        private Label lbPwd;
        private Label lbPassword;
        private Label lbTesto;
        private Button btSalvaCredenziali;
        private CheckBox cbMostraPassword;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="_millewin"></param>
        public FormMultiLogin(IMillewin _millewin)
        {
            this.HaUsername = true;
            // Must run before lbTesto is touched, since it creates every control.
            InitializeComponent();
            this._millewin = _millewin;
            this.lbTesto.Text = String.Empty;
        }

        /// <summary>
        /// Se valorizzato a false non viene visualizzata la username
        /// </summary>
        public bool AskUsername
        {
            // Write-only, and it must be set before the form loads, because the Load handler and
            // ValidazioneForm read it.
            set
            {
                this.HaUsername = value;
            }
        }

        /// <summary>
        /// Username inserito dall'utente
        /// </summary>
        public string Username
        {
            get
            {
                return this.txUtente.Text;
            }
            set
            {
                this.txUtente.Text = value;
            }
        }

        /// <summary>
        /// Password all'inserita dall'utente
        /// </summary>
        public string Password
        {

            get
            {
                return this.txPassword.Text;
            }
            set
            {
                this.txPassword.Text = value;
            }
        }

        /// <summary>
        /// Permette di visualizzare un testo da parte del programma
        /// </summary>
        public string Testo
        {
            set
            {
                this.lbTesto.Text = value;
            }
        }


        private void btAnnulla_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // On failure DialogResult stays unset, so the modal dialog remains open for
            // correction.
            if (!this.ValidazioneForm())
            {
                return;
            }


            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Rutine di validazuone della form
        /// </summary>
        /// <returns></returns>
        private bool ValidazioneForm()
        {
            // ok is true when a field is missing and the method returns its negation. With the
            // username hidden and the password empty, msg becomes "\r\n- inserire la password",
            // the error box appears and false is returned.
            bool ok = false;
            string msg = "";

            if (this.HaUsername && string.IsNullOrEmpty(this.txUtente.Text))
            {
                msg += "- inserire l'username";
                ok = true;
            }

            if (string.IsNullOrEmpty(this.txPassword.Text))
            {
                msg += "\r\n" + "- inserire la password";
                ok = true;
            }


            if (ok)
            {
                MessageBox.Show(msg, "Autenticazione Multi-Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            return !ok;
        }

        private void FormMultiLogin_CaricaDatiMultiLoginReport(object sender, EventArgs e)
        {
            // lbPassword sits beside txUtente and is hidden along with it.
            lbPassword.Visible = HaUsername;
            txUtente.Visible = HaUsername;
            // Stored values replace whatever was assigned through Password before showing, and
            // Username too when the field is visible.
            Credenziali credenziali = DAO.Millewin.EncryptedCredentialsWrapper.GetCredenziali("Reports", false, string.Empty,
                _millewin.User, out X509Certificate2 cert, "AMBITO_CREDENZIALI", true);

            if (txUtente.Visible)
            {
                txUtente.Text = credenziali.Username;
            }

            txPassword.Text = credenziali.Password;

            // Filling the boxes above raised TextChanged, which enabled this button, so it is
            // disabled again to start clean until the user edits.
            this.btSalvaCredenziali.Enabled = false;
        }

        private void lbTipoAutenticazione_Click(object sender, EventArgs e)
        {
        }

        private void txUtente_TextChanged(object sender, EventArgs e)
        {
            this.btSalvaCredenziali.Enabled = true;
        }

        private void txPassword_TextChanged(object sender, EventArgs e)
        {
            this.btSalvaCredenziali.Enabled = true;
        }

        private void cbMostraPassword_CheckedChanged(object sender, EventArgs e)
        {
            // '\0' shows the text in clear, and '*' masks it.
            this.txPassword.PasswordChar = cbMostraPassword.Checked ? '\0' : '*';
        }

        private void btSalvaCredenziali_Click(object sender, EventArgs e)
        {
            // Unlike ValidazioneForm, both fields are required here even when the username field
            // is hidden.
            if (string.IsNullOrEmpty(this.txUtente.Text) || string.IsNullOrEmpty(this.txPassword.Text))
            {
                MessageBox.Show("Username e/o password sono obbligatori", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DAO.Millewin.EncryptedCredentialsWrapper.SetCredenziali("Reports", false, string.Empty, _millewin.User,
                new Credenziali() 
                { 
                    Username = this.txUtente.Text, 
                    Password = this.txPassword.Text}, null, "AMBITO_CREDENZIALI");
            // Stays disabled until the next edit, showing the saved values match the fields.
            this.btSalvaCredenziali.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panels (text on top, buttons at the bottom, credentials filling the rest) and
        /// attaches the Load, Click, TextChanged and CheckedChanged handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMultiLogin));
            this.pnlBottoni = new Panel();
            this.btAnnulla = new Button();
            this.btOk = new Button();
            this.pnlTesto = new Panel();
            this.lbTesto = new Label();
            this.pnlCredenziali = new Panel();
            this.cbMostraPassword = new CheckBox();
            this.btSalvaCredenziali = new Button();
            this.lbPwd = new Label();
            this.lbPassword = new Label();
            this.txPassword = new TextBox();
            this.txUtente = new TextBox();
            this.pnlBottoni.SuspendLayout();
            this.pnlTesto.SuspendLayout();
            this.pnlCredenziali.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBottoni
            // 
            this.pnlBottoni.Controls.Add(this.btAnnulla);
            this.pnlBottoni.Controls.Add(this.btOk);
            this.pnlBottoni.Dock = DockStyle.Bottom;
            this.pnlBottoni.Location = new Point(0, 180);
            this.pnlBottoni.Name = "pnlBottoni";
            this.pnlBottoni.Size = new Size(342, 40);
            this.pnlBottoni.TabIndex = 0;
            // 
            // btAnnulla
            // 
            this.btAnnulla.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btAnnulla.Location = new Point(218, 10);
            this.btAnnulla.Name = "btAnnulla";
            this.btAnnulla.Size = new Size(75, 23);
            this.btAnnulla.TabIndex = 1;
            this.btAnnulla.Text = "";
            this.btAnnulla.UseVisualStyleBackColor = true;
            this.btAnnulla.Click += new EventHandler(this.btAnnulla_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btOk.Location = new Point(60, 10);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // 
            // pnlTesto
            // 
            this.pnlTesto.Controls.Add(this.lbTesto);
            this.pnlTesto.Dock = DockStyle.Top;
            this.pnlTesto.Location = new Point(0, 0);
            this.pnlTesto.Name = "pnlTesto";
            this.pnlTesto.Size = new Size(342, 50);
            this.pnlTesto.TabIndex = 1;
            // 
            // lbTesto
            // 
            this.lbTesto.AutoSize = true;
            this.lbTesto.Font = new Font("", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbTesto.Location = new Point(8, 17);
            this.lbTesto.Name = "lbTesto";
            this.lbTesto.Size = new Size(52, 16);
            this.lbTesto.TabIndex = 3;
            this.lbTesto.Text = "";
            // 
            // pnlCredenziali
            // 
            this.pnlCredenziali.Controls.Add(this.cbMostraPassword);
            this.pnlCredenziali.Controls.Add(this.btSalvaCredenziali);
            this.pnlCredenziali.Controls.Add(this.lbPwd);
            this.pnlCredenziali.Controls.Add(this.lbPassword);
            this.pnlCredenziali.Controls.Add(this.txPassword);
            this.pnlCredenziali.Controls.Add(this.txUtente);
            this.pnlCredenziali.Dock = DockStyle.Fill;
            this.pnlCredenziali.Location = new Point(0, 50);
            this.pnlCredenziali.Name = "pnlCredenziali";
            this.pnlCredenziali.Size = new Size(342, 130);
            this.pnlCredenziali.TabIndex = 2;
            // 
            // cbMostraPassword
            // 
            this.cbMostraPassword.AutoSize = true;
            this.cbMostraPassword.Location = new Point(160, 77);
            this.cbMostraPassword.Name = "cbMostraPassword";
            this.cbMostraPassword.Size = new Size(99, 17);
            this.cbMostraPassword.TabIndex = 25;
            this.cbMostraPassword.Text = "";
            this.cbMostraPassword.UseVisualStyleBackColor = true;
            this.cbMostraPassword.CheckedChanged += new EventHandler(this.cbMostraPassword_CheckedChanged);
            // 
            // btSalvaCredenziali
            // 
            this.btSalvaCredenziali.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btSalvaCredenziali.Location = new Point(230, 100);
            this.btSalvaCredenziali.Name = "btSalvaCredenziali";
            this.btSalvaCredenziali.Size = new Size(100, 23);
            this.btSalvaCredenziali.TabIndex = 4;
            this.btSalvaCredenziali.Text = "";
            this.btSalvaCredenziali.UseVisualStyleBackColor = true;
            this.btSalvaCredenziali.Click += new EventHandler(this.btSalvaCredenziali_Click);
            // 
            // lbPwd
            // 
            this.lbPwd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbPwd.AutoSize = true;
            this.lbPwd.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbPwd.Location = new Point(45, 54);
            this.lbPwd.Name = "lbPwd";
            this.lbPwd.Size = new Size(61, 13);
            this.lbPwd.TabIndex = 3;
            this.lbPwd.Text = "";
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbPassword.Location = new Point(45, 28);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new Size(63, 13);
            this.lbPassword.TabIndex = 2;
            this.lbPassword.Text = "";
            this.lbPassword.Click += new EventHandler(this.lbTipoAutenticazione_Click);
            // 
            // txPassword
            // 
            this.txPassword.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.txPassword.Location = new Point(160, 51);
            this.txPassword.Name = "txPassword";
            this.txPassword.PasswordChar = '*';
            this.txPassword.Size = new Size(150, 20);
            this.txPassword.TabIndex = 1;
            this.txPassword.TextChanged += new EventHandler(this.txPassword_TextChanged);
            // 
            // txUtente
            // 
            this.txUtente.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txUtente.Location = new Point(160, 25);
            this.txUtente.Name = "txUtente";
            this.txUtente.Size = new Size(150, 20);
            this.txUtente.TabIndex = 0;
            this.txUtente.TextChanged += new EventHandler(this.txUtente_TextChanged);
            // 
            // FormMultiLogin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(342, 220);
            this.Controls.Add(this.pnlCredenziali);
            this.Controls.Add(this.pnlTesto);
            this.Controls.Add(this.pnlBottoni);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMultiLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new EventHandler(this.FormMultiLogin_CaricaDatiMultiLoginReport);
            this.pnlBottoni.ResumeLayout(false);
            this.pnlTesto.ResumeLayout(false);
            this.pnlTesto.PerformLayout();
            this.pnlCredenziali.ResumeLayout(false);
            this.pnlCredenziali.PerformLayout();
            this.ResumeLayout(false);
        }
    }

}
