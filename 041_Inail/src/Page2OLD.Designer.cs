namespace Inail {
    using System;
    
    
    public partial class Page2 {
        
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox textBox20;
        
        private System.Windows.Forms.GroupBox DatiPaziente;
        
        private System.Windows.Forms.Label label40;
        
        private System.Windows.Forms.Label label41;
        
        private System.Windows.Forms.GroupBox groupBox3;

        private System.Windows.Forms.TextBox tb_Comune;

        private System.Windows.Forms.CheckBox chkLocalCode;

        private System.Windows.Forms.Button btnOpenComune;

        private System.Windows.Forms.Label label8;

        private System.Windows.Forms.TextBox txtNumProtocollo;
        
        private System.Windows.Forms.Label label46;
        
        private System.Windows.Forms.TextBox tbMalPro;
        
        private System.Windows.Forms.Label label28;
        
        private System.Windows.Forms.Label label42;
        
        private System.Windows.Forms.ComboBox cmbLuogoVisita;

        private System.Windows.Forms.ComboBox cboTipoVisita;

        private System.Windows.Forms.Label label52;
        
        private System.Windows.Forms.ComboBox tb_CodUtilizzo;
        
        private System.Windows.Forms.Label label38;
        
        private System.Windows.Forms.TextBox txtDiagnosi;
        
        private System.Windows.Forms.Label label33;
        
        private System.Windows.Forms.ComboBox cbo_Acertamento;
        
        private System.Windows.Forms.Label lblP;
        
        private System.Windows.Forms.ComboBox cboVisitaDal_giorno;
        
        private System.Windows.Forms.Label lblDommrnsface;
        
        private System.Windows.Forms.ComboBox cbo_Rott_Denti;
        
        private System.Windows.Forms.Label label51;
        
        private System.Windows.Forms.TextBox cbo_Lesioni_Corpi_Estranei;
        
        private System.Windows.Forms.Label label50;
        
        private System.Windows.Forms.TextBox cbo_Frattura_Ossa_Lunghe;
        
        private System.Windows.Forms.Label label49;
        
        private System.Windows.Forms.TextBox txtNote;
        
        private System.Windows.Forms.Label txtAnnotazioniGenerali;
        
        private System.Windows.Forms.Label label35;
        
        private System.Windows.Forms.ComboBox cboInfortunioTrillo;
        
        private System.Windows.Forms.Label label34;
        
        private System.Windows.Forms.ComboBox cbo_Annotazioni_Ric_Ass;
        
        private System.Windows.Forms.Label label32;
        
        private System.Windows.Forms.TextBox txtAltreComplicazioni;
        
        private System.Windows.Forms.Label label37;
        
        private System.Windows.Forms.ComboBox cbo_Altre_Compl;
        
        private System.Windows.Forms.Label label36;
        
        private System.Windows.Forms.TextBox txtSocieta;
        
        private System.Windows.Forms.Label label24;
        
        private System.Windows.Forms.Label label31;
        
        private System.Windows.Forms.ComboBox cbo_Compl_Locali;
        
        private System.Windows.Forms.ComboBox cboAltriTraumatismi;

        private System.Windows.Forms.Label label30;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            this.textBox20 = new System.Windows.Forms.TextBox();
            this.DatiPaziente = new System.Windows.Forms.GroupBox();
            this.dtpDateProtocol = new Inail.Controls.MyDateTimePicker();
            this.chkLocalCode = new System.Windows.Forms.CheckBox();
            this.tb_Comune = new System.Windows.Forms.TextBox();
            this.btnOpenComune = new System.Windows.Forms.Button();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnOpenProblem = new System.Windows.Forms.Button();
            this.dtpGuarigione_giorno = new Inail.Controls.MyDateTimePicker();
            this.dtpInizioProtocol = new Inail.Controls.MyDateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.txtNumProtocollo = new System.Windows.Forms.TextBox();
            this.cmbLuogoVisita = new System.Windows.Forms.ComboBox();
            this.label46 = new System.Windows.Forms.Label();
            this.tbMalPro = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.cboTipoVisita = new System.Windows.Forms.ComboBox();
            this.label52 = new System.Windows.Forms.Label();
            this.tb_CodUtilizzo = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.txtDiagnosi = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cbo_Acertamento = new System.Windows.Forms.ComboBox();
            this.lblP = new System.Windows.Forms.Label();
            this.cboVisitaDal_giorno = new System.Windows.Forms.ComboBox();
            this.lblDommrnsface = new System.Windows.Forms.Label();
            this.cbo_Rott_Denti = new System.Windows.Forms.ComboBox();
            this.label51 = new System.Windows.Forms.Label();
            this.cbo_Lesioni_Corpi_Estranei = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.cbo_Frattura_Ossa_Lunghe = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.txtAnnotazioniGenerali = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.cboInfortunioTrillo = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.cbo_Annotazioni_Ric_Ass = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.txtAltreComplicazioni = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.cbo_Altre_Compl = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.txtSocieta = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.cbo_Compl_Locali = new System.Windows.Forms.ComboBox();
            this.cboAltriTraumatismi = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.DatiPaziente.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox20
            // 
            this.textBox20.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.textBox20.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox20.Location = new System.Drawing.Point(0, 0);
            this.textBox20.Name = "textBox20";
            this.textBox20.ReadOnly = true;
            this.textBox20.Size = new System.Drawing.Size(735, 20);
            this.textBox20.TabIndex = 2;
            this.textBox20.Text = "SEZIONE 2 INFORTUNIO";
            this.textBox20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // DatiPaziente
            // 
            this.DatiPaziente.Controls.Add(this.dtpDateProtocol);
            this.DatiPaziente.Controls.Add(this.chkLocalCode);
            this.DatiPaziente.Controls.Add(this.tb_Comune);
            this.DatiPaziente.Controls.Add(this.btnOpenComune);
            this.DatiPaziente.Controls.Add(this.label40);
            this.DatiPaziente.Controls.Add(this.label41);
            this.DatiPaziente.Dock = System.Windows.Forms.DockStyle.Top;
            this.DatiPaziente.Location = new System.Drawing.Point(0, 20);
            this.DatiPaziente.Name = "DatiPaziente";
            this.DatiPaziente.Size = new System.Drawing.Size(735, 44);
            this.DatiPaziente.TabIndex = 3;
            this.DatiPaziente.TabStop = false;
            this.DatiPaziente.Text = "Compilatore certificato";
            // 
            // dtpDateProtocol
            // 
            this.dtpDateProtocol.BackColor = System.Drawing.Color.Aquamarine;
            this.dtpDateProtocol.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDateProtocol.Location = new System.Drawing.Point(77, 18);
            this.dtpDateProtocol.Name = "dtpDateProtocol";
            this.dtpDateProtocol.Size = new System.Drawing.Size(99, 20);
            this.dtpDateProtocol.TabIndex = 24;
            // 
            // chkLocalCode
            // 
            this.chkLocalCode.AutoSize = true;
            this.chkLocalCode.Checked = true;
            this.chkLocalCode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLocalCode.Location = new System.Drawing.Point(259, 20);
            this.chkLocalCode.Name = "chkLocalCode";
            this.chkLocalCode.Size = new System.Drawing.Size(48, 17);
            this.chkLocalCode.TabIndex = 23;
            this.chkLocalCode.Text = "Italia";
            this.chkLocalCode.UseVisualStyleBackColor = true;
            this.chkLocalCode.CheckedChanged += new System.EventHandler(this.chkLocalCode_CheckedChanged);
            // 
            // tb_Comune
            // 
            this.tb_Comune.BackColor = System.Drawing.Color.Aquamarine;
            this.tb_Comune.Location = new System.Drawing.Point(488, 16);
            this.tb_Comune.Name = "tb_Comune";
            this.tb_Comune.ReadOnly = true;
            this.tb_Comune.Size = new System.Drawing.Size(240, 20);
            this.tb_Comune.TabIndex = 22;
            // 
            // btnOpenComune
            // 
            this.btnOpenComune.Location = new System.Drawing.Point(330, 13);
            this.btnOpenComune.Name = "btnOpenComune";
            this.btnOpenComune.Size = new System.Drawing.Size(90, 23);
            this.btnOpenComune.TabIndex = 21;
            this.btnOpenComune.Text = "Sfoglia";
            this.btnOpenComune.UseVisualStyleBackColor = true;
            this.btnOpenComune.Click += new System.EventHandler(this.btnDoctor_Click);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.BackColor = System.Drawing.SystemColors.Control;
            this.label40.Location = new System.Drawing.Point(436, 19);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(46, 13);
            this.label40.TabIndex = 20;
            this.label40.Text = "Comune";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.BackColor = System.Drawing.SystemColors.Control;
            this.label41.Location = new System.Drawing.Point(6, 21);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(65, 13);
            this.label41.TabIndex = 1;
            this.label41.Text = "Questo dal";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnOpenProblem);
            this.groupBox3.Controls.Add(this.dtpGuarigione_giorno);
            this.groupBox3.Controls.Add(this.dtpInizioProtocol);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.txtNumProtocollo);
            this.groupBox3.Controls.Add(this.cmbLuogoVisita);
            this.groupBox3.Controls.Add(this.label46);
            this.groupBox3.Controls.Add(this.tbMalPro);
            this.groupBox3.Controls.Add(this.label28);
            this.groupBox3.Controls.Add(this.cboTipoVisita);
            this.groupBox3.Controls.Add(this.label52);
            this.groupBox3.Controls.Add(this.tb_CodUtilizzo);
            this.groupBox3.Controls.Add(this.label38);
            this.groupBox3.Controls.Add(this.txtDiagnosi);
            this.groupBox3.Controls.Add(this.label33);
            this.groupBox3.Controls.Add(this.cbo_Acertamento);
            this.groupBox3.Controls.Add(this.lblP);
            this.groupBox3.Controls.Add(this.cboVisitaDal_giorno);
            this.groupBox3.Controls.Add(this.lblDommrnsface);
            this.groupBox3.Controls.Add(this.cbo_Rott_Denti);
            this.groupBox3.Controls.Add(this.label51);
            this.groupBox3.Controls.Add(this.cbo_Lesioni_Corpi_Estranei);
            this.groupBox3.Controls.Add(this.label50);
            this.groupBox3.Controls.Add(this.cbo_Frattura_Ossa_Lunghe);
            this.groupBox3.Controls.Add(this.label49);
            this.groupBox3.Controls.Add(this.txtNote);
            this.groupBox3.Controls.Add(this.txtAnnotazioniGenerali);
            this.groupBox3.Controls.Add(this.label35);
            this.groupBox3.Controls.Add(this.label34);
            this.groupBox3.Controls.Add(this.cbo_Annotazioni_Ric_Ass);
            this.groupBox3.Controls.Add(this.label32);
            this.groupBox3.Controls.Add(this.txtAltreComplicazioni);
            this.groupBox3.Controls.Add(this.label37);
            this.groupBox3.Controls.Add(this.txtSocieta);
            this.groupBox3.Controls.Add(this.label31);
            this.groupBox3.Controls.Add(this.cbo_Compl_Locali);
            this.groupBox3.Controls.Add(this.label36);
            this.groupBox3.Controls.Add(this.cboAltriTraumatismi);
            this.groupBox3.Controls.Add(this.label30);
            this.groupBox3.Controls.Add(this.cbo_Altre_Compl);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.cboInfortunioTrillo);
            this.groupBox3.Controls.Add(this.label42);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox3.Location = new System.Drawing.Point(0, 64);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(735, 404);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "DINAMICA";
            // 
            // btnOpenProblem
            // 
            this.btnOpenProblem.Image = global::Inail.Properties.Resources.view;
            this.btnOpenProblem.Location = new System.Drawing.Point(62, 44);
            this.btnOpenProblem.Name = "btnOpenProblem";
            this.btnOpenProblem.Size = new System.Drawing.Size(27, 27);
            this.btnOpenProblem.TabIndex = 46;
            this.btnOpenProblem.UseVisualStyleBackColor = true;
            this.btnOpenProblem.Click += new System.EventHandler(this.btnOpenProblem_Click);
            // 
            // dtpGuarigione_giorno
            // 
            this.dtpGuarigione_giorno.BackColor = System.Drawing.SystemColors.Control;
            this.dtpGuarigione_giorno.Enabled = false;
            this.dtpGuarigione_giorno.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpGuarigione_giorno.Location = new System.Drawing.Point(517, 150);
            this.dtpGuarigione_giorno.Name = "dtpGuarigione_giorno";
            this.dtpGuarigione_giorno.Size = new System.Drawing.Size(101, 20);
            this.dtpGuarigione_giorno.TabIndex = 45;
            // 
            // dtpInizioProtocol
            // 
            this.dtpInizioProtocol.BackColor = System.Drawing.SystemColors.Control;
            this.dtpInizioProtocol.Enabled = false;
            this.dtpInizioProtocol.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpInizioProtocol.Location = new System.Drawing.Point(286, 150);
            this.dtpInizioProtocol.Name = "dtpInizioProtocol";
            this.dtpInizioProtocol.Size = new System.Drawing.Size(107, 20);
            this.dtpInizioProtocol.TabIndex = 44;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(412, 353);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 43;
            this.label8.Text = "N° Referto PS";
            // 
            // txtNumProtocollo
            // 
            this.txtNumProtocollo.Location = new System.Drawing.Point(517, 350);
            this.txtNumProtocollo.MaxLength = 12;
            this.txtNumProtocollo.Name = "txtNumProtocollo";
            this.txtNumProtocollo.ReadOnly = true;
            this.txtNumProtocollo.Size = new System.Drawing.Size(124, 20);
            this.txtNumProtocollo.TabIndex = 42;
            // 
            // cmbLuogoVisita
            // 
            this.cmbLuogoVisita.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLuogoVisita.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbLuogoVisita.FormattingEnabled = true;
            this.cmbLuogoVisita.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cmbLuogoVisita.Location = new System.Drawing.Point(652, 376);
            this.cmbLuogoVisita.Name = "cmbLuogoVisita";
            this.cmbLuogoVisita.Size = new System.Drawing.Size(61, 21);
            this.cmbLuogoVisita.TabIndex = 41;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(576, 379);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(51, 13);
            this.label46.TabIndex = 40;
            this.label46.Text = "Luogo visit";
            // 
            // tbMalPro
            // 
            this.tbMalPro.Location = new System.Drawing.Point(131, 376);
            this.tbMalPro.MaxLength = 30;
            this.tbMalPro.Name = "tbMalPro";
            this.tbMalPro.Size = new System.Drawing.Size(412, 20);
            this.tbMalPro.TabIndex = 39;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(9, 379);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(75, 13);
            this.label28.TabIndex = 36;
            this.label28.Text = "Malattia/Prof.";
            // 
            // cboTipoVisita
            // 
            this.cboTipoVisita.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoVisita.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboTipoVisita.FormattingEnabled = true;
            this.cboTipoVisita.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cboTipoVisita.Location = new System.Drawing.Point(316, 350);
            this.cboTipoVisita.Name = "cboTipoVisita";
            this.cboTipoVisita.Size = new System.Drawing.Size(61, 21);
            this.cboTipoVisita.TabIndex = 35;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(211, 353);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(72, 13);
            this.label52.TabIndex = 34;
            this.label52.Text = "Tipo visita PS";
            // 
            // tb_CodUtilizzo
            // 
            this.tb_CodUtilizzo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tb_CodUtilizzo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tb_CodUtilizzo.FormattingEnabled = true;
            this.tb_CodUtilizzo.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.tb_CodUtilizzo.Location = new System.Drawing.Point(131, 349);
            this.tb_CodUtilizzo.Name = "tb_CodUtilizzo";
            this.tb_CodUtilizzo.Size = new System.Drawing.Size(61, 21);
            this.tb_CodUtilizzo.TabIndex = 33;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(7, 352);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(88, 13);
            this.label38.TabIndex = 32;
            this.label38.Text = "Codice Utilizzatore";
            // 
            // txtDiagnosi
            // 
            this.txtDiagnosi.BackColor = System.Drawing.SystemColors.Control;
            this.txtDiagnosi.Enabled = false;
            this.txtDiagnosi.Location = new System.Drawing.Point(316, 314);
            this.txtDiagnosi.MaxLength = 100;
            this.txtDiagnosi.Multiline = true;
            this.txtDiagnosi.Name = "txtDiagnosi";
            this.txtDiagnosi.ReadOnly = true;
            this.txtDiagnosi.Size = new System.Drawing.Size(412, 32);
            this.txtDiagnosi.TabIndex = 31;
            this.txtDiagnosi.EnabledChanged += new System.EventHandler(this.txtDiagnosi_EnabledChanged);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.BackColor = System.Drawing.SystemColors.Control;
            this.label33.Location = new System.Drawing.Point(211, 317);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(99, 13);
            this.label33.TabIndex = 30;
            this.label33.Text = "Nome della malattia";
            // 
            // cbo_Acertamento
            // 
            this.cbo_Acertamento.BackColor = System.Drawing.Color.Aquamarine;
            this.cbo_Acertamento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Acertamento.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbo_Acertamento.FormattingEnabled = true;
            this.cbo_Acertamento.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cbo_Acertamento.Location = new System.Drawing.Point(131, 314);
            this.cbo_Acertamento.Name = "cbo_Acertamento";
            this.cbo_Acertamento.Size = new System.Drawing.Size(61, 21);
            this.cbo_Acertamento.TabIndex = 29;
            this.cbo_Acertamento.SelectedIndexChanged += new System.EventHandler(this.cbo_Acertamento_SelectedIndexChanged);
            // 
            // lblP
            // 
            this.lblP.AutoSize = true;
            this.lblP.BackColor = System.Drawing.SystemColors.Control;
            this.lblP.Location = new System.Drawing.Point(7, 317);
            this.lblP.Name = "lblP";
            this.lblP.Size = new System.Drawing.Size(109, 13);
            this.lblP.TabIndex = 28;
            this.lblP.Text = "Esito Accertamento PS";
            // 
            // cboVisitaDal_giorno
            // 
            this.cboVisitaDal_giorno.BackColor = System.Drawing.Color.Aquamarine;
            this.cboVisitaDal_giorno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVisitaDal_giorno.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboVisitaDal_giorno.FormattingEnabled = true;
            this.cboVisitaDal_giorno.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cboVisitaDal_giorno.Location = new System.Drawing.Point(379, 288);
            this.cboVisitaDal_giorno.Name = "cboVisitaDal_giorno";
            this.cboVisitaDal_giorno.Size = new System.Drawing.Size(61, 21);
            this.cboVisitaDal_giorno.TabIndex = 27;
            // 
            // lblDommrnsface
            // 
            this.lblDommrnsface.AutoSize = true;
            this.lblDommrnsface.BackColor = System.Drawing.SystemColors.Control;
            this.lblDommrnsface.Location = new System.Drawing.Point(211, 291);
            this.lblDommrnsface.Name = "lblDommrnsface";
            this.lblDommrnsface.Size = new System.Drawing.Size(162, 13);
            this.lblDommrnsface.TabIndex = 26;
            this.lblDommrnsface.Text = "L\'evento lesivo ha creato disagio prolungato";
            // 
            // cbo_Rott_Denti
            // 
            this.cbo_Rott_Denti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Rott_Denti.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbo_Rott_Denti.FormattingEnabled = true;
            this.cbo_Rott_Denti.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cbo_Rott_Denti.Location = new System.Drawing.Point(131, 288);
            this.cbo_Rott_Denti.Name = "cbo_Rott_Denti";
            this.cbo_Rott_Denti.Size = new System.Drawing.Size(61, 21);
            this.cbo_Rott_Denti.TabIndex = 25;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(7, 291);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(77, 13);
            this.label51.TabIndex = 24;
            this.label51.Text = "Rott/spost Denti";
            // 
            // cbo_Lesioni_Corpi_Estranei
            // 
            this.cbo_Lesioni_Corpi_Estranei.Location = new System.Drawing.Point(147, 250);
            this.cbo_Lesioni_Corpi_Estranei.MaxLength = 130;
            this.cbo_Lesioni_Corpi_Estranei.Multiline = true;
            this.cbo_Lesioni_Corpi_Estranei.Name = "cbo_Lesioni_Corpi_Estranei";
            this.cbo_Lesioni_Corpi_Estranei.Size = new System.Drawing.Size(581, 33);
            this.cbo_Lesioni_Corpi_Estranei.TabIndex = 23;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(6, 254);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(121, 13);
            this.label50.TabIndex = 22;
            this.label50.Text = "Lesioni da corpi estranei";
            // 
            // cbo_Frattura_Ossa_Lunghe
            // 
            this.cbo_Frattura_Ossa_Lunghe.Location = new System.Drawing.Point(147, 213);
            this.cbo_Frattura_Ossa_Lunghe.MaxLength = 100;
            this.cbo_Frattura_Ossa_Lunghe.Multiline = true;
            this.cbo_Frattura_Ossa_Lunghe.Name = "cbo_Frattura_Ossa_Lunghe";
            this.cbo_Frattura_Ossa_Lunghe.Size = new System.Drawing.Size(581, 33);
            this.cbo_Frattura_Ossa_Lunghe.TabIndex = 21;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(6, 216);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(28, 13);
            this.label49.TabIndex = 20;
            this.label49.Text = "Frat.";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(147, 176);
            this.txtNote.MaxLength = 130;
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(581, 33);
            this.txtNote.TabIndex = 19;
            // 
            // txtAnnotazioniGenerali
            // 
            this.txtAnnotazioniGenerali.AutoSize = true;
            this.txtAnnotazioniGenerali.Location = new System.Drawing.Point(6, 179);
            this.txtAnnotazioniGenerali.Name = "txtAnnotazioniGenerali";
            this.txtAnnotazioniGenerali.Size = new System.Drawing.Size(134, 13);
            this.txtAnnotazioniGenerali.TabIndex = 18;
            this.txtAnnotazioniGenerali.Text = "Note (non compilare se pass.)";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(482, 153);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(14, 13);
            this.label35.TabIndex = 17;
            this.label35.Text = "Il";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(233, 153);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(21, 13);
            this.label34.TabIndex = 15;
            this.label34.Text = "Dal";
            // 
            // cbo_Annotazioni_Ric_Ass
            // 
            this.cbo_Annotazioni_Ric_Ass.BackColor = System.Drawing.Color.Aquamarine;
            this.cbo_Annotazioni_Ric_Ass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Annotazioni_Ric_Ass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbo_Annotazioni_Ric_Ass.FormattingEnabled = true;
            this.cbo_Annotazioni_Ric_Ass.Items.AddRange(new object[] {
            "Guarito",
            "Prognosi riservata",
            "Assenza di prognosi"});
            this.cbo_Annotazioni_Ric_Ass.Location = new System.Drawing.Point(95, 150);
            this.cbo_Annotazioni_Ric_Ass.Name = "cbo_Annotazioni_Ric_Ass";
            this.cbo_Annotazioni_Ric_Ass.Size = new System.Drawing.Size(121, 21);
            this.cbo_Annotazioni_Ric_Ass.TabIndex = 13;
            this.cbo_Annotazioni_Ric_Ass.SelectedIndexChanged += new System.EventHandler(this.cbo_Annotazioni_Ric_Ass_SelectedIndexChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.BackColor = System.Drawing.SystemColors.Control;
            this.label32.Location = new System.Drawing.Point(6, 154);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(72, 13);
            this.label32.TabIndex = 12;
            this.label32.Text = "Prognosi per il";
            // 
            // txtAltreComplicazioni
            // 
            this.txtAltreComplicazioni.BackColor = System.Drawing.Color.Aquamarine;
            this.txtAltreComplicazioni.Location = new System.Drawing.Point(95, 96);
            this.txtAltreComplicazioni.MaxLength = 228;
            this.txtAltreComplicazioni.Multiline = true;
            this.txtAltreComplicazioni.Name = "txtAltreComplicazioni";
            this.txtAltreComplicazioni.Size = new System.Drawing.Size(633, 48);
            this.txtAltreComplicazioni.TabIndex = 11;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.BackColor = System.Drawing.SystemColors.Control;
            this.label37.Location = new System.Drawing.Point(7, 100);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(84, 13);
            this.label37.TabIndex = 10;
            this.label37.Text = "Altre complications";
            // 
            // txtSocieta
            // 
            this.txtSocieta.BackColor = System.Drawing.Color.Aquamarine;
            this.txtSocieta.Location = new System.Drawing.Point(95, 44);
            this.txtSocieta.MaxLength = 228;
            this.txtSocieta.Multiline = true;
            this.txtSocieta.Name = "txtSocieta";
            this.txtSocieta.Size = new System.Drawing.Size(633, 48);
            this.txtSocieta.TabIndex = 9;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.BackColor = System.Drawing.SystemColors.Control;
            this.label31.Location = new System.Drawing.Point(7, 48);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(48, 13);
            this.label31.TabIndex = 8;
            this.label31.Text = "Società";
            // 
            // cbo_Compl_Locali
            // 
            this.cbo_Compl_Locali.BackColor = System.Drawing.Color.Aquamarine;
            this.cbo_Compl_Locali.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Compl_Locali.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbo_Compl_Locali.FormattingEnabled = true;
            this.cbo_Compl_Locali.Items.AddRange(new object[] {
            "Si",
            "No",
            "Non valutabili"});
            this.cbo_Compl_Locali.Location = new System.Drawing.Point(592, 17);
            this.cbo_Compl_Locali.Name = "cbo_Compl_Locali";
            this.cbo_Compl_Locali.Size = new System.Drawing.Size(121, 21);
            this.cbo_Compl_Locali.TabIndex = 7;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.BackColor = System.Drawing.SystemColors.Control;
            this.label36.Location = new System.Drawing.Point(559, 20);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(28, 13);
            this.label36.TabIndex = 6;
            // 
            // cboAltriTraumatismi
            // 
            this.cboAltriTraumatismi.BackColor = System.Drawing.Color.Aquamarine;
            this.cboAltriTraumatismi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAltriTraumatismi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboAltriTraumatismi.FormattingEnabled = true;
            this.cboAltriTraumatismi.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cboAltriTraumatismi.Location = new System.Drawing.Point(485, 17);
            this.cboAltriTraumatismi.Name = "cboAltriTraumatismi";
            this.cboAltriTraumatismi.Size = new System.Drawing.Size(61, 21);
            this.cboAltriTraumatismi.TabIndex = 5;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.BackColor = System.Drawing.SystemColors.Control;
            this.label30.Location = new System.Drawing.Point(337, 20);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(141, 13);
            this.label30.TabIndex = 4;
            this.label30.Text = "Lesioni localizzate ai medesimi";
            // 
            // cbo_Altre_Compl
            // 
            this.cbo_Altre_Compl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Altre_Compl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbo_Altre_Compl.FormattingEnabled = true;
            this.cbo_Altre_Compl.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cbo_Altre_Compl.Location = new System.Drawing.Point(259, 17);
            this.cbo_Altre_Compl.Name = "cbo_Altre_Compl";
            this.cbo_Altre_Compl.Size = new System.Drawing.Size(61, 21);
            this.cbo_Altre_Compl.TabIndex = 3;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(163, 20);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(91, 13);
            this.label24.TabIndex = 2;
            // 
            // cboInfortunioTrillo
            // 
            this.cboInfortunioTrillo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboInfortunioTrillo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboInfortunioTrillo.FormattingEnabled = true;
            this.cboInfortunioTrillo.Items.AddRange(new object[] {
            "Si",
            "No"});
            this.cboInfortunioTrillo.Location = new System.Drawing.Point(82, 17);
            this.cboInfortunioTrillo.Name = "cboInfortunioTrillo";
            this.cboInfortunioTrillo.Size = new System.Drawing.Size(61, 21);
            this.cboInfortunioTrillo.TabIndex = 1;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(7, 20);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(69, 13);
            this.label42.TabIndex = 0;
            // 
            // ucInfortunio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.DatiPaziente);
            this.Controls.Add(this.textBox20);
            this.Name = "ucInfortunio";
            this.Size = new System.Drawing.Size(735, 475);
            this.DatiPaziente.ResumeLayout(false);
            this.DatiPaziente.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Controls.MyDateTimePicker dtpDateProtocol;

        private Controls.MyDateTimePicker dtpInizioProtocol;

        private Controls.MyDateTimePicker dtpGuarigione_giorno;

        private System.Windows.Forms.Button btnOpenProblem;
    }
}
