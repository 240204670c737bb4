using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SistemaTS_Esenzione.gui
{
    public partial class frmAdd : Form
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAdd));

            gBoxAssistito = new GroupBox();
            txtCodFis = new TextBox();
            lblCodFis = new Label();
            txtNome = new TextBox();
            txtCognome = new TextBox();
            lblNome = new Label();
            lblCognome = new Label();
            gBoxEsenzione = new GroupBox();
            lblCausale = new Label();
            cmbCausale = new ComboBox();
            txtReddito = new TextBox();
            txtPatologia = new TextBox();
            lblRedditoCompl = new Label();
            lblPatologia = new Label();
            chkStorica = new CheckBox();
            dttImp = new DateTimePicker();
            dttScad = new DateTimePicker();
            lblDataImposta = new Label();
            lblDataScadenza = new Label();
            btnAnnulla = new Button();
            btnConferma = new Button();
            gBoxAssistito.SuspendLayout();
            gBoxEsenzione.SuspendLayout();
            SuspendLayout();

            // gBoxAssistito
            gBoxAssistito.Controls.Add(txtCodFis);
            gBoxAssistito.Controls.Add(lblCodFis);
            gBoxAssistito.Controls.Add(txtNome);
            gBoxAssistito.Controls.Add(txtCognome);
            gBoxAssistito.Controls.Add(lblNome);
            gBoxAssistito.Controls.Add(lblCognome);
            gBoxAssistito.Location = new Point(12, 12);
            gBoxAssistito.Name = "gBoxAssistito";
            gBoxAssistito.Size = new Size(472, 73);
            gBoxAssistito.TabIndex = 0;
            gBoxAssistito.TabStop = false;
            gBoxAssistito.Text = "Dati assistito";

            // txtCodFis
            txtCodFis.Location = new Point(74, 43);
            txtCodFis.Name = "txtCodFis";
            txtCodFis.ReadOnly = true;
            txtCodFis.Size = new Size(160, 20);
            txtCodFis.TabIndex = 5;

            // lblCodFis
            lblCodFis.AutoSize = true;
            lblCodFis.Location = new Point(16, 46);
            lblCodFis.Name = "lblCodFis";
            lblCodFis.Size = new Size(48, 13);
            lblCodFis.TabIndex = 4;
            lblCodFis.Text = "Codice F.";

            // txtNome
            txtNome.Location = new Point(291, 17);
            txtNome.Name = "txtNome";
            txtNome.ReadOnly = true;
            txtNome.Size = new Size(160, 20);
            txtNome.TabIndex = 3;

            // txtCognome
            txtCognome.Location = new Point(74, 17);
            txtCognome.Name = "txtCognome";
            txtCognome.ReadOnly = true;
            txtCognome.Size = new Size(160, 20);
            txtCognome.TabIndex = 2;

            // lblNome
            lblNome.AutoSize = true;
            lblNome.Location = new Point(16, 20);
            lblNome.Name = "lblNome";
            lblNome.Size = new Size(52, 13);
            lblNome.TabIndex = 1;
            lblNome.Text = "Cognome";

            // lblCognome
            lblCognome.AutoSize = true;
            lblCognome.Location = new Point(240, 20);
            lblCognome.Name = "lblCognome";
            lblCognome.Size = new Size(35, 13);
            lblCognome.TabIndex = 0;
            lblCognome.Text = "Nome";

            // gBoxEsenzione
            gBoxEsenzione.Controls.Add(lblCausale);
            gBoxEsenzione.Controls.Add(cmbCausale);
            gBoxEsenzione.Controls.Add(txtReddito);
            gBoxEsenzione.Controls.Add(txtPatologia);
            gBoxEsenzione.Controls.Add(lblRedditoCompl);
            gBoxEsenzione.Controls.Add(lblPatologia);
            gBoxEsenzione.Controls.Add(chkStorica);
            gBoxEsenzione.Controls.Add(dttImp);
            gBoxEsenzione.Controls.Add(dttScad);
            gBoxEsenzione.Controls.Add(lblDataImposta);
            gBoxEsenzione.Controls.Add(lblDataScadenza);
            gBoxEsenzione.Location = new Point(12, 91);
            gBoxEsenzione.Name = "gBoxEsenzione";
            gBoxEsenzione.Size = new Size(472, 161);
            gBoxEsenzione.TabIndex = 1;
            gBoxEsenzione.TabStop = false;
            gBoxEsenzione.Text = "Dati esenzione";

            // lblCausale
            lblCausale.AutoSize = true;
            lblCausale.Location = new Point(16, 53);
            lblCausale.Name = "lblCausale";
            lblCausale.Size = new Size(39, 13);
            lblCausale.TabIndex = 13;
            lblCausale.Text = "Causale";

            // cmbCausale
            cmbCausale.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCausale.FormattingEnabled = true;
            cmbCausale.Items.AddRange(new object[] {
            "E02 - REDDITO",
            "R00 - PATOLOGIA",
            "E25 - CONIUGE A CARICO",
            "E26 - FIGLI/ALTRI A CARICO",
            "R11 - MALATTIA INVALIDANTE",
            "R41 - ASSISTENZA CONTINUATIVA (non autosufficenza)"});
            cmbCausale.Location = new Point(74, 50);
            cmbCausale.Name = "cmbCausale";
            cmbCausale.Size = new Size(377, 21);
            cmbCausale.TabIndex = 12;
            cmbCausale.SelectedIndexChanged += cmbCausale_SelectedIndexChanged;

            // txtReddito
            txtReddito.Location = new Point(74, 112);
            txtReddito.Name = "txtReddito";
            txtReddito.Size = new Size(160, 20);
            txtReddito.TabIndex = 11;

            // txtPatologia
            txtPatologia.Location = new Point(74, 82);
            txtPatologia.Name = "txtPatologia";
            txtPatologia.Size = new Size(160, 20);
            txtPatologia.TabIndex = 10;

            // lblRedditoCompl
            lblRedditoCompl.AutoSize = true;
            lblRedditoCompl.Location = new Point(16, 115);
            lblRedditoCompl.Name = "lblRedditoCompl";
            lblRedditoCompl.Size = new Size(47, 13);
            lblRedditoCompl.TabIndex = 9;
            lblRedditoCompl.Text = "Reddito";

            // lblPatologia
            lblPatologia.AutoSize = true;
            lblPatologia.Location = new Point(16, 85);
            lblPatologia.Name = "lblPatologia";
            lblPatologia.Size = new Size(32, 13);
            lblPatologia.TabIndex = 8;
            lblPatologia.Text = "Patologia";

            // chkStorica
            chkStorica.AutoSize = true;
            chkStorica.Location = new Point(19, 138);
            chkStorica.Name = "chkStorica";
            chkStorica.Size = new Size(167, 17);
            chkStorica.TabIndex = 7;
            chkStorica.Text = "Fonte informativa Storica";
            chkStorica.UseVisualStyleBackColor = true;

            // dttImp
            dttImp.Format = DateTimePickerFormat.Short;
            dttImp.Location = new Point(370, 21);
            dttImp.Name = "dttImp";
            dttImp.Size = new Size(81, 20);
            dttImp.TabIndex = 6;

            // dttScad
            dttScad.Format = DateTimePickerFormat.Short;
            dttScad.Location = new Point(153, 21);
            dttScad.Name = "dttScad";
            dttScad.Size = new Size(81, 20);
            dttScad.TabIndex = 5;

            // lblDataImposta
            lblDataImposta.AutoSize = true;
            lblDataImposta.Location = new Point(272, 27);
            lblDataImposta.Name = "lblDataImposta";
            lblDataImposta.Size = new Size(86, 13);
            lblDataImposta.TabIndex = 4;
            lblDataImposta.Text = "Data Imposta E02";

            // lblDataScadenza
            lblDataScadenza.AutoSize = true;
            lblDataScadenza.Location = new Point(16, 27);
            lblDataScadenza.Name = "lblDataScadenza";
            lblDataScadenza.Size = new Size(92, 13);
            lblDataScadenza.TabIndex = 3;
            lblDataScadenza.Text = "Data scadenza E02";

            // btnAnnulla
            btnAnnulla.Location = new Point(355, 259);
            btnAnnulla.Name = "btnAnnulla";
            btnAnnulla.Size = new Size(129, 23);
            btnAnnulla.TabIndex = 2;
            btnAnnulla.Text = "Annulla";
            btnAnnulla.UseVisualStyleBackColor = true;
            btnAnnulla.Click += btnAnnulla_Click;

            // btnConferma
            btnConferma.Location = new Point(209, 259);
            btnConferma.Name = "btnConferma";
            btnConferma.Size = new Size(129, 23);
            btnConferma.TabIndex = 3;
            btnConferma.Text = "Conferma";
            btnConferma.UseVisualStyleBackColor = true;
            btnConferma.Click += btnOk_Click;

            // frmAdd
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(496, 291);
            Controls.Add(btnConferma);
            Controls.Add(btnAnnulla);
            Controls.Add(gBoxEsenzione);
            Controls.Add(gBoxAssistito);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "frmAdd";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Aggiungi esenzione";
            gBoxAssistito.ResumeLayout(false);
            gBoxAssistito.PerformLayout();
            gBoxEsenzione.ResumeLayout(false);
            gBoxEsenzione.PerformLayout();
            ResumeLayout(false);
        }

        #region Variabili form

        private GroupBox gBoxAssistito;
        private Label lblCodFis;
        private Label lblNome;
        private Label lblCognome;
        private GroupBox gBoxEsenzione;
        private Label lblDataImposta;
        private Label lblDataScadenza;
        private Button btnAnnulla;
        private Button btnConferma;
        internal DateTimePicker dttImp;
        internal DateTimePicker dttScad;
        internal TextBox txtReddito;
        internal TextBox txtPatologia;
        internal CheckBox chkStorica;
        public TextBox txtCodFis;
        public TextBox txtNome;
        public TextBox txtCognome;
        private Label lblCausale;
        private Label lblRedditoCompl;
        private Label lblPatologia;
        public ComboBox cmbCausale;
        #endregion
    }
}
