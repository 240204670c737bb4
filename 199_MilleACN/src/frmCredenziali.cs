/*
 * A dialog that edits the stored credentials of a holder chosen from a combo box: username,
 * password, ten-digit pincode, smart card flag and renewal date. On load the combo is filled
 * first, which selects the first holder and fills the boxes. LoadData then reads that holder's
 * credentials again and sets the smart card box and the date. OK runs CheckData, may offer a
 * verification pass or an unlock confirmation, then SaveData writes through the shared
 * CredenzialiManager. The verify button sends the typed values to a remote check, and a flag
 * raised by typing records whether values changed since load or the last verify click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using Elvetia.Millewin.Contract.Security;
using Elvetia.Millewin.Contract.Security.General;
using pdflib;
using log4net;
using DAO;

namespace MilleACN
{
    public class frmCredenziali : System.Windows.Forms.Form {
        private bool _EnableSendData;
        private bool sendPrescriptionToMelsarix;
        private static ILog logger = LogManager.GetLogger("AcnDialog", "AcnDialog");
        private CredenzialiManager cm;
        /// <summary>
        /// Raised by KeyUp in the username, password and pincode boxes, and lowered on load and on
        /// each verify click. While it is raised, OK offers to stop and verify first.
        /// </summary>
        private bool mostraAvvisoVerificaCredenziali;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox txtRichInfo;
        private System.Windows.Forms.GroupBox gbDatiInps;
        private System.Windows.Forms.Button btnVerificaCredenziali;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbPincode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private MilleACN.Controls.MyDateTimePicker dpDataModifica;
        private System.Windows.Forms.Label label17;
        private ComboBox cmbTitolariCredenziali;
        private CheckBox cbCNS;
        private CheckBox chkMostraCaratteri;

        public bool EnableSendData => _EnableSendData;

        public frmCredenziali()
        {
            // The manager is built before the controls, so it is ready for every handler; it
            // serves both reading and saving.
            cm = new CredenzialiManager(Globals.Millewin);
            InitializeComponent();
        }
        private void frmCredenziali_Load(object sender, EventArgs e)
        {
            mostraAvvisoVerificaCredenziali = false;
            using (ProfileManager pm = new ProfileManager(Globals.Millewin))
            {
                sendPrescriptionToMelsarix = pm.IsSendToMelsarixAvailable;
            }
            // The combo must be filled before LoadData, which casts its SelectedItem to
            // Beans.User. Setting the first index also fires the selection handler, so the boxes
            // are filled twice.
            LoadComboTitolariPerCredenziali();
            LoadData();

            Color readOnlyColor = System.Drawing.Color.Aquamarine;

            tbUsername.BackColor = readOnlyColor;
            tbPassword.BackColor = readOnlyColor;
            tbPincode.BackColor = readOnlyColor;

        }
        private void LoadData() {

            // Only UseSmartCard and DataRinnovo survive from this read; username, password and
            // pincode are replaced by the values read next for the selected holder's
            // CodiceFiscale.
            Beans.Credenziali c = cm.GetCredenziali(false);
            Beans.Credenziali c1 = DAO.Millewin.EncryptedCredentialsWrapper
                    .GetCredenziali("sogei", true, ((Beans.User)cmbTitolariCredenziali.SelectedItem).CodiceFiscale, Elvetia.Millewin.Contract.Globals.Millewin.User, out _, "_uid", false);
            c.Username = c1.Username;
            c.Password = c1.Password;
            c.Pincode = c1.Pincode;

            tbUsername.Text = c.Username;
            // Setting Checked fires cbCNS_CheckedChanged when the value changes, which also
            // disables the verify button.
            cbCNS.Checked = c.UseSmartCard;
            if (cbCNS.Checked)
            {
                tbPassword.Text = String.Empty;
                tbPassword.Enabled = false;
            }
            else 
            {
                // A stored "_BLOCKED", in any letter case, is shown as an empty box rather than as
                // a password.
                tbPassword.Text = c.Password.ToUpper() == "_BLOCKED" ? String.Empty : c.Password;
            }

            tbPincode.Text = c.Pincode;
            // An empty renewal date leaves the picker at its current value.
            if (! String.IsNullOrEmpty(c.DataRinnovo))
            {
                dpDataModifica.Value = Convert.ToDateTime(c.DataRinnovo);
            }
            tbUsername.ReadOnly = true;
            txtRichInfo.Visible = true;
            tbPassword.Focus();
        }
        /// <summary>
        /// Builds a fresh record from the boxes and trims trailing spaces from username and
        /// password. In smart card mode the password becomes the literal "cns_mode", which the
        /// verify handler also recognises. Always returns true.
        /// </summary>
        private bool SaveData()
        {

            Beans.Credenziali c = new Beans.Credenziali();
            c.Username = this.tbUsername.Text.TrimEnd();
            c.Password = this.cbCNS.Checked? "cns_mode": this.tbPassword.Text.TrimEnd();
            c.Pincode = this.tbPincode.Text;
            c.UseSmartCard = this.cbCNS.Checked;
            // Stored as four-digit year, month and day joined by hyphens, independent of the
            // picker's short display format.
            c.DataRinnovo = this.dpDataModifica.Value.ToString("yyyy-MM-dd");

            // Credentials for a holder other than the logged-in user, compared by CodiceFiscale,
            // trigger a notice before saving.
            if (((Beans.User)Globals.User).CodiceFiscale != ((Beans.User)cmbTitolariCredenziali.SelectedItem).CodiceFiscale)
            {
                MessageBox.Show("Attenzione: Le credenziali impostate saranno utilizzate solo per l'invio di prescrizioni rosse.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }


            cm.SetCredenzialiTS(c,(Beans.User)cmbTitolariCredenziali.SelectedItem);
            // The smart card choice is also written as a desktop option, after the credentials
            // themselves.
            Globals.Millewin.SetOpzione(Beans.TipoOpzione.Desktop, "sogei_usesmartcard", Elvetia.Millewin.Contract.Utils.YesNoToStr(c.UseSmartCard));

            return true;
        }
        /// <summary>
        /// Collects every failing rule into one message instead of stopping at the first, so the
        /// user sees all problems in a single box. Username and password are checked only without
        /// smart card; the pincode is always required.
        /// </summary>
        private bool CheckData()
        {
            bool error = false;
            String errMsg = "";

            if (!this.cbCNS.Checked)
            {

                if (string.IsNullOrEmpty(this.tbUsername.Text))
                {
                    errMsg += "Codice Fiscale Vuoto!\n";
                    error = true;
                }
                if (string.IsNullOrEmpty(this.tbPassword.Text))
                {
                    errMsg += "Password Vuota!\n";
                    error = true;
                }
                else if (this.tbPassword.Text.ToUpper() == "_BLOCKED")
                {
                    errMsg += "Password Non Valida! (la password inserita è una parola chiave del sistema)\n";
                    error = true;
                }

            }
            
            if (string.IsNullOrEmpty(this.tbPincode.Text))
            {
                errMsg += "Pincode Vuoto!\n";
                error = true;
            }
            else
            {
                long p_num;
                if (!Int64.TryParse(tbPincode.Text, out p_num))
                {
                    errMsg += "Il pincode deve contenere solo valori numerici!\n";
                    error = true;
                }
                else if (tbPincode.Text.Length < 10)
                {
                    errMsg += "Lunghezza PINCODE errata! deve essere composto da 10 cifre.\n";
                    error = true;
                }
            }

            DateTime expDate = this.dpDataModifica.Value;

            if (error)
            {
                MessageBox.Show(errMsg, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return !error;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            if (!CheckData()) return;
            // Answering Yes returns without saving so the user can press the verify button. The
            // question is skipped if any of the three boxes is empty.
            if (mostraAvvisoVerificaCredenziali)
            {
                if (!String.IsNullOrEmpty(tbUsername.Text) &&
                   !String.IsNullOrEmpty(tbPassword.Text) &&
                   !String.IsNullOrEmpty(tbPincode.Text)
                   )
                {
                    DialogResult dr = MessageBox.Show("Vuoi eseguire una verifica delle credenziali prima di salvare?", "Avviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            // When sending is locked, saving also unlocks it, so the user must confirm; No returns
            // before anything is saved.
            if (cm.CredenzialiTSLocked())
            {
                if (MessageBox.Show("Salvando le nuove credenziali i servizi di invio dati saranno automaticamente sbloccati.\n" +
                    " Conferma di voler abilitare nuovamente l'invio dei dati?", "Avviso importante", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            }

            if (!SaveData()) return;

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void tbPincode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace reach the box; text that fails
            // TryParse is rejected later by CheckData.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void btnVerificaCredenziali_Click(object sender, EventArgs e) {
            // The flag is lowered before any check, so even a refused or failed verification stops
            // the OK prompt.
            mostraAvvisoVerificaCredenziali = false;
            // A password box holding "cns_mode", in any letter case, is treated as smart card
            // access.
            if (tbPassword.Text.ToLower() == "cns_mode")
            {
                MessageBox.Show("Accesso tramite smartcard. Verifica non disponibile.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!CheckData()) return;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                using (LACN.SendToMelsarixManager smm = new LACN.SendToMelsarixManager(Globals.Millewin))
                {
                    Beans.Credenziali c = cm.GetCredenziali();
                    string proxyServer = null;
                    string proxyUsername = null;
                    string proxyPassword = null;
                    // Proxy values from the stored credentials are passed only when the proxy is
                    // enabled; otherwise nulls are sent.
                    if (c.ProxyEnabled)
                    {
                        proxyServer = c.ProxyServer;
                        proxyUsername = c.ProxyUsername;
                        proxyPassword = c.ProxyPassword;
                    }

                    // A false result shows nothing; only a true result or an exception reaches the
                    // user.
                    if (smm.VerificaCredenziali(this.tbUsername.Text.TrimEnd(), this.tbPassword.Text.TrimEnd(), this.tbPincode.Text
                        , c.ProxyEnabled, proxyServer, proxyUsername, proxyPassword))
                    {
                        MessageBox.Show("Credenziali impostate correttamente", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                this.Cursor = Cursors.Default;

            }
            catch (Exception exc)
            {
                logger.Error(exc);
                this.Cursor = Cursors.Default;
                // An HTTP 500, worded in either Italian or English, is reported as wrong
                // credentials or an unavailable service instead of the raw message.
                if (exc.Message.ToLower().Contains("(500) errore interno del server") || exc.Message.ToLower().Contains("(500) internal server error"))
                {
                    MessageBox.Show("Username e Password non corretti o servizio di verifica al momento non disponibile.\n " +
                        "Verificare la funzionalità di altri servizi per valutare la correttezza delle impostazioni.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(exc.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }
        private void LoadComboTitolariPerCredenziali() {
            cmbTitolariCredenziali.Items.Clear();
            foreach (Beans.User u in AcnUtils.ElencoTitolariPerImpostazioneCredenziali()) {
                cmbTitolariCredenziali.Items.Add(u);
            }

            // Setting the index fires the selection handler; with an empty list this assignment
            // throws ArgumentOutOfRangeException.
            cmbTitolariCredenziali.SelectedIndex = 0;
        }

        private void cmbTitolariCredenziali_SelectedIndexChanged(object sender, EventArgs e) {
            // The type test skips the body when nothing is selected.
            if (cmbTitolariCredenziali.SelectedItem is Beans.User) {

                string user;
                string pass;
                string pin;
                 
                Beans.Credenziali c1 = DAO.Millewin.EncryptedCredentialsWrapper
                    .GetCredenziali("sogei", true, ((Beans.User)cmbTitolariCredenziali.SelectedItem).CodiceFiscale, Elvetia.Millewin.Contract.Globals.Millewin.User, out _, "_uid", false);
                user = c1.Username;
                pass = c1.Password;
                pin = c1.Pincode;

                tbUsername.Text = user;
                if (cbCNS.Checked) {
                    // In smart card mode the field is left empty rather than showing the
                    // holder's password, matching what LoadData shows.
                    tbPassword.Text = string.Empty;
                    tbPassword.Enabled = false;
                } else {
                    tbPassword.Text = pass.ToUpper() == "_BLOCKED" ? string.Empty : pass;
                }
                tbPincode.Text = pin;

            }




        }

        private void cbCNS_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking re-enables the password box but leaves it empty, so a password must be
            // typed again.
            if (cbCNS.Checked){
                tbPassword.Text = string.Empty;
                tbPassword.Enabled = false;
                btnVerificaCredenziali.Enabled = false;
            }
            else 
            {
                tbPassword.Enabled = true;
                btnVerificaCredenziali.Enabled = true;
            }
        }

        private void tbPincode_TextChanged(object sender, EventArgs e)
        {

        }

        private void tbCredenzialiChanged(object sender,KeyEventArgs e)
        {
            mostraAvvisoVerificaCredenziali = true;
        }

		private void chkMostraCaratteri_CheckedChanged(object sender, EventArgs e)
		{
            // '\0' turns masking off and shows plain text; '*' restores the mask.
            tbPassword.PasswordChar = chkMostraCaratteri.Checked ? '\0' : '*';
		}

		private void txtRichInfo_LinkClicked(object sender, LinkClickedEventArgs e)
		{
            // Opens the clicked link text with the system's default handler.
            System.Diagnostics.Process.Start(e.LinkText);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides layout, it wires the KeyUp events of the three credential boxes to
        /// tbCredenzialiChanged. It caps the pincode at 10 and the username at 16 characters, and
        /// disables the username box so that only code fills it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCredenziali));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtRichInfo = new System.Windows.Forms.RichTextBox();
            this.gbDatiInps = new System.Windows.Forms.GroupBox();
            this.chkMostraCaratteri = new System.Windows.Forms.CheckBox();
            this.cbCNS = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbTitolariCredenziali = new System.Windows.Forms.ComboBox();
            this.dpDataModifica = new MilleACN.Controls.MyDateTimePicker();
            this.btnVerificaCredenziali = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.tbPincode = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.gbDatiInps.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.txtRichInfo);
            this.panel1.Controls.Add(this.gbDatiInps);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(344, 308);
            this.panel1.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 277);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Chiudi";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(179, 277);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtRichInfo
            // 
            this.txtRichInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRichInfo.BackColor = System.Drawing.Color.White;
            this.txtRichInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRichInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRichInfo.Location = new System.Drawing.Point(10, 226);
            this.txtRichInfo.Name = "txtRichInfo";
            this.txtRichInfo.ReadOnly = true;
            this.txtRichInfo.Size = new System.Drawing.Size(324, 45);
            this.txtRichInfo.TabIndex = 3;
            this.txtRichInfo.Text = "Ricordarsi di aver rinnovato la password sul sito Tessera Sanitaria (www.sistemats.it)";
            this.txtRichInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtRichInfo_LinkClicked);
            // 
            // gbDatiInps
            // 
            this.gbDatiInps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDatiInps.Controls.Add(this.chkMostraCaratteri);
            this.gbDatiInps.Controls.Add(this.cbCNS);
            this.gbDatiInps.Controls.Add(this.label17);
            this.gbDatiInps.Controls.Add(this.cmbTitolariCredenziali);
            this.gbDatiInps.Controls.Add(this.dpDataModifica);
            this.gbDatiInps.Controls.Add(this.btnVerificaCredenziali);
            this.gbDatiInps.Controls.Add(this.label12);
            this.gbDatiInps.Controls.Add(this.tbPincode);
            this.gbDatiInps.Controls.Add(this.label11);
            this.gbDatiInps.Controls.Add(this.tbPassword);
            this.gbDatiInps.Controls.Add(this.tbUsername);
            this.gbDatiInps.Controls.Add(this.label9);
            this.gbDatiInps.Controls.Add(this.label10);
            this.gbDatiInps.Location = new System.Drawing.Point(10, 10);
            this.gbDatiInps.Name = "gbDatiInps";
            this.gbDatiInps.Size = new System.Drawing.Size(325, 210);
            this.gbDatiInps.TabIndex = 2;
            this.gbDatiInps.TabStop = false;
            this.gbDatiInps.Text = "Credenziali:";
            // 
            // chkMostraCaratteri
            // 
            this.chkMostraCaratteri.AutoSize = true;
            this.chkMostraCaratteri.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMostraCaratteri.Location = new System.Drawing.Point(98, 124);
            this.chkMostraCaratteri.Name = "chkMostraCaratteri";
            this.chkMostraCaratteri.Size = new System.Drawing.Size(99, 17);
            this.chkMostraCaratteri.TabIndex = 27;
            this.chkMostraCaratteri.Text = "Mostra caratteri";
            this.chkMostraCaratteri.UseVisualStyleBackColor = true;
            this.chkMostraCaratteri.CheckedChanged += new System.EventHandler(this.chkMostraCaratteri_CheckedChanged);
            // 
            // cbCNS
            // 
            this.cbCNS.AutoSize = true;
            this.cbCNS.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbCNS.Location = new System.Drawing.Point(15, 183);
            this.cbCNS.Name = "cbCNS";
            this.cbCNS.Size = new System.Drawing.Size(100, 17);
            this.cbCNS.TabIndex = 26;
            this.cbCNS.Text = "Usa Smart Card";
            this.cbCNS.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbCNS.UseVisualStyleBackColor = true;
            this.cbCNS.CheckedChanged += new System.EventHandler(this.cbCNS_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(16, 25);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(42, 13);
            this.label17.TabIndex = 25;
            this.label17.Text = "Titolare";
            // 
            // cmbTitolariCredenziali
            // 
            this.cmbTitolariCredenziali.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTitolariCredenziali.Location = new System.Drawing.Point(100, 19);
            this.cmbTitolariCredenziali.Name = "cmbTitolariCredenziali";
            this.cmbTitolariCredenziali.Size = new System.Drawing.Size(187, 21);
            this.cmbTitolariCredenziali.TabIndex = 24;
            this.cmbTitolariCredenziali.SelectedIndexChanged += new System.EventHandler(this.cmbTitolariCredenziali_SelectedIndexChanged);
            // 
            // dpDataModifica
            // 
            this.dpDataModifica.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpDataModifica.Location = new System.Drawing.Point(100, 157);
            this.dpDataModifica.Name = "dpDataModifica";
            this.dpDataModifica.Size = new System.Drawing.Size(85, 20);
            this.dpDataModifica.TabIndex = 21;
            // 
            // btnVerificaCredenziali
            // 
            this.btnVerificaCredenziali.Location = new System.Drawing.Point(202, 181);
            this.btnVerificaCredenziali.Name = "btnVerificaCredenziali";
            this.btnVerificaCredenziali.Size = new System.Drawing.Size(117, 23);
            this.btnVerificaCredenziali.TabIndex = 20;
            this.btnVerificaCredenziali.Text = "Verifica Credenziali";
            this.btnVerificaCredenziali.UseVisualStyleBackColor = true;
            this.btnVerificaCredenziali.Click += new System.EventHandler(this.btnVerificaCredenziali_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 157);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(73, 13);
            this.label12.TabIndex = 17;
            this.label12.Text = "Data Modifica";
            // 
            // tbPincode
            // 
            this.tbPincode.Location = new System.Drawing.Point(100, 98);
            this.tbPincode.MaxLength = 10;
            this.tbPincode.Name = "tbPincode";
            this.tbPincode.Size = new System.Drawing.Size(187, 20);
            this.tbPincode.TabIndex = 16;
            this.tbPincode.TextChanged += new System.EventHandler(this.tbPincode_TextChanged);
            this.tbPincode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPincode_KeyPress);
            this.tbPincode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbCredenzialiChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 101);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(46, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "Pincode";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(100, 72);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(187, 20);
            this.tbPassword.TabIndex = 14;
            this.tbPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbCredenzialiChanged);
            // 
            // tbUsername
            // 
            this.tbUsername.Enabled = false;
            this.tbUsername.Location = new System.Drawing.Point(100, 46);
            this.tbUsername.MaxLength = 16;
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(187, 20);
            this.tbUsername.TabIndex = 13;
            this.tbUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbCredenzialiChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 75);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Password";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 50);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "UserName";
            // 
            // frmCredenziali
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 313);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCredenziali";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rinnovo Credenziali";
            this.Load += new System.EventHandler(this.frmCredenziali_Load);
            this.panel1.ResumeLayout(false);
            this.gbDatiInps.ResumeLayout(false);
            this.gbDatiInps.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

	}

}
