namespace Elvetia.Selrivo
{
    partial class frmFlussi
    {
        /// <summary>
        ///  Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFlussi));
            this.tabDati = new System.Windows.Forms.TabControl();
            this.tabPageACN = new System.Windows.Forms.TabPage();
            this.tabPagePA = new System.Windows.Forms.TabPage();
            this.Errore = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cognomeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataNascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelDati = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgVitaPaz = new System.Windows.Forms.DataGridView();
            this.dgVitaAcc = new System.Windows.Forms.DataGridView();
            this.codiceFiscaleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelFiltri = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbNonInviati = new System.Windows.Forms.RadioButton();
            this.rbSingoloAssistito = new System.Windows.Forms.RadioButton();
            this.rbTutti = new System.Windows.Forms.RadioButton();
            this.txtSearchId = new System.Windows.Forms.TextBox();
            this.lblSearchId = new System.Windows.Forms.Label();
            this.lblPaz = new System.Windows.Forms.Label();
            this.lDataDa = new System.Windows.Forms.Label();
            this.dpDataDa = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblMgi = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.linkPractitioner = new System.Windows.Forms.LinkLabel();
            this.linkOrganization = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnEstrai = new System.Windows.Forms.Button();
            this.chkOnlyOnline = new System.Windows.Forms.CheckBox();
            this.panelBottoni = new System.Windows.Forms.Panel();
            this.lblOnlyView = new System.Windows.Forms.Label();
            this.btnStampa = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.modalitàConsultazioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modalitàConsultazioneToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.modalitàInvioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblModalita = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblTotali = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.mnuGridRow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.eliminaIlFlussoSulServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grpWorkInProgress = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.progrBar = new System.Windows.Forms.ProgressBar();
            this.tabDati.SuspendLayout();
            this.panelDati.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgVitaPaz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgVitaAcc)).BeginInit();
            this.panelFiltri.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelBottoni.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.mnuGridRow.SuspendLayout();
            this.grpWorkInProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDati
            // 
            this.tabDati.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabDati.Controls.Add(this.tabPageACN);
            this.tabDati.Controls.Add(this.tabPagePA);
            this.tabDati.Location = new System.Drawing.Point(3, 6);
            this.tabDati.Multiline = true;
            this.tabDati.Name = "tabDati";
            this.tabDati.SelectedIndex = 0;
            this.tabDati.Size = new System.Drawing.Size(951, 27);
            this.tabDati.TabIndex = 1;
            this.tabDati.SelectedIndexChanged += new System.EventHandler(this.tabDati_SelectedIndexChanged);
            this.tabDati.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabDati_Selecting);
            this.tabDati.TabIndexChanged += new System.EventHandler(this.tabDati_TabIndexChanged);
            // 
            // tabPageACN
            // 
            this.tabPageACN.Location = new System.Drawing.Point(4, 22);
            this.tabPageACN.Name = "tabPageACN";
            this.tabPageACN.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageACN.Size = new System.Drawing.Size(943, 1);
            this.tabPageACN.TabIndex = 8;
            this.tabPageACN.Text = "Flussi ACN";
            this.tabPageACN.UseVisualStyleBackColor = true;
            // 
            // tabPagePA
            // 
            this.tabPagePA.Location = new System.Drawing.Point(4, 22);
            this.tabPagePA.Name = "tabPagePA";
            this.tabPagePA.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePA.Size = new System.Drawing.Size(943, 1);
            this.tabPagePA.TabIndex = 9;
            this.tabPagePA.Text = "Indicatori PA";
            this.tabPagePA.UseVisualStyleBackColor = true;
            // 
            // Errore
            // 
            this.Errore.DataPropertyName = "Errore";
            this.Errore.Frozen = true;
            this.Errore.HeaderText = "Errore";
            this.Errore.Name = "Errore";
            this.Errore.ReadOnly = true;
            this.Errore.Width = 50;
            // 
            // cognomeDataGridViewTextBoxColumn
            // 
            this.cognomeDataGridViewTextBoxColumn.DataPropertyName = "Cognome";
            this.cognomeDataGridViewTextBoxColumn.Frozen = true;
            this.cognomeDataGridViewTextBoxColumn.HeaderText = "Cognome";
            this.cognomeDataGridViewTextBoxColumn.Name = "cognomeDataGridViewTextBoxColumn";
            this.cognomeDataGridViewTextBoxColumn.ReadOnly = true;
            this.cognomeDataGridViewTextBoxColumn.Width = 200;
            // 
            // nomeDataGridViewTextBoxColumn
            // 
            this.nomeDataGridViewTextBoxColumn.DataPropertyName = "Nome";
            this.nomeDataGridViewTextBoxColumn.Frozen = true;
            this.nomeDataGridViewTextBoxColumn.HeaderText = "Nome";
            this.nomeDataGridViewTextBoxColumn.Name = "nomeDataGridViewTextBoxColumn";
            this.nomeDataGridViewTextBoxColumn.ReadOnly = true;
            this.nomeDataGridViewTextBoxColumn.Width = 180;
            // 
            // dataNascitaDataGridViewTextBoxColumn
            // 
            this.dataNascitaDataGridViewTextBoxColumn.DataPropertyName = "DataNascita";
            this.dataNascitaDataGridViewTextBoxColumn.Frozen = true;
            this.dataNascitaDataGridViewTextBoxColumn.HeaderText = "DataNascita";
            this.dataNascitaDataGridViewTextBoxColumn.Name = "dataNascitaDataGridViewTextBoxColumn";
            this.dataNascitaDataGridViewTextBoxColumn.ReadOnly = true;
            this.dataNascitaDataGridViewTextBoxColumn.Width = 120;
            // 
            // panelDati
            // 
            this.panelDati.Controls.Add(this.splitContainer1);
            this.panelDati.Controls.Add(this.tabDati);
            this.panelDati.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDati.Location = new System.Drawing.Point(0, 84);
            this.panelDati.Name = "panelDati";
            this.panelDati.Size = new System.Drawing.Size(957, 485);
            this.panelDati.TabIndex = 8;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 32);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgVitaPaz);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgVitaAcc);
            this.splitContainer1.Size = new System.Drawing.Size(951, 450);
            this.splitContainer1.SplitterDistance = 208;
            this.splitContainer1.TabIndex = 14;
            // 
            // dgVitaPaz
            // 
            this.dgVitaPaz.AllowUserToAddRows = false;
            this.dgVitaPaz.AllowUserToDeleteRows = false;
            this.dgVitaPaz.AllowUserToOrderColumns = true;
            this.dgVitaPaz.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgVitaPaz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgVitaPaz.Location = new System.Drawing.Point(0, 0);
            this.dgVitaPaz.Name = "dgVitaPaz";
            this.dgVitaPaz.RowHeadersVisible = false;
            this.dgVitaPaz.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgVitaPaz.Size = new System.Drawing.Size(951, 208);
            this.dgVitaPaz.TabIndex = 12;
            this.dgVitaPaz.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgVitaPaz_CellContentClick);
            this.dgVitaPaz.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgVitaPaz_CellFormatting);
            this.dgVitaPaz.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgVitaPaz_ColumnHeaderMouseClick);
            this.dgVitaPaz.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgVitaPaz_DataError);
            this.dgVitaPaz.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.dgVitaPaz_RowContextMenuStripNeeded);
            this.dgVitaPaz.SelectionChanged += new System.EventHandler(this.dgVitaPaz_SelectionChanged);
            // 
            // dgVitaAcc
            // 
            this.dgVitaAcc.AllowUserToAddRows = false;
            this.dgVitaAcc.AllowUserToDeleteRows = false;
            this.dgVitaAcc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgVitaAcc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgVitaAcc.Location = new System.Drawing.Point(0, 0);
            this.dgVitaAcc.Name = "dgVitaAcc";
            this.dgVitaAcc.RowHeadersVisible = false;
            this.dgVitaAcc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgVitaAcc.Size = new System.Drawing.Size(951, 238);
            this.dgVitaAcc.TabIndex = 13;
            this.dgVitaAcc.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgVitaAcc_CellContentClick);
            this.dgVitaAcc.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgVitaAcc_CellFormatting);
            this.dgVitaAcc.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgVitaAcc_DataError);
            // 
            // codiceFiscaleDataGridViewTextBoxColumn
            // 
            this.codiceFiscaleDataGridViewTextBoxColumn.DataPropertyName = "CodiceFiscale";
            this.codiceFiscaleDataGridViewTextBoxColumn.Frozen = true;
            this.codiceFiscaleDataGridViewTextBoxColumn.HeaderText = "CodiceFiscale";
            this.codiceFiscaleDataGridViewTextBoxColumn.Name = "codiceFiscaleDataGridViewTextBoxColumn";
            this.codiceFiscaleDataGridViewTextBoxColumn.ReadOnly = true;
            this.codiceFiscaleDataGridViewTextBoxColumn.Width = 150;
            // 
            // panelFiltri
            // 
            this.panelFiltri.Controls.Add(this.groupBox2);
            this.panelFiltri.Controls.Add(this.groupBox1);
            this.panelFiltri.Controls.Add(this.btnEstrai);
            this.panelFiltri.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFiltri.Location = new System.Drawing.Point(0, 0);
            this.panelFiltri.Name = "panelFiltri";
            this.panelFiltri.Size = new System.Drawing.Size(957, 84);
            this.panelFiltri.TabIndex = 7;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.rbNonInviati);
            this.groupBox2.Controls.Add(this.rbSingoloAssistito);
            this.groupBox2.Controls.Add(this.rbTutti);
            this.groupBox2.Controls.Add(this.txtSearchId);
            this.groupBox2.Controls.Add(this.lblSearchId);
            this.groupBox2.Controls.Add(this.lblPaz);
            this.groupBox2.Controls.Add(this.lDataDa);
            this.groupBox2.Controls.Add(this.dpDataDa);
            this.groupBox2.Location = new System.Drawing.Point(477, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(373, 75);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Filtri";
            // 
            // rbNonInviati
            // 
            this.rbNonInviati.AutoSize = true;
            this.rbNonInviati.Location = new System.Drawing.Point(227, 14);
            this.rbNonInviati.Name = "rbNonInviati";
            this.rbNonInviati.Size = new System.Drawing.Size(76, 17);
            this.rbNonInviati.TabIndex = 27;
            this.rbNonInviati.Text = "Non Inviati";
            this.rbNonInviati.UseVisualStyleBackColor = true;
            this.rbNonInviati.Visible = false;
            this.rbNonInviati.CheckedChanged += new System.EventHandler(this.rbNonInviati_CheckedChanged);
            // 
            // rbSingoloAssistito
            // 
            this.rbSingoloAssistito.AutoSize = true;
            this.rbSingoloAssistito.Location = new System.Drawing.Point(120, 14);
            this.rbSingoloAssistito.Name = "rbSingoloAssistito";
            this.rbSingoloAssistito.Size = new System.Drawing.Size(101, 17);
            this.rbSingoloAssistito.TabIndex = 26;
            this.rbSingoloAssistito.Text = "Singolo Assistito";
            this.rbSingoloAssistito.UseVisualStyleBackColor = true;
            this.rbSingoloAssistito.CheckedChanged += new System.EventHandler(this.rbSingoloAssistito_CheckedChanged);
            // 
            // rbTutti
            // 
            this.rbTutti.AutoSize = true;
            this.rbTutti.Checked = true;
            this.rbTutti.Location = new System.Drawing.Point(68, 14);
            this.rbTutti.Name = "rbTutti";
            this.rbTutti.Size = new System.Drawing.Size(46, 17);
            this.rbTutti.TabIndex = 25;
            this.rbTutti.TabStop = true;
            this.rbTutti.Text = "Tutti";
            this.rbTutti.UseVisualStyleBackColor = true;
            this.rbTutti.CheckedChanged += new System.EventHandler(this.rbTutti_CheckedChanged);
            // 
            // txtSearchId
            // 
            this.txtSearchId.Location = new System.Drawing.Point(208, 37);
            this.txtSearchId.Name = "txtSearchId";
            this.txtSearchId.Size = new System.Drawing.Size(95, 20);
            this.txtSearchId.TabIndex = 24;
            this.txtSearchId.Visible = false;
            this.txtSearchId.TextChanged += new System.EventHandler(this.txtSearchId_TextChanged);
            // 
            // lblSearchId
            // 
            this.lblSearchId.AutoSize = true;
            this.lblSearchId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearchId.Location = new System.Drawing.Point(182, 41);
            this.lblSearchId.Name = "lblSearchId";
            this.lblSearchId.Size = new System.Drawing.Size(20, 13);
            this.lblSearchId.TabIndex = 23;
            this.lblSearchId.Text = "ID";
            this.lblSearchId.Visible = false;
            // 
            // lblPaz
            // 
            this.lblPaz.AutoSize = true;
            this.lblPaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaz.Location = new System.Drawing.Point(6, 16);
            this.lblPaz.Name = "lblPaz";
            this.lblPaz.Size = new System.Drawing.Size(56, 13);
            this.lblPaz.TabIndex = 20;
            this.lblPaz.Text = "Paziente";
            // 
            // lDataDa
            // 
            this.lDataDa.AutoSize = true;
            this.lDataDa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDataDa.Location = new System.Drawing.Point(6, 41);
            this.lDataDa.Name = "lDataDa";
            this.lDataDa.Size = new System.Drawing.Size(37, 13);
            this.lDataDa.TabIndex = 1;
            this.lDataDa.Text = "Mese";
            // 
            // dpDataDa
            // 
            this.dpDataDa.CustomFormat = "MM/yyyy";
            this.dpDataDa.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dpDataDa.Location = new System.Drawing.Point(66, 38);
            this.dpDataDa.Name = "dpDataDa";
            this.dpDataDa.ShowUpDown = true;
            this.dpDataDa.Size = new System.Drawing.Size(100, 20);
            this.dpDataDa.TabIndex = 0;
            this.dpDataDa.ValueChanged += new System.EventHandler(this.dpDataDa_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblMgi);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.linkPractitioner);
            this.groupBox1.Controls.Add(this.linkOrganization);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(468, 75);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Medico";
            // 
            // lblMgi
            // 
            this.lblMgi.Location = new System.Drawing.Point(63, 53);
            this.lblMgi.Name = "lblMgi";
            this.lblMgi.Size = new System.Drawing.Size(399, 15);
            this.lblMgi.TabIndex = 23;
            this.lblMgi.TabStop = true;
            this.lblMgi.Text = "<Seleziona MGI>";
            this.lblMgi.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMgi_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(9, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "MGI";
            // 
            // linkPractitioner
            // 
            this.linkPractitioner.AutoSize = true;
            this.linkPractitioner.Location = new System.Drawing.Point(63, 16);
            this.linkPractitioner.Name = "linkPractitioner";
            this.linkPractitioner.Size = new System.Drawing.Size(42, 13);
            this.linkPractitioner.TabIndex = 21;
            this.linkPractitioner.TabStop = true;
            this.linkPractitioner.Text = "Medico";
            this.linkPractitioner.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPractitioner_LinkClicked);
            // 
            // linkOrganization
            // 
            this.linkOrganization.AutoSize = true;
            this.linkOrganization.Location = new System.Drawing.Point(63, 34);
            this.linkOrganization.Name = "linkOrganization";
            this.linkOrganization.Size = new System.Drawing.Size(89, 13);
            this.linkOrganization.TabIndex = 20;
            this.linkOrganization.TabStop = true;
            this.linkOrganization.Text = "Azienda Sanitaria";
            this.linkOrganization.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOrganization_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(9, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Medico";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Az. San.";
            // 
            // btnEstrai
            // 
            this.btnEstrai.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEstrai.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEstrai.Image = global::FlussiAcnVeneto.Properties.Resources.gear_view;
            this.btnEstrai.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEstrai.Location = new System.Drawing.Point(856, 9);
            this.btnEstrai.Name = "btnEstrai";
            this.btnEstrai.Size = new System.Drawing.Size(94, 69);
            this.btnEstrai.TabIndex = 4;
            this.btnEstrai.Text = "Estrai";
            this.btnEstrai.UseVisualStyleBackColor = true;
            this.btnEstrai.Click += new System.EventHandler(this.btnEstrai_Click);
            // 
            // chkOnlyOnline
            // 
            this.chkOnlyOnline.AutoSize = true;
            this.chkOnlyOnline.Location = new System.Drawing.Point(12, 16);
            this.chkOnlyOnline.Name = "chkOnlyOnline";
            this.chkOnlyOnline.Size = new System.Drawing.Size(211, 17);
            this.chkOnlyOnline.TabIndex = 25;
            this.chkOnlyOnline.Text = "Visualizza dati inviati al server regionale";
            this.chkOnlyOnline.UseVisualStyleBackColor = true;
            this.chkOnlyOnline.Visible = false;
            this.chkOnlyOnline.CheckedChanged += new System.EventHandler(this.chkOnlyOnline_CheckedChanged);
            // 
            // panelBottoni
            // 
            this.panelBottoni.Controls.Add(this.chkOnlyOnline);
            this.panelBottoni.Controls.Add(this.lblOnlyView);
            this.panelBottoni.Controls.Add(this.btnStampa);
            this.panelBottoni.Controls.Add(this.btnOk);
            this.panelBottoni.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottoni.Location = new System.Drawing.Point(0, 569);
            this.panelBottoni.Name = "panelBottoni";
            this.panelBottoni.Size = new System.Drawing.Size(957, 45);
            this.panelBottoni.TabIndex = 6;
            // 
            // lblOnlyView
            // 
            this.lblOnlyView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOnlyView.AutoSize = true;
            this.lblOnlyView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnlyView.Location = new System.Drawing.Point(385, 17);
            this.lblOnlyView.Name = "lblOnlyView";
            this.lblOnlyView.Size = new System.Drawing.Size(360, 13);
            this.lblOnlyView.TabIndex = 20;
            this.lblOnlyView.Text = "SOLO IN VISUALIZZAZIONE (DATI PRESENTI SUL SERVER)";
            this.lblOnlyView.Visible = false;
            // 
            // btnStampa
            // 
            this.btnStampa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStampa.Enabled = false;
            this.btnStampa.Image = global::FlussiAcnVeneto.Properties.Resources.printer3;
            this.btnStampa.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStampa.Location = new System.Drawing.Point(765, 6);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(85, 29);
            this.btnStampa.TabIndex = 1;
            this.btnStampa.Text = "Stampa";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Enabled = false;
            this.btnOk.Image = global::FlussiAcnVeneto.Properties.Resources.document_out;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(866, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(84, 29);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Invia";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.lblModalita,
            this.lblTotali,
            this.lblTime});
            this.statusStrip1.Location = new System.Drawing.Point(0, 614);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(957, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modalitàConsultazioneToolStripMenuItem,
            this.modalitàConsultazioneToolStripMenuItem1,
            this.modalitàInvioToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(29, 20);
            this.toolStripDropDownButton1.Text = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
            // 
            // modalitàConsultazioneToolStripMenuItem
            // 
            this.modalitàConsultazioneToolStripMenuItem.Name = "modalitàConsultazioneToolStripMenuItem";
            this.modalitàConsultazioneToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.modalitàConsultazioneToolStripMenuItem.Text = "Modalità Consultazione dati inviati";
            this.modalitàConsultazioneToolStripMenuItem.Click += new System.EventHandler(this.modalitàConsultazioneToolStripMenuItem_Click);
            // 
            // modalitàConsultazioneToolStripMenuItem1
            // 
            this.modalitàConsultazioneToolStripMenuItem1.Name = "modalitàConsultazioneToolStripMenuItem1";
            this.modalitàConsultazioneToolStripMenuItem1.Size = new System.Drawing.Size(257, 22);
            this.modalitàConsultazioneToolStripMenuItem1.Text = "Modalità Consultazione";
            this.modalitàConsultazioneToolStripMenuItem1.Click += new System.EventHandler(this.modalitàConsultazioneToolStripMenuItem1_Click);
            // 
            // modalitàInvioToolStripMenuItem
            // 
            this.modalitàInvioToolStripMenuItem.Name = "modalitàInvioToolStripMenuItem";
            this.modalitàInvioToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.modalitàInvioToolStripMenuItem.Text = "Modalità Invio";
            this.modalitàInvioToolStripMenuItem.Click += new System.EventHandler(this.modalitàInvioToolStripMenuItem_Click);
            // 
            // lblModalita
            // 
            this.lblModalita.Name = "lblModalita";
            this.lblModalita.Size = new System.Drawing.Size(83, 17);
            this.lblModalita.Text = "Modalità Invio";
            // 
            // lblTotali
            // 
            this.lblTotali.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblTotali.Name = "lblTotali";
            this.lblTotali.Size = new System.Drawing.Size(94, 17);
            this.lblTotali.Text = "Totale Pazienti: ";
            // 
            // lblTime
            // 
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(0, 17);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "bullet_ball_glass_grey.png");
            this.imageList1.Images.SetKeyName(1, "bullet_ball_glass_green.png");
            this.imageList1.Images.SetKeyName(2, "bullet_ball_red.png");
            this.imageList1.Images.SetKeyName(3, "bullet_ball_glass_yellow.png");
            this.imageList1.Images.SetKeyName(4, "information.png");
            this.imageList1.Images.SetKeyName(5, "hospital.png");
            this.imageList1.Images.SetKeyName(6, "house.png");
            this.imageList1.Images.SetKeyName(7, "band_aid.png");
            this.imageList1.Images.SetKeyName(8, "nurse2.png");
            this.imageList1.Images.SetKeyName(9, "doctor.png");
            this.imageList1.Images.SetKeyName(10, "injection.png");
            this.imageList1.Images.SetKeyName(11, "arrow_right_green.png");
            this.imageList1.Images.SetKeyName(12, "if_pdf_272699.png");
            this.imageList1.Images.SetKeyName(13, "if_file-xml_83293.png");
            this.imageList1.Images.SetKeyName(14, "delete2.png");
            this.imageList1.Images.SetKeyName(15, "text_formula.png");
            // 
            // mnuGridRow
            // 
            this.mnuGridRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eliminaIlFlussoSulServerToolStripMenuItem});
            this.mnuGridRow.Name = "mnuGridRow";
            this.mnuGridRow.Size = new System.Drawing.Size(209, 26);
            this.mnuGridRow.Opening += new System.ComponentModel.CancelEventHandler(this.mnuGridRow_Opening);
            // 
            // eliminaIlFlussoSulServerToolStripMenuItem
            // 
            this.eliminaIlFlussoSulServerToolStripMenuItem.Name = "eliminaIlFlussoSulServerToolStripMenuItem";
            this.eliminaIlFlussoSulServerToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.eliminaIlFlussoSulServerToolStripMenuItem.Text = "Elimina il flusso sul server";
            this.eliminaIlFlussoSulServerToolStripMenuItem.Click += new System.EventHandler(this.eliminaIlFlussoSulServerToolStripMenuItem_Click);
            // 
            // grpWorkInProgress
            // 
            this.grpWorkInProgress.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpWorkInProgress.Controls.Add(this.label3);
            this.grpWorkInProgress.Controls.Add(this.linkLabel1);
            this.grpWorkInProgress.Controls.Add(this.progrBar);
            this.grpWorkInProgress.Location = new System.Drawing.Point(290, 249);
            this.grpWorkInProgress.Name = "grpWorkInProgress";
            this.grpWorkInProgress.Size = new System.Drawing.Size(353, 113);
            this.grpWorkInProgress.TabIndex = 14;
            this.grpWorkInProgress.TabStop = false;
            this.grpWorkInProgress.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(23, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(314, 32);
            this.label3.TabIndex = 2;
            this.label3.Text = "Operazione in corso, si ricorda che è possibile ridurre la finestra ad icona e to" +
    "rnare a lavorare in Millewin";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(80, 88);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(185, 13);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "ANNULLA OPERAZIONE IN CORSO";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // progrBar
            // 
            this.progrBar.Location = new System.Drawing.Point(26, 47);
            this.progrBar.Name = "progrBar";
            this.progrBar.Size = new System.Drawing.Size(311, 38);
            this.progrBar.TabIndex = 0;
            // 
            // frmFlussi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(957, 636);
            this.Controls.Add(this.grpWorkInProgress);
            this.Controls.Add(this.panelDati);
            this.Controls.Add(this.panelFiltri);
            this.Controls.Add(this.panelBottoni);
            this.Controls.Add(this.statusStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmFlussi";
            this.Text = "Flussi ACN";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFlussi_FormClosing);
            this.Load += new System.EventHandler(this.frmFlussi_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFlussi_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmFlussi_KeyUp);
            this.tabDati.ResumeLayout(false);
            this.panelDati.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgVitaPaz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgVitaAcc)).EndInit();
            this.panelFiltri.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelBottoni.ResumeLayout(false);
            this.panelBottoni.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mnuGridRow.ResumeLayout(false);
            this.grpWorkInProgress.ResumeLayout(false);
            this.grpWorkInProgress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabDati;
        private System.Windows.Forms.TabPage tabPageACN;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Errore;
        private System.Windows.Forms.DataGridViewTextBoxColumn cognomeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nomeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.Panel panelDati;
        private System.Windows.Forms.Button btnEstrai;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceFiscaleDataGridViewTextBoxColumn;
        public System.Windows.Forms.Panel panelFiltri;
        private System.Windows.Forms.Label lDataDa;
        private System.Windows.Forms.DateTimePicker dpDataDa;
        private System.Windows.Forms.Panel panelBottoni;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripStatusLabel lblTotali;
        private System.Windows.Forms.Label lblPaz;
        private System.Windows.Forms.Label lblOnlyView;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.LinkLabel linkPractitioner;
        private System.Windows.Forms.LinkLabel linkOrganization;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPagePA;
        private System.Windows.Forms.TextBox txtSearchId;
        private System.Windows.Forms.Label lblSearchId;
        private System.Windows.Forms.ContextMenuStrip mnuGridRow;
        private System.Windows.Forms.ToolStripMenuItem eliminaIlFlussoSulServerToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgVitaPaz;
        private System.Windows.Forms.DataGridView dgVitaAcc;
        private System.Windows.Forms.LinkLabel lblMgi;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkOnlyOnline;
        private System.Windows.Forms.GroupBox grpWorkInProgress;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ProgressBar progrBar;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem modalitàConsultazioneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modalitàInvioToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblTime;
        private System.Windows.Forms.ToolStripMenuItem modalitàConsultazioneToolStripMenuItem1;
        private System.Windows.Forms.ToolStripStatusLabel lblModalita;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbNonInviati;
        private System.Windows.Forms.RadioButton rbSingoloAssistito;
        private System.Windows.Forms.RadioButton rbTutti;
    }
}
