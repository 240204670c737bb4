namespace GestioneAllegati
{
    partial class frmImpostazioni
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxMain = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.dataGridViewRicerca = new System.Windows.Forms.DataGridView();
            this.ColumnSelezione = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnFolderPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSelect = new System.Windows.Forms.DataGridViewButtonColumn();
            this.buttonAddFolder = new System.Windows.Forms.Button();
            this.buttonElimina = new System.Windows.Forms.Button();
            this.groupBoxAllegati = new System.Windows.Forms.GroupBox();
            this.groupBoxCartelleRicerca = new System.Windows.Forms.GroupBox();
            this.panelFixedTop = new System.Windows.Forms.Panel();
            this.groupBoxDriver = new System.Windows.Forms.GroupBox();
            this.radioButtonLegacy = new System.Windows.Forms.RadioButton();
            this.labelAttenzioneDriver = new System.Windows.Forms.Label();
            this.labelScanner = new System.Windows.Forms.Label();
            this.radioButtonWIA = new System.Windows.Forms.RadioButton();
            this.radioButtonTwain = new System.Windows.Forms.RadioButton();
            this.groupBoxDefaultView = new System.Windows.Forms.GroupBox();
            this.radioButtonAdattaLargheazza = new System.Windows.Forms.RadioButton();
            this.radioButtonAdattaPagina = new System.Windows.Forms.RadioButton();
            this.radioButton100 = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxSpaceLeft = new System.Windows.Forms.GroupBox();
            this.labelOccupati = new System.Windows.Forms.Label();
            this.labelFreeSpace = new System.Windows.Forms.Label();
            this.textBoxSpazioLibero = new System.Windows.Forms.TextBox();
            this.textBoxSpazioTotale = new System.Windows.Forms.TextBox();
            this.labelLibero = new System.Windows.Forms.Label();
            this.progressBarSpaceLeft = new System.Windows.Forms.ProgressBar();
            this.groupBoxModalitaAuto = new System.Windows.Forms.GroupBox();
            this.checkBoxUploadAutomatico = new System.Windows.Forms.CheckBox();
            this.checkBoxDownloadAuto = new System.Windows.Forms.CheckBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonCrypt = new System.Windows.Forms.Button();
            this.buttonInvioMassivo = new System.Windows.Forms.Button();
            this.buttonChiudi = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRicerca)).BeginInit();
            this.groupBoxAllegati.SuspendLayout();
            this.groupBoxCartelleRicerca.SuspendLayout();
            this.panelFixedTop.SuspendLayout();
            this.groupBoxDriver.SuspendLayout();
            this.groupBoxDefaultView.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxSpaceLeft.SuspendLayout();
            this.groupBoxModalitaAuto.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxMain
            // 
            this.textBoxMain.Location = new System.Drawing.Point(15, 21);
            this.textBoxMain.Name = "textBoxMain";
            this.textBoxMain.Size = new System.Drawing.Size(492, 22);
            this.textBoxMain.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Image = global::GestioneAllegati.Properties.Resources.search;
            this.buttonBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonBrowse.Location = new System.Drawing.Point(527, 18);
            this.buttonBrowse.Margin = new System.Windows.Forms.Padding(4);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(77, 28);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "Sfoglia";
            this.buttonBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // dataGridViewRicerca
            // 
            this.dataGridViewRicerca.AllowUserToAddRows = false;
            this.dataGridViewRicerca.AllowUserToDeleteRows = false;
            this.dataGridViewRicerca.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRicerca.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSelezione,
            this.ColumnFolderPath,
            this.ColumnSelect});
            this.dataGridViewRicerca.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewRicerca.Location = new System.Drawing.Point(15, 30);
            this.dataGridViewRicerca.Name = "dataGridViewRicerca";
            this.dataGridViewRicerca.RowHeadersVisible = false;
            this.dataGridViewRicerca.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRicerca.Size = new System.Drawing.Size(588, 97);
            this.dataGridViewRicerca.TabIndex = 5;
            this.dataGridViewRicerca.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRicerca_CellContentClick);
            this.dataGridViewRicerca.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRicerca_CellValueChanged);
            this.dataGridViewRicerca.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewRicerca_CurrentCellDirtyStateChanged);
            // 
            // ColumnSelezione
            // 
            this.ColumnSelezione.HeaderText = "";
            this.ColumnSelezione.Name = "ColumnSelezione";
            this.ColumnSelezione.Width = 30;
            // 
            // ColumnFolderPath
            // 
            this.ColumnFolderPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnFolderPath.HeaderText = "Cartella";
            this.ColumnFolderPath.Name = "ColumnFolderPath";
            this.ColumnFolderPath.ReadOnly = true;
            // 
            // ColumnSelect
            // 
            this.ColumnSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnSelect.HeaderText = "Sfoglia";
            this.ColumnSelect.Name = "ColumnSelect";
            this.ColumnSelect.ReadOnly = true;
            this.ColumnSelect.Text = "Sfoglia";
            this.ColumnSelect.UseColumnTextForButtonValue = true;
            this.ColumnSelect.Width = 55;
            // 
            // buttonAddFolder
            // 
            this.buttonAddFolder.Image = global::GestioneAllegati.Properties.Resources.folderAdd;
            this.buttonAddFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddFolder.Location = new System.Drawing.Point(464, 133);
            this.buttonAddFolder.Name = "buttonAddFolder";
            this.buttonAddFolder.Size = new System.Drawing.Size(140, 28);
            this.buttonAddFolder.TabIndex = 6;
            this.buttonAddFolder.Text = "Aggiungi cartella ";
            this.buttonAddFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddFolder.UseVisualStyleBackColor = true;
            this.buttonAddFolder.Click += new System.EventHandler(this.buttonAddFolder_Click);
            // 
            // buttonElimina
            // 
            this.buttonElimina.Enabled = false;
            this.buttonElimina.Image = global::GestioneAllegati.Properties.Resources.folderRemove;
            this.buttonElimina.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonElimina.Location = new System.Drawing.Point(330, 133);
            this.buttonElimina.Name = "buttonElimina";
            this.buttonElimina.Size = new System.Drawing.Size(128, 28);
            this.buttonElimina.TabIndex = 7;
            this.buttonElimina.Text = "Elimina cartella";
            this.buttonElimina.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonElimina.UseVisualStyleBackColor = true;
            this.buttonElimina.Click += new System.EventHandler(this.buttonElimina_Click);
            // 
            // groupBoxAllegati
            // 
            this.groupBoxAllegati.Controls.Add(this.textBoxMain);
            this.groupBoxAllegati.Controls.Add(this.buttonBrowse);
            this.groupBoxAllegati.Location = new System.Drawing.Point(6, 3);
            this.groupBoxAllegati.Name = "groupBoxAllegati";
            this.groupBoxAllegati.Size = new System.Drawing.Size(622, 52);
            this.groupBoxAllegati.TabIndex = 8;
            this.groupBoxAllegati.TabStop = false;
            this.groupBoxAllegati.Text = "Cartella allegati";
            // 
            // groupBoxCartelleRicerca
            // 
            this.groupBoxCartelleRicerca.Controls.Add(this.buttonAddFolder);
            this.groupBoxCartelleRicerca.Controls.Add(this.buttonElimina);
            this.groupBoxCartelleRicerca.Controls.Add(this.dataGridViewRicerca);
            this.groupBoxCartelleRicerca.Location = new System.Drawing.Point(6, 56);
            this.groupBoxCartelleRicerca.Name = "groupBoxCartelleRicerca";
            this.groupBoxCartelleRicerca.Size = new System.Drawing.Size(622, 171);
            this.groupBoxCartelleRicerca.TabIndex = 9;
            this.groupBoxCartelleRicerca.TabStop = false;
            this.groupBoxCartelleRicerca.Text = "Cartelle di ricerca";
            // 
            // panelFixedTop
            // 
            this.panelFixedTop.Controls.Add(this.groupBoxCartelleRicerca);
            this.panelFixedTop.Controls.Add(this.groupBoxAllegati);
            this.panelFixedTop.Controls.Add(this.groupBoxDriver);
            this.panelFixedTop.Controls.Add(this.groupBoxDefaultView);
            this.panelFixedTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFixedTop.Location = new System.Drawing.Point(0, 0);
            this.panelFixedTop.Name = "panelFixedTop";
            this.panelFixedTop.Size = new System.Drawing.Size(634, 337);
            this.panelFixedTop.TabIndex = 10;
            // 
            // groupBoxDriver
            // 
            this.groupBoxDriver.Controls.Add(this.radioButtonLegacy);
            this.groupBoxDriver.Controls.Add(this.labelAttenzioneDriver);
            this.groupBoxDriver.Controls.Add(this.labelScanner);
            this.groupBoxDriver.Controls.Add(this.radioButtonWIA);
            this.groupBoxDriver.Controls.Add(this.radioButtonTwain);
            this.groupBoxDriver.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxDriver.Location = new System.Drawing.Point(0, 233);
            this.groupBoxDriver.Name = "groupBoxDriver";
            this.groupBoxDriver.Size = new System.Drawing.Size(634, 58);
            this.groupBoxDriver.TabIndex = 2;
            this.groupBoxDriver.TabStop = false;
            this.groupBoxDriver.Text = "Driver dello scanner";
            // 
            // radioButtonLegacy
            // 
            this.radioButtonLegacy.AutoSize = true;
            this.radioButtonLegacy.Location = new System.Drawing.Point(496, 12);
            this.radioButtonLegacy.Name = "radioButtonLegacy";
            this.radioButtonLegacy.Size = new System.Drawing.Size(113, 20);
            this.radioButtonLegacy.TabIndex = 4;
            this.radioButtonLegacy.TabStop = true;
            this.radioButtonLegacy.Text = "TWAIN legacy";
            this.radioButtonLegacy.UseVisualStyleBackColor = true;
            // 
            // labelAttenzioneDriver
            // 
            this.labelAttenzioneDriver.AutoSize = true;
            this.labelAttenzioneDriver.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAttenzioneDriver.Location = new System.Drawing.Point(16, 39);
            this.labelAttenzioneDriver.Name = "labelAttenzioneDriver";
            this.labelAttenzioneDriver.Size = new System.Drawing.Size(324, 13);
            this.labelAttenzioneDriver.TabIndex = 3;
            this.labelAttenzioneDriver.Text = "(Dopo la modifica potreste dover reimpostare lo scanner predefinito)";
            // 
            // labelScanner
            // 
            this.labelScanner.AutoSize = true;
            this.labelScanner.Location = new System.Drawing.Point(16, 18);
            this.labelScanner.Name = "labelScanner";
            this.labelScanner.Size = new System.Drawing.Size(374, 16);
            this.labelScanner.TabIndex = 2;
            this.labelScanner.Text = "Modificare questa opzione in caso di problemi con lo scanner:";
            // 
            // radioButtonWIA
            // 
            this.radioButtonWIA.AutoSize = true;
            this.radioButtonWIA.Location = new System.Drawing.Point(419, 32);
            this.radioButtonWIA.Name = "radioButtonWIA";
            this.radioButtonWIA.Size = new System.Drawing.Size(50, 20);
            this.radioButtonWIA.TabIndex = 1;
            this.radioButtonWIA.Text = "WIA";
            this.radioButtonWIA.UseVisualStyleBackColor = true;
            this.radioButtonWIA.CheckedChanged += new System.EventHandler(this.radioButtonTwain_CheckedChanged);
            // 
            // radioButtonTwain
            // 
            this.radioButtonTwain.AutoSize = true;
            this.radioButtonTwain.Checked = true;
            this.radioButtonTwain.Location = new System.Drawing.Point(419, 12);
            this.radioButtonTwain.Name = "radioButtonTwain";
            this.radioButtonTwain.Size = new System.Drawing.Size(69, 20);
            this.radioButtonTwain.TabIndex = 0;
            this.radioButtonTwain.TabStop = true;
            this.radioButtonTwain.Text = "TWAIN";
            this.radioButtonTwain.UseVisualStyleBackColor = true;
            this.radioButtonTwain.CheckedChanged += new System.EventHandler(this.radioButtonTwain_CheckedChanged);
            // 
            // groupBoxDefaultView
            // 
            this.groupBoxDefaultView.Controls.Add(this.radioButtonAdattaLargheazza);
            this.groupBoxDefaultView.Controls.Add(this.radioButtonAdattaPagina);
            this.groupBoxDefaultView.Controls.Add(this.radioButton100);
            this.groupBoxDefaultView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxDefaultView.Location = new System.Drawing.Point(0, 291);
            this.groupBoxDefaultView.Name = "groupBoxDefaultView";
            this.groupBoxDefaultView.Size = new System.Drawing.Size(634, 46);
            this.groupBoxDefaultView.TabIndex = 3;
            this.groupBoxDefaultView.TabStop = false;
            this.groupBoxDefaultView.Text = "Visualizzazione di default";
            // 
            // radioButtonAdattaLargheazza
            // 
            this.radioButtonAdattaLargheazza.AutoSize = true;
            this.radioButtonAdattaLargheazza.Checked = true;
            this.radioButtonAdattaLargheazza.Location = new System.Drawing.Point(253, 22);
            this.radioButtonAdattaLargheazza.Name = "radioButtonAdattaLargheazza";
            this.radioButtonAdattaLargheazza.Size = new System.Drawing.Size(148, 20);
            this.radioButtonAdattaLargheazza.TabIndex = 2;
            this.radioButtonAdattaLargheazza.TabStop = true;
            this.radioButtonAdattaLargheazza.Text = "Adatta per larghezza";
            this.radioButtonAdattaLargheazza.UseVisualStyleBackColor = true;
            this.radioButtonAdattaLargheazza.CheckedChanged += new System.EventHandler(this.radioButtonAdattaLargheazza_CheckedChanged);
            // 
            // radioButtonAdattaPagina
            // 
            this.radioButtonAdattaPagina.AutoSize = true;
            this.radioButtonAdattaPagina.Location = new System.Drawing.Point(103, 21);
            this.radioButtonAdattaPagina.Name = "radioButtonAdattaPagina";
            this.radioButtonAdattaPagina.Size = new System.Drawing.Size(134, 20);
            this.radioButtonAdattaPagina.TabIndex = 1;
            this.radioButtonAdattaPagina.TabStop = true;
            this.radioButtonAdattaPagina.Text = "Adatta alla pagina";
            this.radioButtonAdattaPagina.UseVisualStyleBackColor = true;
            this.radioButtonAdattaPagina.CheckedChanged += new System.EventHandler(this.radioButtonAdattaPagina_CheckedChanged);
            // 
            // radioButton100
            // 
            this.radioButton100.AutoSize = true;
            this.radioButton100.Location = new System.Drawing.Point(16, 22);
            this.radioButton100.Name = "radioButton100";
            this.radioButton100.Size = new System.Drawing.Size(61, 20);
            this.radioButton100.TabIndex = 0;
            this.radioButton100.TabStop = true;
            this.radioButton100.Text = "100 %";
            this.radioButton100.UseVisualStyleBackColor = true;
            this.radioButton100.CheckedChanged += new System.EventHandler(this.radioButton100_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxSpaceLeft, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxModalitaAuto, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 337);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(634, 129);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // groupBoxSpaceLeft
            // 
            this.groupBoxSpaceLeft.Controls.Add(this.labelOccupati);
            this.groupBoxSpaceLeft.Controls.Add(this.labelFreeSpace);
            this.groupBoxSpaceLeft.Controls.Add(this.textBoxSpazioLibero);
            this.groupBoxSpaceLeft.Controls.Add(this.textBoxSpazioTotale);
            this.groupBoxSpaceLeft.Controls.Add(this.labelLibero);
            this.groupBoxSpaceLeft.Controls.Add(this.progressBarSpaceLeft);
            this.groupBoxSpaceLeft.Location = new System.Drawing.Point(3, 3);
            this.groupBoxSpaceLeft.Name = "groupBoxSpaceLeft";
            this.groupBoxSpaceLeft.Size = new System.Drawing.Size(628, 80);
            this.groupBoxSpaceLeft.TabIndex = 0;
            this.groupBoxSpaceLeft.TabStop = false;
            this.groupBoxSpaceLeft.Text = "Spazio su cloud";
            // 
            // labelOccupati
            // 
            this.labelOccupati.AutoSize = true;
            this.labelOccupati.Location = new System.Drawing.Point(513, 25);
            this.labelOccupati.Name = "labelOccupati";
            this.labelOccupati.Size = new System.Drawing.Size(101, 16);
            this.labelOccupati.TabIndex = 5;
            this.labelOccupati.Text = "% Occupazione";
            // 
            // labelFreeSpace
            // 
            this.labelFreeSpace.AutoSize = true;
            this.labelFreeSpace.Location = new System.Drawing.Point(261, 56);
            this.labelFreeSpace.Name = "labelFreeSpace";
            this.labelFreeSpace.Size = new System.Drawing.Size(121, 16);
            this.labelFreeSpace.TabIndex = 4;
            this.labelFreeSpace.Text = "Spazio Libero (MB)";
            // 
            // textBoxSpazioLibero
            // 
            this.textBoxSpazioLibero.Location = new System.Drawing.Point(389, 53);
            this.textBoxSpazioLibero.Name = "textBoxSpazioLibero";
            this.textBoxSpazioLibero.ReadOnly = true;
            this.textBoxSpazioLibero.Size = new System.Drawing.Size(100, 22);
            this.textBoxSpazioLibero.TabIndex = 3;
            this.textBoxSpazioLibero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxSpazioTotale
            // 
            this.textBoxSpazioTotale.Location = new System.Drawing.Point(515, 53);
            this.textBoxSpazioTotale.Name = "textBoxSpazioTotale";
            this.textBoxSpazioTotale.ReadOnly = true;
            this.textBoxSpazioTotale.Size = new System.Drawing.Size(100, 22);
            this.textBoxSpazioTotale.TabIndex = 2;
            // 
            // labelLibero
            // 
            this.labelLibero.AutoSize = true;
            this.labelLibero.Location = new System.Drawing.Point(497, 56);
            this.labelLibero.Name = "labelLibero";
            this.labelLibero.Size = new System.Drawing.Size(11, 16);
            this.labelLibero.TabIndex = 1;
            this.labelLibero.Text = "/";
            // 
            // progressBarSpaceLeft
            // 
            this.progressBarSpaceLeft.Location = new System.Drawing.Point(6, 21);
            this.progressBarSpaceLeft.Name = "progressBarSpaceLeft";
            this.progressBarSpaceLeft.Size = new System.Drawing.Size(493, 23);
            this.progressBarSpaceLeft.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarSpaceLeft.TabIndex = 0;
            // 
            // groupBoxModalitaAuto
            // 
            this.groupBoxModalitaAuto.Controls.Add(this.checkBoxUploadAutomatico);
            this.groupBoxModalitaAuto.Controls.Add(this.checkBoxDownloadAuto);
            this.groupBoxModalitaAuto.Enabled = false;
            this.groupBoxModalitaAuto.Location = new System.Drawing.Point(3, 89);
            this.groupBoxModalitaAuto.Name = "groupBoxModalitaAuto";
            this.groupBoxModalitaAuto.Size = new System.Drawing.Size(623, 37);
            this.groupBoxModalitaAuto.TabIndex = 1;
            this.groupBoxModalitaAuto.TabStop = false;
            this.groupBoxModalitaAuto.Text = "Azioni";
            this.groupBoxModalitaAuto.Visible = false;
            // 
            // checkBoxUploadAutomatico
            // 
            this.checkBoxUploadAutomatico.AutoSize = true;
            this.checkBoxUploadAutomatico.Checked = true;
            this.checkBoxUploadAutomatico.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUploadAutomatico.Location = new System.Drawing.Point(342, 18);
            this.checkBoxUploadAutomatico.Name = "checkBoxUploadAutomatico";
            this.checkBoxUploadAutomatico.Size = new System.Drawing.Size(222, 20);
            this.checkBoxUploadAutomatico.TabIndex = 1;
            this.checkBoxUploadAutomatico.Text = "Upload automatico nuovi allegati";
            this.checkBoxUploadAutomatico.UseVisualStyleBackColor = true;
            this.checkBoxUploadAutomatico.CheckedChanged += new System.EventHandler(this.checkBoxUploadAutomatico_CheckedChanged);
            // 
            // checkBoxDownloadAuto
            // 
            this.checkBoxDownloadAuto.AutoSize = true;
            this.checkBoxDownloadAuto.Checked = true;
            this.checkBoxDownloadAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDownloadAuto.Location = new System.Drawing.Point(16, 18);
            this.checkBoxDownloadAuto.Name = "checkBoxDownloadAuto";
            this.checkBoxDownloadAuto.Size = new System.Drawing.Size(260, 20);
            this.checkBoxDownloadAuto.TabIndex = 0;
            this.checkBoxDownloadAuto.Text = "Download automatico allegati mancanti";
            this.checkBoxDownloadAuto.UseVisualStyleBackColor = true;
            this.checkBoxDownloadAuto.CheckedChanged += new System.EventHandler(this.checkBoxDownloadAuto_CheckedChanged);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonCrypt);
            this.panelBottom.Controls.Add(this.buttonInvioMassivo);
            this.panelBottom.Controls.Add(this.buttonChiudi);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 466);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(634, 43);
            this.panelBottom.TabIndex = 2;
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            // 
            // buttonCrypt
            // 
            this.buttonCrypt.Location = new System.Drawing.Point(214, 2);
            this.buttonCrypt.Name = "buttonCrypt";
            this.buttonCrypt.Size = new System.Drawing.Size(168, 32);
            this.buttonCrypt.TabIndex = 2;
            this.buttonCrypt.Text = "Criptare tutti gli allegati";
            this.buttonCrypt.UseVisualStyleBackColor = true;
            this.buttonCrypt.Click += new System.EventHandler(this.buttonCrypt_Click);
            // 
            // buttonInvioMassivo
            // 
            this.buttonInvioMassivo.Location = new System.Drawing.Point(12, 2);
            this.buttonInvioMassivo.Name = "buttonInvioMassivo";
            this.buttonInvioMassivo.Size = new System.Drawing.Size(186, 32);
            this.buttonInvioMassivo.TabIndex = 1;
            this.buttonInvioMassivo.Text = "Invia tutti gli allegati al cloud";
            this.buttonInvioMassivo.UseVisualStyleBackColor = true;
            this.buttonInvioMassivo.Visible = false;
            this.buttonInvioMassivo.Click += new System.EventHandler(this.buttonInvioMassivo_Click);
            // 
            // buttonChiudi
            // 
            this.buttonChiudi.Location = new System.Drawing.Point(529, 0);
            this.buttonChiudi.Name = "buttonChiudi";
            this.buttonChiudi.Size = new System.Drawing.Size(87, 34);
            this.buttonChiudi.TabIndex = 0;
            this.buttonChiudi.Text = "Chiudi";
            this.buttonChiudi.UseVisualStyleBackColor = true;
            this.buttonChiudi.Click += new System.EventHandler(this.buttonChiudi_Click);
            // 
            // frmImpostazioni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 509);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelFixedTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImpostazioni";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Impostazioni";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRicerca)).EndInit();
            this.groupBoxAllegati.ResumeLayout(false);
            this.groupBoxAllegati.PerformLayout();
            this.groupBoxCartelleRicerca.ResumeLayout(false);
            this.panelFixedTop.ResumeLayout(false);
            this.groupBoxDriver.ResumeLayout(false);
            this.groupBoxDriver.PerformLayout();
            this.groupBoxDefaultView.ResumeLayout(false);
            this.groupBoxDefaultView.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxSpaceLeft.ResumeLayout(false);
            this.groupBoxSpaceLeft.PerformLayout();
            this.groupBoxModalitaAuto.ResumeLayout(false);
            this.groupBoxModalitaAuto.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        private System.Windows.Forms.TextBox textBoxMain;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.DataGridView dataGridViewRicerca;
        private System.Windows.Forms.Button buttonAddFolder;
        private System.Windows.Forms.Button buttonElimina;
        private System.Windows.Forms.GroupBox groupBoxAllegati;
        private System.Windows.Forms.GroupBox groupBoxCartelleRicerca;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnSelezione;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFolderPath;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnSelect;
        private System.Windows.Forms.Panel panelFixedTop;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBoxSpaceLeft;
        private System.Windows.Forms.TextBox textBoxSpazioLibero;
        private System.Windows.Forms.TextBox textBoxSpazioTotale;
        private System.Windows.Forms.Label labelLibero;
        private System.Windows.Forms.ProgressBar progressBarSpaceLeft;
        private System.Windows.Forms.Label labelOccupati;
        private System.Windows.Forms.Label labelFreeSpace;
        private System.Windows.Forms.GroupBox groupBoxModalitaAuto;
        private System.Windows.Forms.CheckBox checkBoxUploadAutomatico;
        private System.Windows.Forms.CheckBox checkBoxDownloadAuto;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonChiudi;
        private System.Windows.Forms.Button buttonInvioMassivo;
        private System.Windows.Forms.Button buttonCrypt;
        private System.Windows.Forms.GroupBox groupBoxDriver;
        private System.Windows.Forms.Label labelScanner;
        private System.Windows.Forms.RadioButton radioButtonWIA;
        private System.Windows.Forms.RadioButton radioButtonTwain;
        private System.Windows.Forms.Label labelAttenzioneDriver;
        private System.Windows.Forms.RadioButton radioButtonLegacy;
        private System.Windows.Forms.GroupBox groupBoxDefaultView;
        private System.Windows.Forms.RadioButton radioButtonAdattaLargheazza;
        private System.Windows.Forms.RadioButton radioButtonAdattaPagina;
        private System.Windows.Forms.RadioButton radioButton100;
    }
}
