namespace SistemaTS_Guarigione.gui
{
    public partial class frmAdd : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpAnagrafica;
        private System.Windows.Forms.Label lblCodiceFiscale;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.Label lblCognome;
        private System.Windows.Forms.GroupBox grpGuarigioneTS;
        private System.Windows.Forms.Label lblNAlbo;
        private System.Windows.Forms.Label lblProtocollo;
        private System.Windows.Forms.Label lblDataInizioGuarigione;
        private System.Windows.Forms.Label lblDataProtocollo;
        private System.Windows.Forms.Label lblDataUltimaEsposizione;
        private System.Windows.Forms.Button btnSalva;
        private System.Windows.Forms.Button btnChiudi;
        internal System.Windows.Forms.DateTimePicker dtpDataInizioGuarigione;
        internal System.Windows.Forms.DateTimePicker dtpDataProtocollo;
        internal System.Windows.Forms.TextBox txtProtocollo;
        internal System.Windows.Forms.TextBox txtNAlbo;
        internal System.Windows.Forms.CheckBox chkConoscenzaVisita;
        internal System.Windows.Forms.DateTimePicker dtpDataUltimaEsposizione;
        public System.Windows.Forms.TextBox txtCodFis;
        public System.Windows.Forms.TextBox txtNome;
        public System.Windows.Forms.TextBox txtCognome;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdd));
            this.grpAnagrafica = new System.Windows.Forms.GroupBox();
            this.txtCodFis = new System.Windows.Forms.TextBox();
            this.lblCodiceFiscale = new System.Windows.Forms.Label();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.txtCognome = new System.Windows.Forms.TextBox();
            this.lblNome = new System.Windows.Forms.Label();
            this.lblCognome = new System.Windows.Forms.Label();
            this.grpGuarigioneTS = new System.Windows.Forms.GroupBox();
            this.txtProtocollo = new System.Windows.Forms.TextBox();
            this.txtNAlbo = new System.Windows.Forms.TextBox();
            this.lblNAlbo = new System.Windows.Forms.Label();
            this.lblProtocollo = new System.Windows.Forms.Label();
            this.chkConoscenzaVisita = new System.Windows.Forms.CheckBox();
            this.dtpDataInizioGuarigione = new System.Windows.Forms.DateTimePicker();
            this.dtpDataProtocollo = new System.Windows.Forms.DateTimePicker();
            this.lblDataInizioGuarigione = new System.Windows.Forms.Label();
            this.lblDataProtocollo = new System.Windows.Forms.Label();
            this.dtpDataUltimaEsposizione = new System.Windows.Forms.DateTimePicker();
            this.lblDataUltimaEsposizione = new System.Windows.Forms.Label();
            this.btnSalva = new System.Windows.Forms.Button();
            this.btnChiudi = new System.Windows.Forms.Button();
            this.grpAnagrafica.SuspendLayout();
            this.grpGuarigioneTS.SuspendLayout();
            this.SuspendLayout();

            this.grpAnagrafica.Controls.Add(this.txtCodFis);
            this.grpAnagrafica.Controls.Add(this.lblCodiceFiscale);
            this.grpAnagrafica.Controls.Add(this.txtNome);
            this.grpAnagrafica.Controls.Add(this.txtCognome);
            this.grpAnagrafica.Controls.Add(this.lblNome);
            this.grpAnagrafica.Controls.Add(this.lblCognome);
            this.grpAnagrafica.Location = new System.Drawing.Point(12, 12);
            this.grpAnagrafica.Name = "grpAnagrafica";
            this.grpAnagrafica.Size = new System.Drawing.Size(472, 73);
            this.grpAnagrafica.TabIndex = 0;
            this.grpAnagrafica.TabStop = false;
            this.grpAnagrafica.Text = "Anagrafica";

            this.txtCodFis.Location = new System.Drawing.Point(74, 43);
            this.txtCodFis.Name = "txtCodFis";
            this.txtCodFis.ReadOnly = true;
            this.txtCodFis.Size = new System.Drawing.Size(160, 20);
            this.txtCodFis.TabIndex = 5;

            this.lblCodiceFiscale.AutoSize = true;
            this.lblCodiceFiscale.Location = new System.Drawing.Point(16, 46);
            this.lblCodiceFiscale.Name = "lblCodiceFiscale";
            this.lblCodiceFiscale.Size = new System.Drawing.Size(48, 13);
            this.lblCodiceFiscale.TabIndex = 4;
            this.lblCodiceFiscale.Text = "Codice Fiscale";

            this.txtNome.Location = new System.Drawing.Point(291, 17);
            this.txtNome.Name = "txtNome";
            this.txtNome.ReadOnly = true;
            this.txtNome.Size = new System.Drawing.Size(160, 20);
            this.txtNome.TabIndex = 3;

            this.txtCognome.Location = new System.Drawing.Point(74, 17);
            this.txtCognome.Name = "txtCognome";
            this.txtCognome.ReadOnly = true;
            this.txtCognome.Size = new System.Drawing.Size(160, 20);
            this.txtCognome.TabIndex = 2;

            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(16, 20);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(52, 13);
            this.lblNome.TabIndex = 1;
            this.lblNome.Text = "Cognome";

            this.lblCognome.AutoSize = true;
            this.lblCognome.Location = new System.Drawing.Point(240, 20);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.Size = new System.Drawing.Size(35, 13);
            this.lblCognome.TabIndex = 0;
            this.lblCognome.Text = "Nome";

            this.grpGuarigioneTS.Controls.Add(this.txtProtocollo);
            this.grpGuarigioneTS.Controls.Add(this.txtNAlbo);
            this.grpGuarigioneTS.Controls.Add(this.lblNAlbo);
            this.grpGuarigioneTS.Controls.Add(this.lblProtocollo);
            this.grpGuarigioneTS.Controls.Add(this.chkConoscenzaVisita);
            this.grpGuarigioneTS.Controls.Add(this.dtpDataInizioGuarigione);
            this.grpGuarigioneTS.Controls.Add(this.dtpDataProtocollo);
            this.grpGuarigioneTS.Controls.Add(this.lblDataInizioGuarigione);
            this.grpGuarigioneTS.Controls.Add(this.lblDataProtocollo);
            this.grpGuarigioneTS.Controls.Add(this.dtpDataUltimaEsposizione);
            this.grpGuarigioneTS.Controls.Add(this.lblDataUltimaEsposizione);
            this.grpGuarigioneTS.Location = new System.Drawing.Point(12, 91);
            this.grpGuarigioneTS.Name = "grpGuarigioneTS";
            this.grpGuarigioneTS.Size = new System.Drawing.Size(472, 161);
            this.grpGuarigioneTS.TabIndex = 1;
            this.grpGuarigioneTS.TabStop = false;
            this.grpGuarigioneTS.Text = "Dichiarazione guarigione TS";

            this.txtProtocollo.Location = new System.Drawing.Point(74, 96);
            this.txtProtocollo.Name = "txtProtocollo";
            this.txtProtocollo.Size = new System.Drawing.Size(160, 20);
            this.txtProtocollo.TabIndex = 11;

            this.txtNAlbo.Location = new System.Drawing.Point(74, 70);
            this.txtNAlbo.Name = "txtNAlbo";
            this.txtNAlbo.Size = new System.Drawing.Size(160, 20);
            this.txtNAlbo.TabIndex = 10;

            this.lblNAlbo.AutoSize = true;
            this.lblNAlbo.Location = new System.Drawing.Point(16, 73);
            this.lblNAlbo.Name = "lblNAlbo";
            this.lblNAlbo.Size = new System.Drawing.Size(47, 13);
            this.lblNAlbo.TabIndex = 9;
            this.lblNAlbo.Text = "N. Albo";

            this.lblProtocollo.AutoSize = true;
            this.lblProtocollo.Location = new System.Drawing.Point(16, 103);
            this.lblProtocollo.Name = "lblProtocollo";
            this.lblProtocollo.Size = new System.Drawing.Size(32, 13);
            this.lblProtocollo.TabIndex = 8;
            this.lblProtocollo.Text = "Prot.";

            this.chkConoscenzaVisita.AutoSize = true;
            this.chkConoscenzaVisita.Location = new System.Drawing.Point(19, 131);
            this.chkConoscenzaVisita.Name = "chkConoscenzaVisita";
            this.chkConoscenzaVisita.Size = new System.Drawing.Size(118, 17);
            this.chkConoscenzaVisita.TabIndex = 7;
            this.chkConoscenzaVisita.Text = "Conoscenza visita?";
            this.chkConoscenzaVisita.UseVisualStyleBackColor = true;

            this.dtpDataInizioGuarigione.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataInizioGuarigione.Location = new System.Drawing.Point(361, 38);
            this.dtpDataInizioGuarigione.Name = "dtpDataInizioGuarigione";
            this.dtpDataInizioGuarigione.Size = new System.Drawing.Size(81, 20);
            this.dtpDataInizioGuarigione.TabIndex = 6;

            this.dtpDataProtocollo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataProtocollo.Location = new System.Drawing.Point(153, 38);
            this.dtpDataProtocollo.Name = "dtpDataProtocollo";
            this.dtpDataProtocollo.Size = new System.Drawing.Size(81, 20);
            this.dtpDataProtocollo.TabIndex = 5;

            this.lblDataInizioGuarigione.AutoSize = true;
            this.lblDataInizioGuarigione.Location = new System.Drawing.Point(269, 44);
            this.lblDataInizioGuarigione.Name = "lblDataInizioGuarigione";
            this.lblDataInizioGuarigione.Size = new System.Drawing.Size(86, 13);
            this.lblDataInizioGuarigione.TabIndex = 4;
            this.lblDataInizioGuarigione.Text = "Data inizio guar.";

            this.lblDataProtocollo.AutoSize = true;
            this.lblDataProtocollo.Location = new System.Drawing.Point(16, 44);
            this.lblDataProtocollo.Name = "lblDataProtocollo";
            this.lblDataProtocollo.Size = new System.Drawing.Size(92, 13);
            this.lblDataProtocollo.TabIndex = 3;
            this.lblDataProtocollo.Text = "Data acc. guarigione";

            this.dtpDataUltimaEsposizione.CustomFormat = "dd/MM/yyyy";
            this.dtpDataUltimaEsposizione.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDataUltimaEsposizione.Location = new System.Drawing.Point(272, 14);
            this.dtpDataUltimaEsposizione.Name = "dtpDataAccertamentoGuarigione";
            this.dtpDataUltimaEsposizione.Size = new System.Drawing.Size(170, 20);
            this.dtpDataUltimaEsposizione.TabIndex = 2;

            this.lblDataUltimaEsposizione.AutoSize = true;
            this.lblDataUltimaEsposizione.Location = new System.Drawing.Point(16, 20);
            this.lblDataUltimaEsposizione.Name = "lblDataUltimaEsposizione";
            this.lblDataUltimaEsposizione.Size = new System.Drawing.Size(235, 13);
            this.lblDataUltimaEsposizione.TabIndex = 1;
            this.lblDataUltimaEsposizione.Text = "Data ultima esposizione sorgenti di treshold shift:";

            this.btnSalva.Location = new System.Drawing.Point(355, 259);
            this.btnSalva.Name = "btnSalva";
            this.btnSalva.Size = new System.Drawing.Size(129, 23);
            this.btnSalva.TabIndex = 2;
            this.btnSalva.Text = "Salva";
            this.btnSalva.UseVisualStyleBackColor = true;
            this.btnSalva.Click += new System.EventHandler(btnSalva_Click);

            this.btnChiudi.Location = new System.Drawing.Point(209, 259);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new System.Drawing.Size(129, 23);
            this.btnChiudi.TabIndex = 3;
            this.btnChiudi.Text = "Esci";
            this.btnChiudi.UseVisualStyleBackColor = true;
            this.btnChiudi.Click += new System.EventHandler(btnChiudi_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 291);
            this.Controls.Add(this.btnChiudi);
            this.Controls.Add(this.btnSalva);
            this.Controls.Add(this.grpGuarigioneTS);
            this.Controls.Add(this.grpAnagrafica);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Inserimento Guarigione TS";
            this.grpAnagrafica.ResumeLayout(false);
            this.grpAnagrafica.PerformLayout();
            this.grpGuarigioneTS.ResumeLayout(false);
            this.grpGuarigioneTS.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
