namespace MilleACN
{
    partial class frmCompilaInps
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompilaInps));
            this.gbProtocollo = new System.Windows.Forms.GroupBox();
            this.dpDataRilascio = new MilleACN.Controls.MyDateTimePicker();
            this.lNumero = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gbDatiMedico = new System.Windows.Forms.GroupBox();
            this.panelRegioneAslMedico = new System.Windows.Forms.Panel();
            this.lASL = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lCodRegione = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panelNomeCognomeMedico = new System.Windows.Forms.Panel();
            this.lCognomeNome = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelRuolo = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.rbRuoloPrivato = new System.Windows.Forms.RadioButton();
            this.rbRuoloSSN = new System.Windows.Forms.RadioButton();
            this.gbDatiPrognosi = new System.Windows.Forms.GroupBox();
            this.panelVisita = new System.Windows.Forms.Panel();
            this.rbDomiciliare = new System.Windows.Forms.RadioButton();
            this.rbAmbulatoriale = new System.Windows.Forms.RadioButton();
            this.label24 = new System.Windows.Forms.Label();
            this.panelTrattasiDi = new System.Windows.Forms.Panel();
            this.rbRicaduta = new System.Windows.Forms.RadioButton();
            this.rbContinuazione = new System.Windows.Forms.RadioButton();
            this.rbInizio = new System.Windows.Forms.RadioButton();
            this.label21 = new System.Windows.Forms.Label();
            this.panelGiornata = new System.Windows.Forms.Panel();
            this.cmbGiornataLavorata = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.panelTrauma = new System.Windows.Forms.Panel();
            this.cmbTrauma = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.panelAgevolazioni = new System.Windows.Forms.Panel();
            this.cmbAgevolazioni = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.panelDate = new System.Windows.Forms.Panel();
            this.editPrognosiAl = new MilleACN.Controls.MyDateTimePicker();
            this.editAmmalatoDal = new MilleACN.Controls.MyDateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nupdGiorniPrognosi = new System.Windows.Forms.NumericUpDown();
            this.gbDiagnosi = new System.Windows.Forms.GroupBox();
            this.btnSearchNosologico = new System.Windows.Forms.Button();
            this.btnClearDiagnosi = new System.Windows.Forms.Button();
            this.editDiagnosi = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.lCodNosologico = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.gbLavAnag = new System.Windows.Forms.GroupBox();
            this.dpLavoratoreDataNascita = new MilleACN.Controls.MyDateTimePicker();
            this.btnLavCercaComune = new System.Windows.Forms.Button();
            this.lLavoratoreNascitaProv = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lLavoratoreNascitaLuogo = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbLavoratoreCodFisc = new System.Windows.Forms.TextBox();
            this.tbLavoratoreNome = new System.Windows.Forms.TextBox();
            this.tbLavoratoreCognome = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.gbResidenza = new System.Windows.Forms.GroupBox();
            this.tbRecapitoTelefonico = new System.Windows.Forms.TextBox();
            this.chkRecapitoTelefonico = new System.Windows.Forms.CheckBox();
            this.btnUsaDomicilio = new System.Windows.Forms.Button();
            this.tbLavoratoreDomCivico = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btnDomCercaComune = new System.Windows.Forms.Button();
            this.cmbLavoratoreDomCap = new System.Windows.Forms.ComboBox();
            this.tbLavoratoreDomIndirizzo = new System.Windows.Forms.TextBox();
            this.lLavoratoreDomCodCatastale = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.lLavoratoreDomProv = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.lLavoratoreDomComune = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblReperibilita = new System.Windows.Forms.Label();
            this.btnDeleteReperibilita = new System.Windows.Forms.Button();
            this.btnAddReperibilita = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.gbProtocollo.SuspendLayout();
            this.gbDatiMedico.SuspendLayout();
            this.panelRegioneAslMedico.SuspendLayout();
            this.panelNomeCognomeMedico.SuspendLayout();
            this.panelRuolo.SuspendLayout();
            this.gbDatiPrognosi.SuspendLayout();
            this.panelVisita.SuspendLayout();
            this.panelTrattasiDi.SuspendLayout();
            this.panelGiornata.SuspendLayout();
            this.panelTrauma.SuspendLayout();
            this.panelAgevolazioni.SuspendLayout();
            this.panelDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdGiorniPrognosi)).BeginInit();
            this.gbDiagnosi.SuspendLayout();
            this.gbLavAnag.SuspendLayout();
            this.gbResidenza.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbProtocollo
            // 
            this.gbProtocollo.Controls.Add(this.dpDataRilascio);
            this.gbProtocollo.Controls.Add(this.lNumero);
            this.gbProtocollo.Controls.Add(this.label2);
            this.gbProtocollo.Controls.Add(this.label1);
            this.gbProtocollo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbProtocollo.Location = new System.Drawing.Point(5, 6);
            this.gbProtocollo.Name = "gbProtocollo";
            this.gbProtocollo.Size = new System.Drawing.Size(341, 47);
            this.gbProtocollo.TabIndex = 2;
            this.gbProtocollo.TabStop = false;
            this.gbProtocollo.Text = "Protocollo:";
            // 
            // dpDataRilascio
            // 
            this.dpDataRilascio.AllowDrop = true;
            this.dpDataRilascio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpDataRilascio.Location = new System.Drawing.Point(225, 17);
            this.dpDataRilascio.Name = "dpDataRilascio";
            this.dpDataRilascio.Size = new System.Drawing.Size(92, 20);
            this.dpDataRilascio.TabIndex = 4;
            this.dpDataRilascio.ValueChanged += new System.EventHandler(this.dpDataRilascio_ValueChanged);
            // 
            // lNumero
            // 
            this.lNumero.AutoSize = true;
            this.lNumero.Location = new System.Drawing.Point(50, 23);
            this.lNumero.Name = "lNumero";
            this.lNumero.Size = new System.Drawing.Size(46, 13);
            this.lNumero.TabIndex = 3;
            this.lNumero.Text = "lNumero";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(150, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Data Rilascio:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Numero:";
            // 
            // gbDatiMedico
            // 
            this.gbDatiMedico.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDatiMedico.Controls.Add(this.panelRegioneAslMedico);
            this.gbDatiMedico.Controls.Add(this.panelNomeCognomeMedico);
            this.gbDatiMedico.Controls.Add(this.panelRuolo);
            this.gbDatiMedico.Location = new System.Drawing.Point(352, 11);
            this.gbDatiMedico.Name = "gbDatiMedico";
            this.gbDatiMedico.Size = new System.Drawing.Size(385, 96);
            this.gbDatiMedico.TabIndex = 3;
            this.gbDatiMedico.TabStop = false;
            this.gbDatiMedico.Text = "Dati del Medico:";
            // 
            // panelRegioneAslMedico
            // 
            this.panelRegioneAslMedico.Controls.Add(this.lASL);
            this.panelRegioneAslMedico.Controls.Add(this.label8);
            this.panelRegioneAslMedico.Controls.Add(this.lCodRegione);
            this.panelRegioneAslMedico.Controls.Add(this.label6);
            this.panelRegioneAslMedico.Location = new System.Drawing.Point(4, 68);
            this.panelRegioneAslMedico.Name = "panelRegioneAslMedico";
            this.panelRegioneAslMedico.Size = new System.Drawing.Size(327, 20);
            this.panelRegioneAslMedico.TabIndex = 35;
            // 
            // lASL
            // 
            this.lASL.AutoSize = true;
            this.lASL.Location = new System.Drawing.Point(170, 5);
            this.lASL.Name = "lASL";
            this.lASL.Size = new System.Drawing.Size(29, 13);
            this.lASL.TabIndex = 9;
            this.lASL.Text = "lASL";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(134, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "ASL:";
            // 
            // lCodRegione
            // 
            this.lCodRegione.Location = new System.Drawing.Point(84, 5);
            this.lCodRegione.Name = "lCodRegione";
            this.lCodRegione.Size = new System.Drawing.Size(30, 13);
            this.lCodRegione.TabIndex = 7;
            this.lCodRegione.Text = "lCodRegione";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(2, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Cod. Regione:";
            // 
            // panelNomeCognomeMedico
            // 
            this.panelNomeCognomeMedico.Controls.Add(this.lCognomeNome);
            this.panelNomeCognomeMedico.Controls.Add(this.label4);
            this.panelNomeCognomeMedico.Location = new System.Drawing.Point(4, 45);
            this.panelNomeCognomeMedico.Name = "panelNomeCognomeMedico";
            this.panelNomeCognomeMedico.Size = new System.Drawing.Size(327, 20);
            this.panelNomeCognomeMedico.TabIndex = 34;
            // 
            // lCognomeNome
            // 
            this.lCognomeNome.AutoSize = true;
            this.lCognomeNome.Location = new System.Drawing.Point(102, 5);
            this.lCognomeNome.Name = "lCognomeNome";
            this.lCognomeNome.Size = new System.Drawing.Size(82, 13);
            this.lCognomeNome.TabIndex = 5;
            this.lCognomeNome.Text = "lCognomeNome";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(2, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Cognome e Nome: ";
            // 
            // panelRuolo
            // 
            this.panelRuolo.Controls.Add(this.label29);
            this.panelRuolo.Controls.Add(this.rbRuoloPrivato);
            this.panelRuolo.Controls.Add(this.rbRuoloSSN);
            this.panelRuolo.Location = new System.Drawing.Point(4, 16);
            this.panelRuolo.Name = "panelRuolo";
            this.panelRuolo.Size = new System.Drawing.Size(327, 26);
            this.panelRuolo.TabIndex = 33;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(2, 8);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(38, 13);
            this.label29.TabIndex = 33;
            this.label29.Text = "Ruolo:";
            // 
            // rbRuoloPrivato
            // 
            this.rbRuoloPrivato.AutoSize = true;
            this.rbRuoloPrivato.Location = new System.Drawing.Point(134, 6);
            this.rbRuoloPrivato.Name = "rbRuoloPrivato";
            this.rbRuoloPrivato.Size = new System.Drawing.Size(126, 17);
            this.rbRuoloPrivato.TabIndex = 32;
            this.rbRuoloPrivato.TabStop = true;
            this.rbRuoloPrivato.Text = "Professionista Privato";
            this.rbRuoloPrivato.UseVisualStyleBackColor = true;
            // 
            // rbRuoloSSN
            // 
            this.rbRuoloSSN.AutoSize = true;
            this.rbRuoloSSN.Location = new System.Drawing.Point(52, 6);
            this.rbRuoloSSN.Name = "rbRuoloSSN";
            this.rbRuoloSSN.Size = new System.Drawing.Size(47, 17);
            this.rbRuoloSSN.TabIndex = 31;
            this.rbRuoloSSN.TabStop = true;
            this.rbRuoloSSN.Text = "SSN";
            this.rbRuoloSSN.UseVisualStyleBackColor = true;
            // 
            // gbDatiPrognosi
            // 
            this.gbDatiPrognosi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbDatiPrognosi.Controls.Add(this.panelVisita);
            this.gbDatiPrognosi.Controls.Add(this.panelTrattasiDi);
            this.gbDatiPrognosi.Controls.Add(this.panelGiornata);
            this.gbDatiPrognosi.Controls.Add(this.panelTrauma);
            this.gbDatiPrognosi.Controls.Add(this.panelAgevolazioni);
            this.gbDatiPrognosi.Controls.Add(this.panelDate);
            this.gbDatiPrognosi.Location = new System.Drawing.Point(5, 56);
            this.gbDatiPrognosi.Name = "gbDatiPrognosi";
            this.gbDatiPrognosi.Size = new System.Drawing.Size(341, 206);
            this.gbDatiPrognosi.TabIndex = 4;
            this.gbDatiPrognosi.TabStop = false;
            this.gbDatiPrognosi.Text = "Dati Prognosi:";
            this.gbDatiPrognosi.UseCompatibleTextRendering = true;
            // 
            // panelVisita
            // 
            this.panelVisita.Controls.Add(this.rbDomiciliare);
            this.panelVisita.Controls.Add(this.rbAmbulatoriale);
            this.panelVisita.Controls.Add(this.label24);
            this.panelVisita.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panelVisita.Location = new System.Drawing.Point(0, 110);
            this.panelVisita.Name = "panelVisita";
            this.panelVisita.Size = new System.Drawing.Size(317, 19);
            this.panelVisita.TabIndex = 31;
            // 
            // rbDomiciliare
            // 
            this.rbDomiciliare.AutoSize = true;
            this.rbDomiciliare.Location = new System.Drawing.Point(188, 1);
            this.rbDomiciliare.Name = "rbDomiciliare";
            this.rbDomiciliare.Size = new System.Drawing.Size(76, 17);
            this.rbDomiciliare.TabIndex = 24;
            this.rbDomiciliare.TabStop = true;
            this.rbDomiciliare.Text = "Domiciliare";
            this.rbDomiciliare.UseVisualStyleBackColor = true;
            // 
            // rbAmbulatoriale
            // 
            this.rbAmbulatoriale.AutoSize = true;
            this.rbAmbulatoriale.Location = new System.Drawing.Point(83, 1);
            this.rbAmbulatoriale.Name = "rbAmbulatoriale";
            this.rbAmbulatoriale.Size = new System.Drawing.Size(88, 17);
            this.rbAmbulatoriale.TabIndex = 23;
            this.rbAmbulatoriale.TabStop = true;
            this.rbAmbulatoriale.Text = "Ambulatoriale";
            this.rbAmbulatoriale.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(5, 3);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(35, 13);
            this.label24.TabIndex = 22;
            this.label24.Text = "Visita:";
            // 
            // panelTrattasiDi
            // 
            this.panelTrattasiDi.Controls.Add(this.rbRicaduta);
            this.panelTrattasiDi.Controls.Add(this.rbContinuazione);
            this.panelTrattasiDi.Controls.Add(this.rbInizio);
            this.panelTrattasiDi.Controls.Add(this.label21);
            this.panelTrattasiDi.Location = new System.Drawing.Point(0, 90);
            this.panelTrattasiDi.Name = "panelTrattasiDi";
            this.panelTrattasiDi.Size = new System.Drawing.Size(317, 19);
            this.panelTrattasiDi.TabIndex = 30;
            // 
            // rbRicaduta
            // 
            this.rbRicaduta.AutoSize = true;
            this.rbRicaduta.Location = new System.Drawing.Point(237, 1);
            this.rbRicaduta.Name = "rbRicaduta";
            this.rbRicaduta.Size = new System.Drawing.Size(68, 17);
            this.rbRicaduta.TabIndex = 23;
            this.rbRicaduta.TabStop = true;
            this.rbRicaduta.Text = "Ricaduta";
            this.rbRicaduta.UseVisualStyleBackColor = true;
            // 
            // rbContinuazione
            // 
            this.rbContinuazione.AutoSize = true;
            this.rbContinuazione.Location = new System.Drawing.Point(139, 1);
            this.rbContinuazione.Name = "rbContinuazione";
            this.rbContinuazione.Size = new System.Drawing.Size(92, 17);
            this.rbContinuazione.TabIndex = 22;
            this.rbContinuazione.TabStop = true;
            this.rbContinuazione.Text = "Continuazione";
            this.rbContinuazione.UseVisualStyleBackColor = true;
            // 
            // rbInizio
            // 
            this.rbInizio.AutoSize = true;
            this.rbInizio.Location = new System.Drawing.Point(83, 1);
            this.rbInizio.Name = "rbInizio";
            this.rbInizio.Size = new System.Drawing.Size(49, 17);
            this.rbInizio.TabIndex = 21;
            this.rbInizio.TabStop = true;
            this.rbInizio.Text = "Inizio";
            this.rbInizio.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(5, 3);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(56, 13);
            this.label21.TabIndex = 20;
            this.label21.Text = "Trattasi di:";
            // 
            // panelGiornata
            // 
            this.panelGiornata.Controls.Add(this.cmbGiornataLavorata);
            this.panelGiornata.Controls.Add(this.label26);
            this.panelGiornata.Location = new System.Drawing.Point(3, 134);
            this.panelGiornata.Name = "panelGiornata";
            this.panelGiornata.Size = new System.Drawing.Size(316, 23);
            this.panelGiornata.TabIndex = 39;
            // 
            // cmbGiornataLavorata
            // 
            this.cmbGiornataLavorata.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGiornataLavorata.FormattingEnabled = true;
            this.cmbGiornataLavorata.Items.AddRange(new object[] {
            "Invalidità Riconosciuto"});
            this.cmbGiornataLavorata.Location = new System.Drawing.Point(98, 0);
            this.cmbGiornataLavorata.Name = "cmbGiornataLavorata";
            this.cmbGiornataLavorata.Size = new System.Drawing.Size(204, 21);
            this.cmbGiornataLavorata.TabIndex = 39;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(3, 4);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(95, 13);
            this.label26.TabIndex = 38;
            this.label26.Text = "Giornata Lavorata:";
            // 
            // panelTrauma
            // 
            this.panelTrauma.Controls.Add(this.cmbTrauma);
            this.panelTrauma.Controls.Add(this.label27);
            this.panelTrauma.Location = new System.Drawing.Point(3, 158);
            this.panelTrauma.Name = "panelTrauma";
            this.panelTrauma.Size = new System.Drawing.Size(316, 23);
            this.panelTrauma.TabIndex = 40;
            // 
            // cmbTrauma
            // 
            this.cmbTrauma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrauma.FormattingEnabled = true;
            this.cmbTrauma.Items.AddRange(new object[] {
            "Invalidità Riconosciuto"});
            this.cmbTrauma.Location = new System.Drawing.Point(98, 0);
            this.cmbTrauma.Name = "cmbTrauma";
            this.cmbTrauma.Size = new System.Drawing.Size(204, 21);
            this.cmbTrauma.TabIndex = 37;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(3, 2);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(46, 13);
            this.label27.TabIndex = 36;
            this.label27.Text = "Trauma:";
            // 
            // panelAgevolazioni
            // 
            this.panelAgevolazioni.Controls.Add(this.cmbAgevolazioni);
            this.panelAgevolazioni.Controls.Add(this.label28);
            this.panelAgevolazioni.Location = new System.Drawing.Point(3, 182);
            this.panelAgevolazioni.Name = "panelAgevolazioni";
            this.panelAgevolazioni.Size = new System.Drawing.Size(316, 23);
            this.panelAgevolazioni.TabIndex = 41;
            // 
            // cmbAgevolazioni
            // 
            this.cmbAgevolazioni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAgevolazioni.FormattingEnabled = true;
            this.cmbAgevolazioni.Items.AddRange(new object[] {
            "Invalidità Riconosciuto"});
            this.cmbAgevolazioni.Location = new System.Drawing.Point(98, 0);
            this.cmbAgevolazioni.Name = "cmbAgevolazioni";
            this.cmbAgevolazioni.Size = new System.Drawing.Size(204, 21);
            this.cmbAgevolazioni.TabIndex = 30;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(3, 2);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(70, 13);
            this.label28.TabIndex = 28;
            this.label28.Text = "Agevolazioni:";
            // 
            // panelDate
            // 
            this.panelDate.Controls.Add(this.editPrognosiAl);
            this.panelDate.Controls.Add(this.editAmmalatoDal);
            this.panelDate.Controls.Add(this.label7);
            this.panelDate.Controls.Add(this.label5);
            this.panelDate.Controls.Add(this.label3);
            this.panelDate.Controls.Add(this.nupdGiorniPrognosi);
            this.panelDate.Location = new System.Drawing.Point(3, 16);
            this.panelDate.Name = "panelDate";
            this.panelDate.Size = new System.Drawing.Size(329, 71);
            this.panelDate.TabIndex = 42;
            // 
            // editPrognosiAl
            // 
            this.editPrognosiAl.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.editPrognosiAl.Location = new System.Drawing.Point(222, 50);
            this.editPrognosiAl.Name = "editPrognosiAl";
            this.editPrognosiAl.Size = new System.Drawing.Size(92, 20);
            this.editPrognosiAl.TabIndex = 13;
            this.editPrognosiAl.ValueChanged += new System.EventHandler(this.editPrognosiAl_ValueChanged);
            // 
            // editAmmalatoDal
            // 
            this.editAmmalatoDal.AllowDrop = true;
            this.editAmmalatoDal.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.editAmmalatoDal.Location = new System.Drawing.Point(222, -1);
            this.editAmmalatoDal.Name = "editAmmalatoDal";
            this.editAmmalatoDal.Size = new System.Drawing.Size(92, 20);
            this.editAmmalatoDal.TabIndex = 12;
            this.editAmmalatoDal.ValueChanged += new System.EventHandler(this.editAmmalatoDal_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(205, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Viene assegnata prognosi clinica a tutto il:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(139, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Giorni di prognosi assegnati:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(215, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Il lavoratore dichiara di essere ammalato dal:";
            // 
            // nupdGiorniPrognosi
            // 
            this.nupdGiorniPrognosi.Location = new System.Drawing.Point(222, 24);
            this.nupdGiorniPrognosi.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nupdGiorniPrognosi.Name = "nupdGiorniPrognosi";
            this.nupdGiorniPrognosi.Size = new System.Drawing.Size(92, 20);
            this.nupdGiorniPrognosi.TabIndex = 5;
            this.nupdGiorniPrognosi.ValueChanged += new System.EventHandler(this.nupdGiorniPrognosi_ValueChanged);
            // 
            // gbDiagnosi
            // 
            this.gbDiagnosi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDiagnosi.Controls.Add(this.btnSearchNosologico);
            this.gbDiagnosi.Controls.Add(this.btnClearDiagnosi);
            this.gbDiagnosi.Controls.Add(this.editDiagnosi);
            this.gbDiagnosi.Controls.Add(this.label11);
            this.gbDiagnosi.Controls.Add(this.lCodNosologico);
            this.gbDiagnosi.Controls.Add(this.label9);
            this.gbDiagnosi.Location = new System.Drawing.Point(352, 113);
            this.gbDiagnosi.Name = "gbDiagnosi";
            this.gbDiagnosi.Size = new System.Drawing.Size(386, 149);
            this.gbDiagnosi.TabIndex = 5;
            this.gbDiagnosi.TabStop = false;
            this.gbDiagnosi.Text = "Dati Diagnosi:";
            // 
            // btnSearchNosologico
            // 
            this.btnSearchNosologico.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchNosologico.Image = global::MilleACN.Properties.Resources.view;
            this.btnSearchNosologico.Location = new System.Drawing.Point(350, 16);
            this.btnSearchNosologico.Name = "btnSearchNosologico";
            this.btnSearchNosologico.Size = new System.Drawing.Size(27, 27);
            this.btnSearchNosologico.TabIndex = 5;
            this.btnSearchNosologico.UseVisualStyleBackColor = true;
            this.btnSearchNosologico.Click += new System.EventHandler(this.btnSearchNosologico_Click);
            // 
            // btnClearDiagnosi
            // 
            this.btnClearDiagnosi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearDiagnosi.Image = global::MilleACN.Properties.Resources.delete2;
            this.btnClearDiagnosi.Location = new System.Drawing.Point(320, 16);
            this.btnClearDiagnosi.Margin = new System.Windows.Forms.Padding(0);
            this.btnClearDiagnosi.Name = "btnClearDiagnosi";
            this.btnClearDiagnosi.Size = new System.Drawing.Size(27, 27);
            this.btnClearDiagnosi.TabIndex = 4;
            this.btnClearDiagnosi.UseVisualStyleBackColor = true;
            this.btnClearDiagnosi.Click += new System.EventHandler(this.btnClearDiagnosi_Click);
            // 
            // editDiagnosi
            // 
            this.editDiagnosi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editDiagnosi.Location = new System.Drawing.Point(8, 64);
            this.editDiagnosi.MaxLength = 200;
            this.editDiagnosi.Multiline = true;
            this.editDiagnosi.Name = "editDiagnosi";
            this.editDiagnosi.Size = new System.Drawing.Size(372, 75);
            this.editDiagnosi.TabIndex = 3;
            this.editDiagnosi.TextChanged += new System.EventHandler(this.editDiagnosi_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 48);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Diagnosi:";
            // 
            // lCodNosologico
            // 
            this.lCodNosologico.AutoSize = true;
            this.lCodNosologico.Location = new System.Drawing.Point(103, 23);
            this.lCodNosologico.Name = "lCodNosologico";
            this.lCodNosologico.Size = new System.Drawing.Size(81, 13);
            this.lCodNosologico.TabIndex = 1;
            this.lCodNosologico.Text = "lCodNosologico";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Cod. Nosologico:";
            // 
            // gbLavAnag
            // 
            this.gbLavAnag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLavAnag.Controls.Add(this.dpLavoratoreDataNascita);
            this.gbLavAnag.Controls.Add(this.btnLavCercaComune);
            this.gbLavAnag.Controls.Add(this.lLavoratoreNascitaProv);
            this.gbLavAnag.Controls.Add(this.label17);
            this.gbLavAnag.Controls.Add(this.lLavoratoreNascitaLuogo);
            this.gbLavAnag.Controls.Add(this.label15);
            this.gbLavAnag.Controls.Add(this.label14);
            this.gbLavAnag.Controls.Add(this.tbLavoratoreCodFisc);
            this.gbLavAnag.Controls.Add(this.tbLavoratoreNome);
            this.gbLavAnag.Controls.Add(this.tbLavoratoreCognome);
            this.gbLavAnag.Controls.Add(this.label13);
            this.gbLavAnag.Controls.Add(this.label12);
            this.gbLavAnag.Controls.Add(this.label10);
            this.gbLavAnag.Location = new System.Drawing.Point(6, 268);
            this.gbLavAnag.Name = "gbLavAnag";
            this.gbLavAnag.Size = new System.Drawing.Size(732, 78);
            this.gbLavAnag.TabIndex = 6;
            this.gbLavAnag.TabStop = false;
            this.gbLavAnag.Text = "Dati Anagrafici Lavoratore:";
            // 
            // dpLavoratoreDataNascita
            // 
            this.dpLavoratoreDataNascita.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpLavoratoreDataNascita.Location = new System.Drawing.Point(65, 49);
            this.dpLavoratoreDataNascita.Name = "dpLavoratoreDataNascita";
            this.dpLavoratoreDataNascita.Size = new System.Drawing.Size(83, 20);
            this.dpLavoratoreDataNascita.TabIndex = 16;
            // 
            // btnLavCercaComune
            // 
            this.btnLavCercaComune.Image = global::MilleACN.Properties.Resources.view;
            this.btnLavCercaComune.Location = new System.Drawing.Point(610, 45);
            this.btnLavCercaComune.Name = "btnLavCercaComune";
            this.btnLavCercaComune.Size = new System.Drawing.Size(27, 27);
            this.btnLavCercaComune.TabIndex = 15;
            this.btnLavCercaComune.UseVisualStyleBackColor = true;
            this.btnLavCercaComune.Click += new System.EventHandler(this.btnLavCercaComune_Click);
            // 
            // lLavoratoreNascitaProv
            // 
            this.lLavoratoreNascitaProv.AutoSize = true;
            this.lLavoratoreNascitaProv.Location = new System.Drawing.Point(469, 52);
            this.lLavoratoreNascitaProv.Name = "lLavoratoreNascitaProv";
            this.lLavoratoreNascitaProv.Size = new System.Drawing.Size(118, 13);
            this.lLavoratoreNascitaProv.TabIndex = 14;
            this.lLavoratoreNascitaProv.Text = "lLavoratoreNascitaProv";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(431, 52);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(32, 13);
            this.label17.TabIndex = 13;
            this.label17.Text = "Prov.";
            // 
            // lLavoratoreNascitaLuogo
            // 
            this.lLavoratoreNascitaLuogo.Location = new System.Drawing.Point(281, 52);
            this.lLavoratoreNascitaLuogo.Name = "lLavoratoreNascitaLuogo";
            this.lLavoratoreNascitaLuogo.Size = new System.Drawing.Size(107, 13);
            this.lLavoratoreNascitaLuogo.TabIndex = 12;
            this.lLavoratoreNascitaLuogo.Text = "lLavoratoreNascitaLuogo";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(154, 52);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(124, 13);
            this.label15.TabIndex = 11;
            this.label15.Text = "a (Comune\\Stato Estero)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 55);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 13);
            this.label14.TabIndex = 9;
            this.label14.Text = "Nato/a il";
            // 
            // tbLavoratoreCodFisc
            // 
            this.tbLavoratoreCodFisc.Location = new System.Drawing.Point(430, 19);
            this.tbLavoratoreCodFisc.Name = "tbLavoratoreCodFisc";
            this.tbLavoratoreCodFisc.Size = new System.Drawing.Size(143, 20);
            this.tbLavoratoreCodFisc.TabIndex = 8;
            this.tbLavoratoreCodFisc.TextChanged += new System.EventHandler(this.tbLavoratoreCodFisc_TextChanged);
            // 
            // tbLavoratoreNome
            // 
            this.tbLavoratoreNome.Location = new System.Drawing.Point(240, 20);
            this.tbLavoratoreNome.Name = "tbLavoratoreNome";
            this.tbLavoratoreNome.Size = new System.Drawing.Size(150, 20);
            this.tbLavoratoreNome.TabIndex = 7;
            // 
            // tbLavoratoreCognome
            // 
            this.tbLavoratoreCognome.Location = new System.Drawing.Point(63, 19);
            this.tbLavoratoreCognome.Name = "tbLavoratoreCognome";
            this.tbLavoratoreCognome.Size = new System.Drawing.Size(130, 20);
            this.tbLavoratoreCognome.TabIndex = 6;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(400, 23);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 13);
            this.label13.TabIndex = 5;
            this.label13.Text = "C.F.:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(200, 23);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(38, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "Nome:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(55, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "Cognome:";
            // 
            // gbResidenza
            // 
            this.gbResidenza.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbResidenza.Controls.Add(this.tbRecapitoTelefonico);
            this.gbResidenza.Controls.Add(this.chkRecapitoTelefonico);
            this.gbResidenza.Controls.Add(this.btnUsaDomicilio);
            this.gbResidenza.Controls.Add(this.tbLavoratoreDomCivico);
            this.gbResidenza.Controls.Add(this.label16);
            this.gbResidenza.Controls.Add(this.btnDomCercaComune);
            this.gbResidenza.Controls.Add(this.cmbLavoratoreDomCap);
            this.gbResidenza.Controls.Add(this.tbLavoratoreDomIndirizzo);
            this.gbResidenza.Controls.Add(this.lLavoratoreDomCodCatastale);
            this.gbResidenza.Controls.Add(this.label25);
            this.gbResidenza.Controls.Add(this.lLavoratoreDomProv);
            this.gbResidenza.Controls.Add(this.label23);
            this.gbResidenza.Controls.Add(this.label22);
            this.gbResidenza.Controls.Add(this.lLavoratoreDomComune);
            this.gbResidenza.Controls.Add(this.label20);
            this.gbResidenza.Controls.Add(this.label19);
            this.gbResidenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbResidenza.Location = new System.Drawing.Point(6, 352);
            this.gbResidenza.Name = "gbResidenza";
            this.gbResidenza.Size = new System.Drawing.Size(420, 90);
            this.gbResidenza.TabIndex = 7;
            this.gbResidenza.TabStop = false;
            this.gbResidenza.Text = "Residenza o Domicilio Abituale:";
            // 
            // tbRecapitoTelefonico
            // 
            this.tbRecapitoTelefonico.Location = new System.Drawing.Point(318, 66);
            this.tbRecapitoTelefonico.MaxLength = 15;
            this.tbRecapitoTelefonico.Name = "tbRecapitoTelefonico";
            this.tbRecapitoTelefonico.Size = new System.Drawing.Size(92, 20);
            this.tbRecapitoTelefonico.TabIndex = 24;
            this.tbRecapitoTelefonico.Text = "+399999999993";
            this.tbRecapitoTelefonico.MouseHover += new System.EventHandler(this.tbRecapitoTelefonico_MouseHover);
            // 
            // chkRecapitoTelefonico
            // 
            this.chkRecapitoTelefonico.AutoSize = true;
            this.chkRecapitoTelefonico.Location = new System.Drawing.Point(190, 67);
            this.chkRecapitoTelefonico.Name = "chkRecapitoTelefonico";
            this.chkRecapitoTelefonico.Size = new System.Drawing.Size(134, 17);
            this.chkRecapitoTelefonico.TabIndex = 23;
            this.chkRecapitoTelefonico.Text = "Aggiungi Recapito Tel.";
            this.chkRecapitoTelefonico.UseVisualStyleBackColor = true;
            this.chkRecapitoTelefonico.CheckedChanged += new System.EventHandler(this.chkRecapitoTelefonico_CheckedChanged);
            this.chkRecapitoTelefonico.MouseHover += new System.EventHandler(this.chkRecapitoTelefonico_MouseHover);
            // 
            // btnUsaDomicilio
            // 
            this.btnUsaDomicilio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUsaDomicilio.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnUsaDomicilio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUsaDomicilio.Location = new System.Drawing.Point(159, -1);
            this.btnUsaDomicilio.Name = "btnUsaDomicilio";
            this.btnUsaDomicilio.Size = new System.Drawing.Size(90, 19);
            this.btnUsaDomicilio.TabIndex = 22;
            this.btnUsaDomicilio.Text = "Usa Domicilio";
            this.btnUsaDomicilio.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnUsaDomicilio.UseVisualStyleBackColor = true;
            this.btnUsaDomicilio.Click += new System.EventHandler(this.btnUsaDomicilio_Click);
            this.btnUsaDomicilio.MouseHover += new System.EventHandler(this.btnUsaDomicilio_MouseHover);
            // 
            // tbLavoratoreDomCivico
            // 
            this.tbLavoratoreDomCivico.Location = new System.Drawing.Point(354, 19);
            this.tbLavoratoreDomCivico.MaxLength = 15;
            this.tbLavoratoreDomCivico.Name = "tbLavoratoreDomCivico";
            this.tbLavoratoreDomCivico.Size = new System.Drawing.Size(56, 20);
            this.tbLavoratoreDomCivico.TabIndex = 21;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(332, 23);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(22, 13);
            this.label16.TabIndex = 20;
            this.label16.Text = "N°:";
            // 
            // btnDomCercaComune
            // 
            this.btnDomCercaComune.Image = global::MilleACN.Properties.Resources.view;
            this.btnDomCercaComune.Location = new System.Drawing.Point(9, 42);
            this.btnDomCercaComune.Name = "btnDomCercaComune";
            this.btnDomCercaComune.Size = new System.Drawing.Size(27, 27);
            this.btnDomCercaComune.TabIndex = 16;
            this.btnDomCercaComune.UseVisualStyleBackColor = true;
            this.btnDomCercaComune.Click += new System.EventHandler(this.btnDomCercaComune_Click);
            // 
            // cmbLavoratoreDomCap
            // 
            this.cmbLavoratoreDomCap.FormattingEnabled = true;
            this.cmbLavoratoreDomCap.Location = new System.Drawing.Point(335, 43);
            this.cmbLavoratoreDomCap.Name = "cmbLavoratoreDomCap";
            this.cmbLavoratoreDomCap.Size = new System.Drawing.Size(75, 21);
            this.cmbLavoratoreDomCap.TabIndex = 13;
            this.cmbLavoratoreDomCap.SelectedValueChanged += new System.EventHandler(this.cmbLavoratoreDomCap_SelectedValueChanged);
            this.cmbLavoratoreDomCap.TextChanged += new System.EventHandler(this.cmbLavoratoreDomCap_TextChanged);
            this.cmbLavoratoreDomCap.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmbLavoratoreDomCap_KeyUp);
            // 
            // tbLavoratoreDomIndirizzo
            // 
            this.tbLavoratoreDomIndirizzo.Location = new System.Drawing.Point(78, 19);
            this.tbLavoratoreDomIndirizzo.Name = "tbLavoratoreDomIndirizzo";
            this.tbLavoratoreDomIndirizzo.Size = new System.Drawing.Size(253, 20);
            this.tbLavoratoreDomIndirizzo.TabIndex = 12;
            // 
            // lLavoratoreDomCodCatastale
            // 
            this.lLavoratoreDomCodCatastale.AutoSize = true;
            this.lLavoratoreDomCodCatastale.Location = new System.Drawing.Point(130, 68);
            this.lLavoratoreDomCodCatastale.Name = "lLavoratoreDomCodCatastale";
            this.lLavoratoreDomCodCatastale.Size = new System.Drawing.Size(145, 13);
            this.lLavoratoreDomCodCatastale.TabIndex = 11;
            this.lLavoratoreDomCodCatastale.Text = "lLavoratoreDomCodCatastale";
            this.lLavoratoreDomCodCatastale.TextChanged += new System.EventHandler(this.lLavoratoreDomCodCatastale_TextChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(90, 68);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(43, 13);
            this.label25.TabIndex = 10;
            this.label25.Text = "Codice:";
            // 
            // lLavoratoreDomProv
            // 
            this.lLavoratoreDomProv.Location = new System.Drawing.Point(70, 68);
            this.lLavoratoreDomProv.Name = "lLavoratoreDomProv";
            this.lLavoratoreDomProv.Size = new System.Drawing.Size(20, 13);
            this.lLavoratoreDomProv.TabIndex = 9;
            this.lLavoratoreDomProv.Text = "lLavoratoreDomProv";
            this.lLavoratoreDomProv.TextChanged += new System.EventHandler(this.lLavoratoreDomProv_TextChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(40, 68);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(35, 13);
            this.label23.TabIndex = 8;
            this.label23.Text = "Prov.:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(305, 45);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(29, 13);
            this.label22.TabIndex = 7;
            this.label22.Text = "Cap:";
            // 
            // lLavoratoreDomComune
            // 
            this.lLavoratoreDomComune.AutoSize = true;
            this.lLavoratoreDomComune.Location = new System.Drawing.Point(90, 45);
            this.lLavoratoreDomComune.Name = "lLavoratoreDomComune";
            this.lLavoratoreDomComune.Size = new System.Drawing.Size(121, 13);
            this.lLavoratoreDomComune.TabIndex = 6;
            this.lLavoratoreDomComune.Text = "lLavoratoreDomComune";
            this.lLavoratoreDomComune.TextChanged += new System.EventHandler(this.lLavoratoreDomComune_TextChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(40, 45);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(49, 13);
            this.label20.TabIndex = 5;
            this.label20.Text = "Comune:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 23);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(71, 13);
            this.label19.TabIndex = 4;
            this.label19.Text = "In via/piazza:";
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(648, 448);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(89, 23);
            this.btnAnnulla.TabIndex = 9;
            this.btnAnnulla.Text = "Chiudi";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(3, 448);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(89, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "Invia Certificato";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnAnnulla);
            this.panel1.Controls.Add(this.gbResidenza);
            this.panel1.Controls.Add(this.gbLavAnag);
            this.panel1.Controls.Add(this.gbDiagnosi);
            this.panel1.Controls.Add(this.gbDatiPrognosi);
            this.panel1.Controls.Add(this.gbDatiMedico);
            this.panel1.Controls.Add(this.gbProtocollo);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 475);
            this.panel1.TabIndex = 11;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblReperibilita);
            this.groupBox1.Controls.Add(this.btnDeleteReperibilita);
            this.groupBox1.Controls.Add(this.btnAddReperibilita);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Location = new System.Drawing.Point(432, 352);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(306, 90);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Reperibilità durante la malattia:";
            // 
            // lblReperibilita
            // 
            this.lblReperibilita.Location = new System.Drawing.Point(6, 35);
            this.lblReperibilita.Name = "lblReperibilita";
            this.lblReperibilita.Size = new System.Drawing.Size(178, 52);
            this.lblReperibilita.TabIndex = 12;
            this.lblReperibilita.Text = "lblReperibilita";
            // 
            // btnDeleteReperibilita
            // 
            this.btnDeleteReperibilita.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteReperibilita.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDeleteReperibilita.Location = new System.Drawing.Point(188, 61);
            this.btnDeleteReperibilita.Name = "btnDeleteReperibilita";
            this.btnDeleteReperibilita.Size = new System.Drawing.Size(115, 23);
            this.btnDeleteReperibilita.TabIndex = 11;
            this.btnDeleteReperibilita.Text = "Annulla Reperibilità";
            this.btnDeleteReperibilita.UseVisualStyleBackColor = true;
            this.btnDeleteReperibilita.Click += new System.EventHandler(this.btnDeleteReperibilita_Click);
            // 
            // btnAddReperibilita
            // 
            this.btnAddReperibilita.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddReperibilita.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAddReperibilita.Location = new System.Drawing.Point(188, 35);
            this.btnAddReperibilita.Name = "btnAddReperibilita";
            this.btnAddReperibilita.Size = new System.Drawing.Size(115, 23);
            this.btnAddReperibilita.TabIndex = 10;
            this.btnAddReperibilita.Text = "Aggiungi Reperibilità";
            this.btnAddReperibilita.UseVisualStyleBackColor = true;
            this.btnAddReperibilita.Click += new System.EventHandler(this.btnAddReperibilita_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 16);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(271, 13);
            this.label18.TabIndex = 0;
            this.label18.Text = "(da indicare solo se diversi da quelli di residenza indicati)";
            // 
            // frmCompilaInps
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(744, 476);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCompilaInps";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Compilazione Certificati INPS";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCompilaInps_FormClosing);
            this.Load += new System.EventHandler(this.frmCompilaInps_Load);
            this.Shown += new System.EventHandler(this.frmCompilaInps_Shown);
            this.gbProtocollo.ResumeLayout(false);
            this.gbProtocollo.PerformLayout();
            this.gbDatiMedico.ResumeLayout(false);
            this.panelRegioneAslMedico.ResumeLayout(false);
            this.panelRegioneAslMedico.PerformLayout();
            this.panelNomeCognomeMedico.ResumeLayout(false);
            this.panelNomeCognomeMedico.PerformLayout();
            this.panelRuolo.ResumeLayout(false);
            this.panelRuolo.PerformLayout();
            this.gbDatiPrognosi.ResumeLayout(false);
            this.panelVisita.ResumeLayout(false);
            this.panelVisita.PerformLayout();
            this.panelTrattasiDi.ResumeLayout(false);
            this.panelTrattasiDi.PerformLayout();
            this.panelGiornata.ResumeLayout(false);
            this.panelGiornata.PerformLayout();
            this.panelTrauma.ResumeLayout(false);
            this.panelTrauma.PerformLayout();
            this.panelAgevolazioni.ResumeLayout(false);
            this.panelAgevolazioni.PerformLayout();
            this.panelDate.ResumeLayout(false);
            this.panelDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdGiorniPrognosi)).EndInit();
            this.gbDiagnosi.ResumeLayout(false);
            this.gbDiagnosi.PerformLayout();
            this.gbLavAnag.ResumeLayout(false);
            this.gbLavAnag.PerformLayout();
            this.gbResidenza.ResumeLayout(false);
            this.gbResidenza.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbProtocollo;
        private System.Windows.Forms.Label lNumero;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbDatiMedico;
        private System.Windows.Forms.GroupBox gbDatiPrognosi;
        private System.Windows.Forms.GroupBox gbDiagnosi;
        private System.Windows.Forms.GroupBox gbLavAnag;
        private System.Windows.Forms.GroupBox gbResidenza;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lASL;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lCodRegione;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lCognomeNome;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nupdGiorniPrognosi;
        private System.Windows.Forms.Button btnSearchNosologico;
        private System.Windows.Forms.Button btnClearDiagnosi;
        private System.Windows.Forms.TextBox editDiagnosi;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lCodNosologico;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnLavCercaComune;
        private System.Windows.Forms.Label lLavoratoreNascitaProv;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lLavoratoreNascitaLuogo;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbLavoratoreCodFisc;
        private System.Windows.Forms.TextBox tbLavoratoreNome;
        private System.Windows.Forms.TextBox tbLavoratoreCognome;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnDomCercaComune;
        private System.Windows.Forms.ComboBox cmbLavoratoreDomCap;
        private System.Windows.Forms.TextBox tbLavoratoreDomIndirizzo;
        private System.Windows.Forms.Label lLavoratoreDomCodCatastale;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lLavoratoreDomProv;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label lLavoratoreDomComune;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Panel panel1;
        private MilleACN.Controls.MyDateTimePicker editAmmalatoDal;
        private MilleACN.Controls.MyDateTimePicker dpDataRilascio;
        private MilleACN.Controls.MyDateTimePicker dpLavoratoreDataNascita;
        private System.Windows.Forms.TextBox tbLavoratoreDomCivico;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnAddReperibilita;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.RadioButton rbRuoloPrivato;
        private System.Windows.Forms.RadioButton rbRuoloSSN;
        private System.Windows.Forms.Panel panelVisita;
        private System.Windows.Forms.RadioButton rbDomiciliare;
        private System.Windows.Forms.RadioButton rbAmbulatoriale;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel panelTrattasiDi;
        private System.Windows.Forms.RadioButton rbRicaduta;
        private System.Windows.Forms.RadioButton rbContinuazione;
        private System.Windows.Forms.RadioButton rbInizio;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btnDeleteReperibilita;
        private System.Windows.Forms.Label lblReperibilita;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Panel panelRuolo;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Panel panelGiornata;
        private System.Windows.Forms.ComboBox cmbGiornataLavorata;
        private System.Windows.Forms.Panel panelTrauma;
        private System.Windows.Forms.ComboBox cmbTrauma;
        private System.Windows.Forms.Panel panelAgevolazioni;
        private System.Windows.Forms.ComboBox cmbAgevolazioni;
        private System.Windows.Forms.Panel panelRegioneAslMedico;
        private System.Windows.Forms.Panel panelNomeCognomeMedico;
        private System.Windows.Forms.Panel panelDate;
        private MilleACN.Controls.MyDateTimePicker editPrognosiAl;
        private System.Windows.Forms.Button btnUsaDomicilio;
        private System.Windows.Forms.TextBox tbRecapitoTelefonico;
        private System.Windows.Forms.CheckBox chkRecapitoTelefonico;
    }
}
