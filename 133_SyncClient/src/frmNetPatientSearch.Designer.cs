namespace SyncClient
{
    partial class frmNetPatientSearch
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxNome = new System.Windows.Forms.TextBox();
            this.labelNome = new System.Windows.Forms.Label();
            this.textBoxCognome = new System.Windows.Forms.TextBox();
            this.labelCognome = new System.Windows.Forms.Label();
            this.textBoxCF = new System.Windows.Forms.TextBox();
            this.labelCodiceFiscale = new System.Windows.Forms.Label();
            this.buttonCerca = new System.Windows.Forms.Button();
            this.buttonVisita = new System.Windows.Forms.Button();
            this.buttonChiudi = new System.Windows.Forms.Button();
            this.dataGridPazienti = new System.Windows.Forms.DataGridView();
            this.Nominativo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataNascita = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CodiceFiscale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TipoConvenzione = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PrivacyLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Titolare = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonInvia = new System.Windows.Forms.Button();
            this.groupMine = new System.Windows.Forms.GroupBox();
            this.radioButtonNet = new System.Windows.Forms.RadioButton();
            this.radioButtonMine = new System.Windows.Forms.RadioButton();
            this.comboBoxMaxResutl = new System.Windows.Forms.ComboBox();
            this.labelLimit = new System.Windows.Forms.Label();
            this.checkedListPatient = new System.Windows.Forms.CheckedListBox();
            this.labelPazientiSelezionati = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRimuovi = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTipRimuovi = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panelRicerca = new System.Windows.Forms.Panel();
            this.labelInVisitaA = new System.Windows.Forms.Label();
            this.checkedListMedico = new System.Windows.Forms.CheckedListBox();
            this.panelBottoniLista = new System.Windows.Forms.Panel();
            this.panelVisita = new System.Windows.Forms.Panel();
            this.checkBoxRevocati = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPazienti)).BeginInit();
            this.groupMine.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelRicerca.SuspendLayout();
            this.panelBottoniLista.SuspendLayout();
            this.panelVisita.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxNome
            // 
            this.textBoxNome.Location = new System.Drawing.Point(107, 44);
            this.textBoxNome.Name = "textBoxNome";
            this.textBoxNome.Size = new System.Drawing.Size(242, 20);
            this.textBoxNome.TabIndex = 1;
            this.textBoxNome.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxNome_KeyDown);
            // 
            // labelNome
            // 
            this.labelNome.AutoSize = true;
            this.labelNome.Location = new System.Drawing.Point(22, 47);
            this.labelNome.Name = "labelNome";
            this.labelNome.Size = new System.Drawing.Size(35, 13);
            this.labelNome.TabIndex = 51;
            this.labelNome.Text = "Nome";
            // 
            // textBoxCognome
            // 
            this.textBoxCognome.Location = new System.Drawing.Point(107, 13);
            this.textBoxCognome.Name = "textBoxCognome";
            this.textBoxCognome.Size = new System.Drawing.Size(242, 20);
            this.textBoxCognome.TabIndex = 0;
            this.textBoxCognome.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCognome_KeyDown);
            // 
            // labelCognome
            // 
            this.labelCognome.AutoSize = true;
            this.labelCognome.Location = new System.Drawing.Point(22, 16);
            this.labelCognome.Name = "labelCognome";
            this.labelCognome.Size = new System.Drawing.Size(52, 13);
            this.labelCognome.TabIndex = 50;
            this.labelCognome.Text = "Cognome";
            // 
            // textBoxCF
            // 
            this.textBoxCF.Location = new System.Drawing.Point(107, 77);
            this.textBoxCF.MaxLength = 16;
            this.textBoxCF.Name = "textBoxCF";
            this.textBoxCF.Size = new System.Drawing.Size(242, 20);
            this.textBoxCF.TabIndex = 2;
            this.textBoxCF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCF_KeyDown);
            // 
            // labelCodiceFiscale
            // 
            this.labelCodiceFiscale.AutoSize = true;
            this.labelCodiceFiscale.Location = new System.Drawing.Point(22, 80);
            this.labelCodiceFiscale.Name = "labelCodiceFiscale";
            this.labelCodiceFiscale.Size = new System.Drawing.Size(76, 13);
            this.labelCodiceFiscale.TabIndex = 52;
            this.labelCodiceFiscale.Text = "Codice Fiscale";
            // 
            // buttonCerca
            // 
            this.buttonCerca.Location = new System.Drawing.Point(452, 108);
            this.buttonCerca.Name = "buttonCerca";
            this.buttonCerca.Size = new System.Drawing.Size(75, 23);
            this.buttonCerca.TabIndex = 7;
            this.buttonCerca.Text = "Cerca";
            this.buttonCerca.UseVisualStyleBackColor = true;
            this.buttonCerca.Click += new System.EventHandler(this.buttonCerca_Click);
            // 
            // buttonVisita
            // 
            this.buttonVisita.Enabled = false;
            this.buttonVisita.Location = new System.Drawing.Point(497, 3);
            this.buttonVisita.Name = "buttonVisita";
            this.buttonVisita.Size = new System.Drawing.Size(75, 23);
            this.buttonVisita.TabIndex = 13;
            this.buttonVisita.Text = "X Visita";
            this.buttonVisita.UseVisualStyleBackColor = true;
            this.buttonVisita.Click += new System.EventHandler(this.buttonVisita_Click);
            // 
            // buttonChiudi
            // 
            this.buttonChiudi.Location = new System.Drawing.Point(416, 3);
            this.buttonChiudi.Name = "buttonChiudi";
            this.buttonChiudi.Size = new System.Drawing.Size(75, 23);
            this.buttonChiudi.TabIndex = 14;
            this.buttonChiudi.Text = "Annulla";
            this.buttonChiudi.UseVisualStyleBackColor = true;
            this.buttonChiudi.Click += new System.EventHandler(this.buttonChiudi_Click);
            // 
            // dataGridPazienti
            // 
            this.dataGridPazienti.AllowUserToAddRows = false;
            this.dataGridPazienti.AllowUserToDeleteRows = false;
            this.dataGridPazienti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridPazienti.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Nominativo,
            this.DataNascita,
            this.CodiceFiscale,
            this.TipoConvenzione,
            this.PrivacyLevel,
            this.Titolare});
            this.dataGridPazienti.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridPazienti.Location = new System.Drawing.Point(3, 213);
            this.dataGridPazienti.MultiSelect = false;
            this.dataGridPazienti.Name = "dataGridPazienti";
            this.dataGridPazienti.ReadOnly = true;
            this.dataGridPazienti.RowHeadersVisible = false;
            this.dataGridPazienti.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridPazienti.Size = new System.Drawing.Size(575, 172);
            this.dataGridPazienti.TabIndex = 9;
            this.dataGridPazienti.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridPazienti_CellDoubleClick);
            // 
            // Nominativo
            // 
            this.Nominativo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Nominativo.HeaderText = "Nominativo";
            this.Nominativo.Name = "Nominativo";
            this.Nominativo.ReadOnly = true;
            this.Nominativo.Width = 85;
            // 
            // DataNascita
            // 
            this.DataNascita.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.DataNascita.HeaderText = "Data di nascita";
            this.DataNascita.Name = "DataNascita";
            this.DataNascita.ReadOnly = true;
            this.DataNascita.Width = 95;
            // 
            // CodiceFiscale
            // 
            this.CodiceFiscale.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CodiceFiscale.HeaderText = "Codice Fiscale";
            this.CodiceFiscale.Name = "CodiceFiscale";
            this.CodiceFiscale.ReadOnly = true;
            this.CodiceFiscale.Width = 93;
            // 
            // TipoConvenzione
            // 
            this.TipoConvenzione.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TipoConvenzione.HeaderText = "Tipo";
            this.TipoConvenzione.Name = "TipoConvenzione";
            this.TipoConvenzione.ReadOnly = true;
            this.TipoConvenzione.Width = 53;
            // 
            // PrivacyLevel
            // 
            this.PrivacyLevel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.PrivacyLevel.HeaderText = "Livello Privacy";
            this.PrivacyLevel.MaxInputLength = 5;
            this.PrivacyLevel.MinimumWidth = 50;
            this.PrivacyLevel.Name = "PrivacyLevel";
            this.PrivacyLevel.ReadOnly = true;
            this.PrivacyLevel.Width = 50;
            // 
            // Titolare
            // 
            this.Titolare.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Titolare.HeaderText = "Titolare";
            this.Titolare.MinimumWidth = 100;
            this.Titolare.Name = "Titolare";
            this.Titolare.ReadOnly = true;
            // 
            // buttonInvia
            // 
            this.buttonInvia.Location = new System.Drawing.Point(6, 4);
            this.buttonInvia.Name = "buttonInvia";
            this.buttonInvia.Size = new System.Drawing.Size(75, 23);
            this.buttonInvia.TabIndex = 15;
            this.buttonInvia.Text = "Rinvia tutti";
            this.buttonInvia.UseVisualStyleBackColor = true;
            this.buttonInvia.Click += new System.EventHandler(this.buttonInvia_Click);
            // 
            // groupMine
            // 
            this.groupMine.Controls.Add(this.radioButtonNet);
            this.groupMine.Controls.Add(this.radioButtonMine);
            this.groupMine.Location = new System.Drawing.Point(395, 13);
            this.groupMine.Name = "groupMine";
            this.groupMine.Size = new System.Drawing.Size(132, 65);
            this.groupMine.TabIndex = 4;
            this.groupMine.TabStop = false;
            this.groupMine.Text = "Gruppo";
            // 
            // radioButtonNet
            // 
            this.radioButtonNet.AutoSize = true;
            this.radioButtonNet.Checked = true;
            this.radioButtonNet.Location = new System.Drawing.Point(17, 41);
            this.radioButtonNet.Name = "radioButtonNet";
            this.radioButtonNet.Size = new System.Drawing.Size(100, 17);
            this.radioButtonNet.TabIndex = 6;
            this.radioButtonNet.TabStop = true;
            this.radioButtonNet.Text = "Medicina di rete";
            this.radioButtonNet.UseVisualStyleBackColor = true;
            this.radioButtonNet.CheckedChanged += new System.EventHandler(this.radioButtonNet_CheckedChanged);
            // 
            // radioButtonMine
            // 
            this.radioButtonMine.AutoSize = true;
            this.radioButtonMine.Location = new System.Drawing.Point(17, 18);
            this.radioButtonMine.Name = "radioButtonMine";
            this.radioButtonMine.Size = new System.Drawing.Size(88, 17);
            this.radioButtonMine.TabIndex = 5;
            this.radioButtonMine.Text = "I miei pazienti";
            this.radioButtonMine.UseVisualStyleBackColor = true;
            this.radioButtonMine.CheckedChanged += new System.EventHandler(this.radioButtonMine_CheckedChanged);
            // 
            // comboBoxMaxResutl
            // 
            this.comboBoxMaxResutl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxMaxResutl.FormattingEnabled = true;
            this.comboBoxMaxResutl.Location = new System.Drawing.Point(182, 109);
            this.comboBoxMaxResutl.Name = "comboBoxMaxResutl";
            this.comboBoxMaxResutl.Size = new System.Drawing.Size(167, 21);
            this.comboBoxMaxResutl.TabIndex = 3;
            this.comboBoxMaxResutl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxMaxResutl_KeyDown);
            // 
            // labelLimit
            // 
            this.labelLimit.AutoSize = true;
            this.labelLimit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelLimit.Location = new System.Drawing.Point(21, 113);
            this.labelLimit.Name = "labelLimit";
            this.labelLimit.Size = new System.Drawing.Size(137, 13);
            this.labelLimit.TabIndex = 53;
            this.labelLimit.Text = "Numero massimo di pazienti";
            // 
            // checkedListPatient
            // 
            this.checkedListPatient.CheckOnClick = true;
            this.checkedListPatient.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkedListPatient.FormattingEnabled = true;
            this.checkedListPatient.Location = new System.Drawing.Point(3, 404);
            this.checkedListPatient.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.checkedListPatient.MultiColumn = true;
            this.checkedListPatient.Name = "checkedListPatient";
            this.checkedListPatient.Size = new System.Drawing.Size(575, 79);
            this.checkedListPatient.TabIndex = 10;
            this.checkedListPatient.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListPatient_ItemCheck);
            // 
            // labelPazientiSelezionati
            // 
            this.labelPazientiSelezionati.AutoSize = true;
            this.labelPazientiSelezionati.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPazientiSelezionati.Location = new System.Drawing.Point(3, 388);
            this.labelPazientiSelezionati.Name = "labelPazientiSelezionati";
            this.labelPazientiSelezionati.Size = new System.Drawing.Size(146, 13);
            this.labelPazientiSelezionati.TabIndex = 15;
            this.labelPazientiSelezionati.Text = "Lista dei pazienti da scaricare";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(466, 3);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(106, 23);
            this.buttonAdd.TabIndex = 11;
            this.buttonAdd.Text = "Aggiungi alla lista";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRimuovi
            // 
            this.buttonRimuovi.Location = new System.Drawing.Point(338, 3);
            this.buttonRimuovi.Name = "buttonRimuovi";
            this.buttonRimuovi.Size = new System.Drawing.Size(122, 23);
            this.buttonRimuovi.TabIndex = 12;
            this.buttonRimuovi.Text = "Rimuovi dalla lista";
            this.toolTipRimuovi.SetToolTip(this.buttonRimuovi, "Il paziente con la spunta può essere rimosso dalla lista");
            this.buttonRimuovi.UseVisualStyleBackColor = true;
            this.buttonRimuovi.Click += new System.EventHandler(this.buttonRimuovi_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(221, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(327, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Cliccando su ' X visita' il paziente con la spunta verrà aperto in visita";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.panelRicerca);
            this.flowLayoutPanel1.Controls.Add(this.labelInVisitaA);
            this.flowLayoutPanel1.Controls.Add(this.checkedListMedico);
            this.flowLayoutPanel1.Controls.Add(this.dataGridPazienti);
            this.flowLayoutPanel1.Controls.Add(this.labelPazientiSelezionati);
            this.flowLayoutPanel1.Controls.Add(this.checkedListPatient);
            this.flowLayoutPanel1.Controls.Add(this.panelBottoniLista);
            this.flowLayoutPanel1.Controls.Add(this.panelVisita);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.MaximumSize = new System.Drawing.Size(583, 0);
            this.flowLayoutPanel1.MinimumSize = new System.Drawing.Size(567, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(583, 562);
            this.flowLayoutPanel1.TabIndex = 19;
            // 
            // panelRicerca
            // 
            this.panelRicerca.Controls.Add(this.checkBoxRevocati);
            this.panelRicerca.Controls.Add(this.groupMine);
            this.panelRicerca.Controls.Add(this.textBoxNome);
            this.panelRicerca.Controls.Add(this.labelNome);
            this.panelRicerca.Controls.Add(this.textBoxCognome);
            this.panelRicerca.Controls.Add(this.labelCognome);
            this.panelRicerca.Controls.Add(this.textBoxCF);
            this.panelRicerca.Controls.Add(this.labelLimit);
            this.panelRicerca.Controls.Add(this.labelCodiceFiscale);
            this.panelRicerca.Controls.Add(this.comboBoxMaxResutl);
            this.panelRicerca.Controls.Add(this.buttonCerca);
            this.panelRicerca.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRicerca.Location = new System.Drawing.Point(3, 0);
            this.panelRicerca.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panelRicerca.Name = "panelRicerca";
            this.panelRicerca.Size = new System.Drawing.Size(575, 143);
            this.panelRicerca.TabIndex = 0;
            // 
            // labelInVisitaA
            // 
            this.labelInVisitaA.AutoSize = true;
            this.labelInVisitaA.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInVisitaA.Location = new System.Drawing.Point(3, 143);
            this.labelInVisitaA.Name = "labelInVisitaA";
            this.labelInVisitaA.Size = new System.Drawing.Size(55, 13);
            this.labelInVisitaA.TabIndex = 22;
            this.labelInVisitaA.Text = "In visita a:";
            // 
            // checkedListMedico
            // 
            this.checkedListMedico.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkedListMedico.FormattingEnabled = true;
            this.checkedListMedico.Location = new System.Drawing.Point(3, 159);
            this.checkedListMedico.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.checkedListMedico.MultiColumn = true;
            this.checkedListMedico.Name = "checkedListMedico";
            this.checkedListMedico.Size = new System.Drawing.Size(575, 49);
            this.checkedListMedico.TabIndex = 8;
            this.checkedListMedico.Visible = false;
            this.checkedListMedico.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListMedico_ItemCheck);
            // 
            // panelBottoniLista
            // 
            this.panelBottoniLista.Controls.Add(this.buttonAdd);
            this.panelBottoniLista.Controls.Add(this.buttonRimuovi);
            this.panelBottoniLista.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBottoniLista.Location = new System.Drawing.Point(3, 483);
            this.panelBottoniLista.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panelBottoniLista.Name = "panelBottoniLista";
            this.panelBottoniLista.Size = new System.Drawing.Size(575, 30);
            this.panelBottoniLista.TabIndex = 16;
            // 
            // panelVisita
            // 
            this.panelVisita.Controls.Add(this.buttonInvia);
            this.panelVisita.Controls.Add(this.buttonVisita);
            this.panelVisita.Controls.Add(this.label1);
            this.panelVisita.Controls.Add(this.buttonChiudi);
            this.panelVisita.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelVisita.Location = new System.Drawing.Point(3, 513);
            this.panelVisita.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panelVisita.Name = "panelVisita";
            this.panelVisita.Size = new System.Drawing.Size(575, 48);
            this.panelVisita.TabIndex = 20;
            // 
            // checkBoxRevocati
            // 
            this.checkBoxRevocati.AutoSize = true;
            this.checkBoxRevocati.Location = new System.Drawing.Point(412, 84);
            this.checkBoxRevocati.Name = "checkBoxRevocati";
            this.checkBoxRevocati.Size = new System.Drawing.Size(99, 17);
            this.checkBoxRevocati.TabIndex = 54;
            this.checkBoxRevocati.Text = "Mostra revocati";
            this.checkBoxRevocati.UseVisualStyleBackColor = true;
            this.checkBoxRevocati.CheckedChanged += new System.EventHandler(this.checkBoxRevocati_CheckedChanged);
            // 
            // frmNetPatientSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(584, 562);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNetPatientSearch";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ricerca paziente di rete";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNetPatientSearch_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNetPatientSearch_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPazienti)).EndInit();
            this.groupMine.ResumeLayout(false);
            this.groupMine.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panelRicerca.ResumeLayout(false);
            this.panelRicerca.PerformLayout();
            this.panelBottoniLista.ResumeLayout(false);
            this.panelVisita.ResumeLayout(false);
            this.panelVisita.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxNome;
        private System.Windows.Forms.Label labelNome;
        private System.Windows.Forms.TextBox textBoxCognome;
        private System.Windows.Forms.Label labelCognome;
        private System.Windows.Forms.TextBox textBoxCF;
        private System.Windows.Forms.Label labelCodiceFiscale;
        private System.Windows.Forms.Button buttonCerca;
        private System.Windows.Forms.Button buttonVisita;
        private System.Windows.Forms.Button buttonChiudi;
        private System.Windows.Forms.DataGridView dataGridPazienti;
        private System.Windows.Forms.Button buttonInvia;
        private System.Windows.Forms.GroupBox groupMine;
        private System.Windows.Forms.RadioButton radioButtonNet;
        private System.Windows.Forms.RadioButton radioButtonMine;
        private System.Windows.Forms.ComboBox comboBoxMaxResutl;
        private System.Windows.Forms.Label labelLimit;
        private System.Windows.Forms.CheckedListBox checkedListPatient;
        private System.Windows.Forms.Label labelPazientiSelezionati;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRimuovi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTipRimuovi;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panelRicerca;
        private System.Windows.Forms.Panel panelBottoniLista;
        private System.Windows.Forms.Panel panelVisita;
        private System.Windows.Forms.CheckedListBox checkedListMedico;
        private System.Windows.Forms.Label labelInVisitaA;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nominativo;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataNascita;
        private System.Windows.Forms.DataGridViewTextBoxColumn CodiceFiscale;
        private System.Windows.Forms.DataGridViewTextBoxColumn TipoConvenzione;
        private System.Windows.Forms.DataGridViewTextBoxColumn PrivacyLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Titolare;
        private System.Windows.Forms.CheckBox checkBoxRevocati;
    }
}
