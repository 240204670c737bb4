namespace HealthBook.Forms
{
    partial class frmDisattivaPazienti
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDisattivaPazienti));
            this.grpb_patients = new System.Windows.Forms.GroupBox();
            this.btnCerca = new System.Windows.Forms.Button();
            this.dgv_pazienti = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DataDecesso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdMw = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Decesso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pazienteBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txt_nome = new System.Windows.Forms.TextBox();
            this.lbl_nome = new System.Windows.Forms.Label();
            this.txt_cognome = new System.Windows.Forms.TextBox();
            this.lbl_cognome = new System.Windows.Forms.Label();
            this.btnDisattiva = new System.Windows.Forms.Button();
            this.btnChiudi = new System.Windows.Forms.Button();
            this.btnSelezionaTutto = new System.Windows.Forms.Button();
            this.livelloPrivacyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rhDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gruppoSanguignoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codiceTesseraSanitariaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codiceRegionaleTitolareDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFTitolareDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iDTitolareDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isSSNDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.errorMessageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.linguaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.telefonoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cellulareDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mmgDataSceltaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sessoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.domicilioDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residenzaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.provinciaNascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codiceComuneNascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comuneNascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mmgDataRevocaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataNascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.emailDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codiceFiscaleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cognomeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpb_patients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_pazienti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pazienteBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // grpb_patients
            // 
            this.grpb_patients.Controls.Add(this.btnCerca);
            this.grpb_patients.Controls.Add(this.dgv_pazienti);
            this.grpb_patients.Controls.Add(this.txt_nome);
            this.grpb_patients.Controls.Add(this.lbl_nome);
            this.grpb_patients.Controls.Add(this.txt_cognome);
            this.grpb_patients.Controls.Add(this.lbl_cognome);
            this.grpb_patients.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpb_patients.Location = new System.Drawing.Point(0, 0);
            this.grpb_patients.Name = "grpb_patients";
            this.grpb_patients.Size = new System.Drawing.Size(773, 328);
            this.grpb_patients.TabIndex = 2;
            this.grpb_patients.TabStop = false;
            // 
            // btnCerca
            // 
            this.btnCerca.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCerca.Image = ((System.Drawing.Image)(resources.GetObject("btnCerca.Image")));
            this.btnCerca.Location = new System.Drawing.Point(535, 19);
            this.btnCerca.Name = "btnCerca";
            this.btnCerca.Size = new System.Drawing.Size(34, 30);
            this.btnCerca.TabIndex = 5;
            this.btnCerca.TabStop = false;
            this.btnCerca.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCerca.UseVisualStyleBackColor = true;
            this.btnCerca.Click += new System.EventHandler(this.btnCerca_Click);
            // 
            // dgv_pazienti
            // 
            this.dgv_pazienti.AllowUserToAddRows = false;
            this.dgv_pazienti.AllowUserToDeleteRows = false;
            this.dgv_pazienti.AllowUserToOrderColumns = true;
            this.dgv_pazienti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_pazienti.AutoGenerateColumns = false;
            this.dgv_pazienti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_pazienti.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.iDTitolareDataGridViewTextBoxColumn,
            this.cFTitolareDataGridViewTextBoxColumn,
            this.codiceRegionaleTitolareDataGridViewTextBoxColumn,
            this.codiceTesseraSanitariaDataGridViewTextBoxColumn,
            this.gruppoSanguignoDataGridViewTextBoxColumn,
            this.rhDataGridViewTextBoxColumn,
            this.livelloPrivacyDataGridViewTextBoxColumn,
            this.cognomeDataGridViewTextBoxColumn,
            this.nomeDataGridViewTextBoxColumn,
            this.codiceFiscaleDataGridViewTextBoxColumn,
            this.emailDataGridViewTextBoxColumn,
            this.Selected,
            this.dataNascitaDataGridViewTextBoxColumn,
            this.DataDecesso,
            this.mmgDataRevocaDataGridViewTextBoxColumn,
            this.IdMw,
            this.idDataGridViewTextBoxColumn,
            this.Decesso,
            this.comuneNascitaDataGridViewTextBoxColumn,
            this.codiceComuneNascitaDataGridViewTextBoxColumn,
            this.provinciaNascitaDataGridViewTextBoxColumn,
            this.residenzaDataGridViewTextBoxColumn,
            this.domicilioDataGridViewTextBoxColumn,
            this.sessoDataGridViewTextBoxColumn,
            this.mmgDataSceltaDataGridViewTextBoxColumn,
            this.cellulareDataGridViewTextBoxColumn,
            this.telefonoDataGridViewTextBoxColumn,
            this.linguaDataGridViewTextBoxColumn,
            this.errorMessageDataGridViewTextBoxColumn,
            this.isSSNDataGridViewCheckBoxColumn});
            this.dgv_pazienti.DataSource = this.pazienteBindingSource;
            this.dgv_pazienti.Location = new System.Drawing.Point(9, 73);
            this.dgv_pazienti.MultiSelect = false;
            this.dgv_pazienti.Name = "dgv_pazienti";
            this.dgv_pazienti.Size = new System.Drawing.Size(754, 252);
            this.dgv_pazienti.TabIndex = 4;
            this.dgv_pazienti.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgv_pazienti_CellFormatting);
            // 
            // Selected
            // 
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            this.Selected.Visible = false;
            this.Selected.Width = 30;
            // 
            // DataDecesso
            // 
            this.DataDecesso.HeaderText = "Decesso";
            this.DataDecesso.Name = "DataDecesso";
            // 
            // IdMw
            // 
            this.IdMw.DataPropertyName = "IdMw";
            this.IdMw.HeaderText = "IdMw";
            this.IdMw.Name = "IdMw";
            this.IdMw.Visible = false;
            // 
            // Decesso
            // 
            this.Decesso.DataPropertyName = "Decesso";
            this.Decesso.HeaderText = "Decesso";
            this.Decesso.Name = "Decesso";
            this.Decesso.Visible = false;
            // 
            // pazienteBindingSource
            // 
            this.pazienteBindingSource.DataSource = typeof(Beans.Paziente);
            this.pazienteBindingSource.CurrentChanged += new System.EventHandler(this.pazienteBindingSource_CurrentChanged);
            // 
            // txt_nome
            // 
            this.txt_nome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_nome.Location = new System.Drawing.Point(326, 26);
            this.txt_nome.Name = "txt_nome";
            this.txt_nome.Size = new System.Drawing.Size(188, 20);
            this.txt_nome.TabIndex = 3;
            this.txt_nome.TextChanged += new System.EventHandler(this.txt_nome_TextChanged);
            // 
            // lbl_nome
            // 
            this.lbl_nome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_nome.AutoSize = true;
            this.lbl_nome.Location = new System.Drawing.Point(285, 29);
            this.lbl_nome.Name = "lbl_nome";
            this.lbl_nome.Size = new System.Drawing.Size(35, 13);
            this.lbl_nome.TabIndex = 2;
            this.lbl_nome.Text = "Nome";
            // 
            // txt_cognome
            // 
            this.txt_cognome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_cognome.Location = new System.Drawing.Point(72, 26);
            this.txt_cognome.Name = "txt_cognome";
            this.txt_cognome.Size = new System.Drawing.Size(195, 20);
            this.txt_cognome.TabIndex = 1;
            this.txt_cognome.TextChanged += new System.EventHandler(this.txt_cognome_TextChanged);
            // 
            // lbl_cognome
            // 
            this.lbl_cognome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_cognome.AutoSize = true;
            this.lbl_cognome.Location = new System.Drawing.Point(9, 29);
            this.lbl_cognome.Name = "lbl_cognome";
            this.lbl_cognome.Size = new System.Drawing.Size(52, 13);
            this.lbl_cognome.TabIndex = 0;
            this.lbl_cognome.Text = "Cognome";
            // 
            // btnDisattiva
            // 
            this.btnDisattiva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDisattiva.Image = ((System.Drawing.Image)(resources.GetObject("btnDisattiva.Image")));
            this.btnDisattiva.Location = new System.Drawing.Point(610, 335);
            this.btnDisattiva.Name = "btnDisattiva";
            this.btnDisattiva.Size = new System.Drawing.Size(73, 42);
            this.btnDisattiva.TabIndex = 3;
            this.btnDisattiva.UseVisualStyleBackColor = true;
            this.btnDisattiva.Click += new System.EventHandler(this.btnDisattiva_Click);
            this.btnDisattiva.MouseHover += new System.EventHandler(this.btnArruola_MouseHover);
            // 
            // btnChiudi
            // 
            this.btnChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("btnChiudi.Image")));
            this.btnChiudi.Location = new System.Drawing.Point(690, 335);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new System.Drawing.Size(73, 42);
            this.btnChiudi.TabIndex = 4;
            this.btnChiudi.UseVisualStyleBackColor = true;
            this.btnChiudi.Click += new System.EventHandler(this.btnChiudi_Click);
            this.btnChiudi.MouseHover += new System.EventHandler(this.btnChiudi_MouseHover);
            // 
            // btnSelezionaTutto
            // 
            this.btnSelezionaTutto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelezionaTutto.Location = new System.Drawing.Point(9, 331);
            this.btnSelezionaTutto.Name = "btnSelezionaTutto";
            this.btnSelezionaTutto.Size = new System.Drawing.Size(104, 21);
            this.btnSelezionaTutto.TabIndex = 20;
            this.btnSelezionaTutto.Text = "Seleziona Tutti";
            this.btnSelezionaTutto.UseVisualStyleBackColor = true;
            this.btnSelezionaTutto.Click += new System.EventHandler(this.btnSelezionaTutto_Click);
            // 
            // livelloPrivacyDataGridViewTextBoxColumn
            // 
            this.livelloPrivacyDataGridViewTextBoxColumn.DataPropertyName = "LivelloPrivacy";
            this.livelloPrivacyDataGridViewTextBoxColumn.HeaderText = "LivelloPrivacy";
            this.livelloPrivacyDataGridViewTextBoxColumn.Name = "livelloPrivacyDataGridViewTextBoxColumn";
            this.livelloPrivacyDataGridViewTextBoxColumn.Visible = false;
            // 
            // rhDataGridViewTextBoxColumn
            // 
            this.rhDataGridViewTextBoxColumn.DataPropertyName = "Rh";
            this.rhDataGridViewTextBoxColumn.HeaderText = "Rh";
            this.rhDataGridViewTextBoxColumn.Name = "rhDataGridViewTextBoxColumn";
            this.rhDataGridViewTextBoxColumn.Visible = false;
            // 
            // gruppoSanguignoDataGridViewTextBoxColumn
            // 
            this.gruppoSanguignoDataGridViewTextBoxColumn.DataPropertyName = "GruppoSanguigno";
            this.gruppoSanguignoDataGridViewTextBoxColumn.HeaderText = "GruppoSanguigno";
            this.gruppoSanguignoDataGridViewTextBoxColumn.Name = "gruppoSanguignoDataGridViewTextBoxColumn";
            this.gruppoSanguignoDataGridViewTextBoxColumn.Visible = false;
            // 
            // codiceTesseraSanitariaDataGridViewTextBoxColumn
            // 
            this.codiceTesseraSanitariaDataGridViewTextBoxColumn.DataPropertyName = "CodiceTesseraSanitaria";
            this.codiceTesseraSanitariaDataGridViewTextBoxColumn.HeaderText = "CodiceTesseraSanitaria";
            this.codiceTesseraSanitariaDataGridViewTextBoxColumn.Name = "codiceTesseraSanitariaDataGridViewTextBoxColumn";
            this.codiceTesseraSanitariaDataGridViewTextBoxColumn.Visible = false;
            // 
            // codiceRegionaleTitolareDataGridViewTextBoxColumn
            // 
            this.codiceRegionaleTitolareDataGridViewTextBoxColumn.DataPropertyName = "CodiceRegionaleTitolare";
            this.codiceRegionaleTitolareDataGridViewTextBoxColumn.HeaderText = "CodiceRegionaleTitolare";
            this.codiceRegionaleTitolareDataGridViewTextBoxColumn.Name = "codiceRegionaleTitolareDataGridViewTextBoxColumn";
            this.codiceRegionaleTitolareDataGridViewTextBoxColumn.Visible = false;
            // 
            // cFTitolareDataGridViewTextBoxColumn
            // 
            this.cFTitolareDataGridViewTextBoxColumn.DataPropertyName = "CFTitolare";
            this.cFTitolareDataGridViewTextBoxColumn.HeaderText = "CF Titolare";
            this.cFTitolareDataGridViewTextBoxColumn.Name = "cFTitolareDataGridViewTextBoxColumn";
            this.cFTitolareDataGridViewTextBoxColumn.Visible = false;
            // 
            // iDTitolareDataGridViewTextBoxColumn
            // 
            this.iDTitolareDataGridViewTextBoxColumn.DataPropertyName = "IDTitolare";
            this.iDTitolareDataGridViewTextBoxColumn.HeaderText = "IDTitolare";
            this.iDTitolareDataGridViewTextBoxColumn.Name = "iDTitolareDataGridViewTextBoxColumn";
            this.iDTitolareDataGridViewTextBoxColumn.Visible = false;
            // 
            // isSSNDataGridViewCheckBoxColumn
            // 
            this.isSSNDataGridViewCheckBoxColumn.DataPropertyName = "IsSSN";
            this.isSSNDataGridViewCheckBoxColumn.HeaderText = "IsSSN";
            this.isSSNDataGridViewCheckBoxColumn.Name = "isSSNDataGridViewCheckBoxColumn";
            this.isSSNDataGridViewCheckBoxColumn.Visible = false;
            // 
            // errorMessageDataGridViewTextBoxColumn
            // 
            this.errorMessageDataGridViewTextBoxColumn.DataPropertyName = "ErrorMessage";
            this.errorMessageDataGridViewTextBoxColumn.HeaderText = "ErrorMessage";
            this.errorMessageDataGridViewTextBoxColumn.Name = "errorMessageDataGridViewTextBoxColumn";
            this.errorMessageDataGridViewTextBoxColumn.Visible = false;
            // 
            // linguaDataGridViewTextBoxColumn
            // 
            this.linguaDataGridViewTextBoxColumn.DataPropertyName = "Lingua";
            this.linguaDataGridViewTextBoxColumn.HeaderText = "Lingua";
            this.linguaDataGridViewTextBoxColumn.Name = "linguaDataGridViewTextBoxColumn";
            this.linguaDataGridViewTextBoxColumn.Visible = false;
            // 
            // telefonoDataGridViewTextBoxColumn
            // 
            this.telefonoDataGridViewTextBoxColumn.DataPropertyName = "Telefono";
            this.telefonoDataGridViewTextBoxColumn.HeaderText = "Telefono";
            this.telefonoDataGridViewTextBoxColumn.Name = "telefonoDataGridViewTextBoxColumn";
            this.telefonoDataGridViewTextBoxColumn.Visible = false;
            // 
            // cellulareDataGridViewTextBoxColumn
            // 
            this.cellulareDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cellulareDataGridViewTextBoxColumn.DataPropertyName = "Cellulare";
            this.cellulareDataGridViewTextBoxColumn.HeaderText = "Cellulare";
            this.cellulareDataGridViewTextBoxColumn.Name = "cellulareDataGridViewTextBoxColumn";
            this.cellulareDataGridViewTextBoxColumn.ReadOnly = true;
            this.cellulareDataGridViewTextBoxColumn.Visible = false;
            // 
            // mmgDataSceltaDataGridViewTextBoxColumn
            // 
            this.mmgDataSceltaDataGridViewTextBoxColumn.DataPropertyName = "MmgDataScelta";
            this.mmgDataSceltaDataGridViewTextBoxColumn.HeaderText = "MmgDataScelta";
            this.mmgDataSceltaDataGridViewTextBoxColumn.Name = "mmgDataSceltaDataGridViewTextBoxColumn";
            this.mmgDataSceltaDataGridViewTextBoxColumn.Visible = false;
            // 
            // sessoDataGridViewTextBoxColumn
            // 
            this.sessoDataGridViewTextBoxColumn.DataPropertyName = "Sesso";
            this.sessoDataGridViewTextBoxColumn.HeaderText = "Sesso";
            this.sessoDataGridViewTextBoxColumn.Name = "sessoDataGridViewTextBoxColumn";
            this.sessoDataGridViewTextBoxColumn.Visible = false;
            // 
            // domicilioDataGridViewTextBoxColumn
            // 
            this.domicilioDataGridViewTextBoxColumn.DataPropertyName = "Domicilio";
            this.domicilioDataGridViewTextBoxColumn.HeaderText = "Domicilio";
            this.domicilioDataGridViewTextBoxColumn.Name = "domicilioDataGridViewTextBoxColumn";
            this.domicilioDataGridViewTextBoxColumn.Visible = false;
            // 
            // residenzaDataGridViewTextBoxColumn
            // 
            this.residenzaDataGridViewTextBoxColumn.DataPropertyName = "Residenza";
            this.residenzaDataGridViewTextBoxColumn.HeaderText = "Residenza";
            this.residenzaDataGridViewTextBoxColumn.Name = "residenzaDataGridViewTextBoxColumn";
            this.residenzaDataGridViewTextBoxColumn.Visible = false;
            // 
            // provinciaNascitaDataGridViewTextBoxColumn
            // 
            this.provinciaNascitaDataGridViewTextBoxColumn.DataPropertyName = "ProvinciaNascita";
            this.provinciaNascitaDataGridViewTextBoxColumn.HeaderText = "Provincia Nascita";
            this.provinciaNascitaDataGridViewTextBoxColumn.Name = "provinciaNascitaDataGridViewTextBoxColumn";
            this.provinciaNascitaDataGridViewTextBoxColumn.Visible = false;
            // 
            // codiceComuneNascitaDataGridViewTextBoxColumn
            // 
            this.codiceComuneNascitaDataGridViewTextBoxColumn.DataPropertyName = "CodiceComuneNascita";
            this.codiceComuneNascitaDataGridViewTextBoxColumn.HeaderText = "CodiceComuneNascita";
            this.codiceComuneNascitaDataGridViewTextBoxColumn.Name = "codiceComuneNascitaDataGridViewTextBoxColumn";
            this.codiceComuneNascitaDataGridViewTextBoxColumn.Visible = false;
            // 
            // comuneNascitaDataGridViewTextBoxColumn
            // 
            this.comuneNascitaDataGridViewTextBoxColumn.DataPropertyName = "ComuneNascita";
            this.comuneNascitaDataGridViewTextBoxColumn.HeaderText = "Comune Nascita";
            this.comuneNascitaDataGridViewTextBoxColumn.Name = "comuneNascitaDataGridViewTextBoxColumn";
            this.comuneNascitaDataGridViewTextBoxColumn.Visible = false;
            // 
            // idDataGridViewTextBoxColumn
            // 
            this.idDataGridViewTextBoxColumn.DataPropertyName = "Id";
            this.idDataGridViewTextBoxColumn.HeaderText = "Id";
            this.idDataGridViewTextBoxColumn.Name = "idDataGridViewTextBoxColumn";
            this.idDataGridViewTextBoxColumn.Visible = false;
            // 
            // mmgDataRevocaDataGridViewTextBoxColumn
            // 
            this.mmgDataRevocaDataGridViewTextBoxColumn.DataPropertyName = "MmgDataRevoca";
            this.mmgDataRevocaDataGridViewTextBoxColumn.HeaderText = "Revoca";
            this.mmgDataRevocaDataGridViewTextBoxColumn.Name = "mmgDataRevocaDataGridViewTextBoxColumn";
            // 
            // dataNascitaDataGridViewTextBoxColumn
            // 
            this.dataNascitaDataGridViewTextBoxColumn.DataPropertyName = "DataNascita";
            this.dataNascitaDataGridViewTextBoxColumn.HeaderText = "Data Nascita";
            this.dataNascitaDataGridViewTextBoxColumn.Name = "dataNascitaDataGridViewTextBoxColumn";
            this.dataNascitaDataGridViewTextBoxColumn.ReadOnly = true;
            this.dataNascitaDataGridViewTextBoxColumn.Width = 80;
            // 
            // emailDataGridViewTextBoxColumn
            // 
            this.emailDataGridViewTextBoxColumn.DataPropertyName = "Email";
            this.emailDataGridViewTextBoxColumn.HeaderText = "E-mail";
            this.emailDataGridViewTextBoxColumn.Name = "emailDataGridViewTextBoxColumn";
            this.emailDataGridViewTextBoxColumn.ReadOnly = true;
            this.emailDataGridViewTextBoxColumn.Visible = false;
            // 
            // codiceFiscaleDataGridViewTextBoxColumn
            // 
            this.codiceFiscaleDataGridViewTextBoxColumn.DataPropertyName = "CodiceFiscale";
            this.codiceFiscaleDataGridViewTextBoxColumn.HeaderText = "Codice Fiscale";
            this.codiceFiscaleDataGridViewTextBoxColumn.Name = "codiceFiscaleDataGridViewTextBoxColumn";
            this.codiceFiscaleDataGridViewTextBoxColumn.ReadOnly = true;
            this.codiceFiscaleDataGridViewTextBoxColumn.Width = 120;
            // 
            // nomeDataGridViewTextBoxColumn
            // 
            this.nomeDataGridViewTextBoxColumn.DataPropertyName = "Nome";
            this.nomeDataGridViewTextBoxColumn.HeaderText = "Nome";
            this.nomeDataGridViewTextBoxColumn.Name = "nomeDataGridViewTextBoxColumn";
            this.nomeDataGridViewTextBoxColumn.ReadOnly = true;
            this.nomeDataGridViewTextBoxColumn.Width = 140;
            // 
            // cognomeDataGridViewTextBoxColumn
            // 
            this.cognomeDataGridViewTextBoxColumn.DataPropertyName = "Cognome";
            this.cognomeDataGridViewTextBoxColumn.HeaderText = "Cognome";
            this.cognomeDataGridViewTextBoxColumn.Name = "cognomeDataGridViewTextBoxColumn";
            this.cognomeDataGridViewTextBoxColumn.ReadOnly = true;
            this.cognomeDataGridViewTextBoxColumn.Width = 150;
            // 
            // frmDisattivaPazienti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 384);
            this.Controls.Add(this.btnSelezionaTutto);
            this.Controls.Add(this.btnChiudi);
            this.Controls.Add(this.btnDisattiva);
            this.Controls.Add(this.grpb_patients);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDisattivaPazienti";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Disattiva Pazienti Revocati\\Deceduti";
            this.Shown += new System.EventHandler(this.frmDisattivaPazienti_Shown);
            this.grpb_patients.ResumeLayout(false);
            this.grpb_patients.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_pazienti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pazienteBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpb_patients;
        private System.Windows.Forms.DataGridView dgv_pazienti;
        private System.Windows.Forms.TextBox txt_nome;
        private System.Windows.Forms.Label lbl_nome;
        private System.Windows.Forms.TextBox txt_cognome;
        private System.Windows.Forms.Label lbl_cognome;
        private System.Windows.Forms.BindingSource pazienteBindingSource;
        private System.Windows.Forms.Button btnCerca;
        private System.Windows.Forms.Button btnDisattiva;
        private System.Windows.Forms.Button btnChiudi;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAppartenenzaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAppartenenzaProvinciaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAssistenzaCodiceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAssistenzaProvinciaDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button btnSelezionaTutto;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDecesso;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdMw;
        private System.Windows.Forms.DataGridViewTextBoxColumn Decesso;
        private System.Windows.Forms.DataGridViewTextBoxColumn iDTitolareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFTitolareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceRegionaleTitolareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceTesseraSanitariaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gruppoSanguignoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn rhDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn livelloPrivacyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cognomeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nomeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceFiscaleDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn emailDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mmgDataRevocaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn comuneNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceComuneNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn provinciaNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn residenzaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn domicilioDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sessoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mmgDataSceltaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cellulareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn telefonoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn linguaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn errorMessageDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isSSNDataGridViewCheckBoxColumn;
    }
}
