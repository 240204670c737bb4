namespace ControlManager
{
    partial class frmCercaPaziente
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

        private static void SetupColumn(System.Windows.Forms.DataGridViewTextBoxColumn column, string property, string name)
        {
            column.DataPropertyName = property;
            column.HeaderText = property;
            column.Name = name;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pazienteBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgv_pazienti = new System.Windows.Forms.DataGridView();
            this.cognome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codice_fiscale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nascita = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codiceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codicefiscaleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cognomeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comunedinascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codicecomunenascDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.decessoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.externalcodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oradecessoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.provincianascitaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sessoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.titoloDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacmorteDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacodmorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paconvenzioneDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pareligioDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacodlinguaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prvautorizzDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prvnotaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cognomesposataDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pamediDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paindDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacitDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacitcodiceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacapDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paproDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patelDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paistrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pauslDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pauslcodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.painvcivDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.painvgueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.painvlavDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pasermilDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.painiDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paflashDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pascivDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.padsceltaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.padrevocaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codfamDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comuresidDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residcodiceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residcapDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residindiDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.refer1nomecognDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.refer1indirizzoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.refer1telefonoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.emailDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residproDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residcivicoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.domicivicoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.telcellDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.motivorevocaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.revocaosospDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pauslproDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pausldistrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appuslDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appuslproDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appusldistrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cognomeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pazienteBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_pazienti)).BeginInit();
            this.SuspendLayout();
            // 
            // pazienteBindingSource
            // 
            this.pazienteBindingSource.DataSource = typeof(MilleBridge.DBModel.pazienti_nos02);
            // 
            // dgv_pazienti
            // 
            this.dgv_pazienti.AllowUserToAddRows = false;
            this.dgv_pazienti.AllowUserToDeleteRows = false;
            this.dgv_pazienti.AllowUserToOrderColumns = true;
            this.dgv_pazienti.AutoGenerateColumns = false;
            this.dgv_pazienti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_pazienti.ColumnHeadersVisible = false;
            this.dgv_pazienti.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.cognome,
                this.nome,
                this.codice_fiscale,
                this.nascita,
                this.codiceDataGridViewTextBoxColumn,
                this.codicefiscaleDataGridViewTextBoxColumn,
                this.cognomeDataGridViewTextBoxColumn1,
                this.comunedinascitaDataGridViewTextBoxColumn,
                this.codicecomunenascDataGridViewTextBoxColumn,
                this.decessoDataGridViewTextBoxColumn,
                this.externalcodeDataGridViewTextBoxColumn,
                this.nascitaDataGridViewTextBoxColumn,
                this.nomeDataGridViewTextBoxColumn1,
                this.oradecessoDataGridViewTextBoxColumn,
                this.provincianascitaDataGridViewTextBoxColumn,
                this.sessoDataGridViewTextBoxColumn,
                this.titoloDataGridViewTextBoxColumn,
                this.pacmorteDataGridViewTextBoxColumn,
                this.pacodmorDataGridViewTextBoxColumn,
                this.paconvenzioneDataGridViewTextBoxColumn,
                this.pareligioDataGridViewTextBoxColumn,
                this.pacodlinguaDataGridViewTextBoxColumn,
                this.prvautorizzDataGridViewTextBoxColumn,
                this.prvnotaDataGridViewTextBoxColumn,
                this.cognomesposataDataGridViewTextBoxColumn,
                this.pamediDataGridViewTextBoxColumn,
                this.paindDataGridViewTextBoxColumn,
                this.pacitDataGridViewTextBoxColumn,
                this.pacitcodiceDataGridViewTextBoxColumn,
                this.pacapDataGridViewTextBoxColumn,
                this.paproDataGridViewTextBoxColumn,
                this.patelDataGridViewTextBoxColumn,
                this.paistrDataGridViewTextBoxColumn,
                this.pauslDataGridViewTextBoxColumn,
                this.pauslcodeDataGridViewTextBoxColumn,
                this.painvcivDataGridViewTextBoxColumn,
                this.painvgueDataGridViewTextBoxColumn,
                this.painvlavDataGridViewTextBoxColumn,
                this.pasermilDataGridViewTextBoxColumn,
                this.painiDataGridViewTextBoxColumn,
                this.paflashDataGridViewTextBoxColumn,
                this.pascivDataGridViewTextBoxColumn,
                this.padsceltaDataGridViewTextBoxColumn,
                this.padrevocaDataGridViewTextBoxColumn,
                this.codfamDataGridViewTextBoxColumn,
                this.comuresidDataGridViewTextBoxColumn,
                this.residcodiceDataGridViewTextBoxColumn,
                this.residcapDataGridViewTextBoxColumn,
                this.residindiDataGridViewTextBoxColumn,
                this.refer1nomecognDataGridViewTextBoxColumn,
                this.refer1indirizzoDataGridViewTextBoxColumn,
                this.refer1telefonoDataGridViewTextBoxColumn,
                this.emailDataGridViewTextBoxColumn,
                this.residproDataGridViewTextBoxColumn,
                this.residcivicoDataGridViewTextBoxColumn,
                this.domicivicoDataGridViewTextBoxColumn,
                this.telcellDataGridViewTextBoxColumn,
                this.motivorevocaDataGridViewTextBoxColumn,
                this.revocaosospDataGridViewTextBoxColumn,
                this.pauslproDataGridViewTextBoxColumn,
                this.pausldistrDataGridViewTextBoxColumn,
                this.appuslDataGridViewTextBoxColumn,
                this.appuslproDataGridViewTextBoxColumn,
                this.appusldistrDataGridViewTextBoxColumn});
            this.dgv_pazienti.DataSource = this.pazienteBindingSource;
            this.dgv_pazienti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_pazienti.Location = new System.Drawing.Point(0, 0);
            this.dgv_pazienti.MultiSelect = false;
            this.dgv_pazienti.Name = "dgv_pazienti";
            this.dgv_pazienti.RowHeadersVisible = false;
            this.dgv_pazienti.Size = new System.Drawing.Size(593, 154);
            this.dgv_pazienti.TabIndex = 5;
            this.dgv_pazienti.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_pazienti_CellDoubleClick);
            // 
            // columns
            // 
            SetupColumn(this.cognome, "cognome", "cognome");
            SetupColumn(this.nome, "nome", "nome");
            SetupColumn(this.codice_fiscale, "codice_fiscale", "codice_fiscale");
            SetupColumn(this.nascita, "nascita", "nascita");
            SetupColumn(this.codiceDataGridViewTextBoxColumn, "codice", "codiceDataGridViewTextBoxColumn");
            SetupColumn(this.codicefiscaleDataGridViewTextBoxColumn, "codice_fiscale", "codicefiscaleDataGridViewTextBoxColumn");
            SetupColumn(this.cognomeDataGridViewTextBoxColumn1, "cognome", "cognomeDataGridViewTextBoxColumn1");
            SetupColumn(this.comunedinascitaDataGridViewTextBoxColumn, "comune_di_nascita", "comunedinascitaDataGridViewTextBoxColumn");
            SetupColumn(this.codicecomunenascDataGridViewTextBoxColumn, "codice_comune_nasc", "codicecomunenascDataGridViewTextBoxColumn");
            SetupColumn(this.decessoDataGridViewTextBoxColumn, "decesso", "decessoDataGridViewTextBoxColumn");
            SetupColumn(this.externalcodeDataGridViewTextBoxColumn, "external_code", "externalcodeDataGridViewTextBoxColumn");
            SetupColumn(this.nascitaDataGridViewTextBoxColumn, "nascita", "nascitaDataGridViewTextBoxColumn");
            SetupColumn(this.nomeDataGridViewTextBoxColumn1, "nome", "nomeDataGridViewTextBoxColumn1");
            SetupColumn(this.oradecessoDataGridViewTextBoxColumn, "ora_decesso", "oradecessoDataGridViewTextBoxColumn");
            SetupColumn(this.provincianascitaDataGridViewTextBoxColumn, "provincia_nascita", "provincianascitaDataGridViewTextBoxColumn");
            SetupColumn(this.sessoDataGridViewTextBoxColumn, "sesso", "sessoDataGridViewTextBoxColumn");
            SetupColumn(this.titoloDataGridViewTextBoxColumn, "titolo", "titoloDataGridViewTextBoxColumn");
            SetupColumn(this.pacmorteDataGridViewTextBoxColumn, "pa_cmorte", "pacmorteDataGridViewTextBoxColumn");
            SetupColumn(this.pacodmorDataGridViewTextBoxColumn, "pa_codmor", "pacodmorDataGridViewTextBoxColumn");
            SetupColumn(this.paconvenzioneDataGridViewTextBoxColumn, "pa_convenzione", "paconvenzioneDataGridViewTextBoxColumn");
            SetupColumn(this.pareligioDataGridViewTextBoxColumn, "pa_religio", "pareligioDataGridViewTextBoxColumn");
            SetupColumn(this.pacodlinguaDataGridViewTextBoxColumn, "pa_cod_lingua", "pacodlinguaDataGridViewTextBoxColumn");
            SetupColumn(this.prvautorizzDataGridViewTextBoxColumn, "prv_autorizz", "prvautorizzDataGridViewTextBoxColumn");
            SetupColumn(this.prvnotaDataGridViewTextBoxColumn, "prv_nota", "prvnotaDataGridViewTextBoxColumn");
            SetupColumn(this.cognomesposataDataGridViewTextBoxColumn, "cognome_sposata", "cognomesposataDataGridViewTextBoxColumn");
            SetupColumn(this.pamediDataGridViewTextBoxColumn, "pa_medi", "pamediDataGridViewTextBoxColumn");
            SetupColumn(this.paindDataGridViewTextBoxColumn, "pa_ind", "paindDataGridViewTextBoxColumn");
            SetupColumn(this.pacitDataGridViewTextBoxColumn, "pa_cit", "pacitDataGridViewTextBoxColumn");
            SetupColumn(this.pacitcodiceDataGridViewTextBoxColumn, "pa_cit_codice", "pacitcodiceDataGridViewTextBoxColumn");
            SetupColumn(this.pacapDataGridViewTextBoxColumn, "pa_cap", "pacapDataGridViewTextBoxColumn");
            SetupColumn(this.paproDataGridViewTextBoxColumn, "pa_pro", "paproDataGridViewTextBoxColumn");
            SetupColumn(this.patelDataGridViewTextBoxColumn, "pa_tel", "patelDataGridViewTextBoxColumn");
            SetupColumn(this.paistrDataGridViewTextBoxColumn, "pa_istr", "paistrDataGridViewTextBoxColumn");
            SetupColumn(this.pauslDataGridViewTextBoxColumn, "pa_usl", "pauslDataGridViewTextBoxColumn");
            SetupColumn(this.pauslcodeDataGridViewTextBoxColumn, "pa_uslcode", "pauslcodeDataGridViewTextBoxColumn");
            SetupColumn(this.painvcivDataGridViewTextBoxColumn, "pa_invciv", "painvcivDataGridViewTextBoxColumn");
            SetupColumn(this.painvgueDataGridViewTextBoxColumn, "pa_invgue", "painvgueDataGridViewTextBoxColumn");
            SetupColumn(this.painvlavDataGridViewTextBoxColumn, "pa_invlav", "painvlavDataGridViewTextBoxColumn");
            SetupColumn(this.pasermilDataGridViewTextBoxColumn, "pa_sermil", "pasermilDataGridViewTextBoxColumn");
            SetupColumn(this.painiDataGridViewTextBoxColumn, "pa_ini", "painiDataGridViewTextBoxColumn");
            SetupColumn(this.paflashDataGridViewTextBoxColumn, "pa_flash", "paflashDataGridViewTextBoxColumn");
            SetupColumn(this.pascivDataGridViewTextBoxColumn, "pa_sciv", "pascivDataGridViewTextBoxColumn");
            SetupColumn(this.padsceltaDataGridViewTextBoxColumn, "pa_dscelta", "padsceltaDataGridViewTextBoxColumn");
            SetupColumn(this.padrevocaDataGridViewTextBoxColumn, "pa_drevoca", "padrevocaDataGridViewTextBoxColumn");
            SetupColumn(this.codfamDataGridViewTextBoxColumn, "cod_fam", "codfamDataGridViewTextBoxColumn");
            SetupColumn(this.comuresidDataGridViewTextBoxColumn, "comu_resid", "comuresidDataGridViewTextBoxColumn");
            SetupColumn(this.residcodiceDataGridViewTextBoxColumn, "resid_codice", "residcodiceDataGridViewTextBoxColumn");
            SetupColumn(this.residcapDataGridViewTextBoxColumn, "resid_cap", "residcapDataGridViewTextBoxColumn");
            SetupColumn(this.residindiDataGridViewTextBoxColumn, "resid_indi", "residindiDataGridViewTextBoxColumn");
            SetupColumn(this.refer1nomecognDataGridViewTextBoxColumn, "refer_1_nome_cogn", "refer1nomecognDataGridViewTextBoxColumn");
            SetupColumn(this.refer1indirizzoDataGridViewTextBoxColumn, "refer_1_indirizzo", "refer1indirizzoDataGridViewTextBoxColumn");
            SetupColumn(this.refer1telefonoDataGridViewTextBoxColumn, "refer_1_telefono", "refer1telefonoDataGridViewTextBoxColumn");
            SetupColumn(this.emailDataGridViewTextBoxColumn, "email", "emailDataGridViewTextBoxColumn");
            SetupColumn(this.residproDataGridViewTextBoxColumn, "resid_pro", "residproDataGridViewTextBoxColumn");
            SetupColumn(this.residcivicoDataGridViewTextBoxColumn, "resid_civico", "residcivicoDataGridViewTextBoxColumn");
            SetupColumn(this.domicivicoDataGridViewTextBoxColumn, "domi_civico", "domicivicoDataGridViewTextBoxColumn");
            SetupColumn(this.telcellDataGridViewTextBoxColumn, "tel_cell", "telcellDataGridViewTextBoxColumn");
            SetupColumn(this.motivorevocaDataGridViewTextBoxColumn, "motivo_revoca", "motivorevocaDataGridViewTextBoxColumn");
            SetupColumn(this.revocaosospDataGridViewTextBoxColumn, "revoca_o_sosp", "revocaosospDataGridViewTextBoxColumn");
            SetupColumn(this.pauslproDataGridViewTextBoxColumn, "pa_usl_pro", "pauslproDataGridViewTextBoxColumn");
            SetupColumn(this.pausldistrDataGridViewTextBoxColumn, "pa_usl_distr", "pausldistrDataGridViewTextBoxColumn");
            SetupColumn(this.appuslDataGridViewTextBoxColumn, "app_usl", "appuslDataGridViewTextBoxColumn");
            SetupColumn(this.appuslproDataGridViewTextBoxColumn, "app_usl_pro", "appuslproDataGridViewTextBoxColumn");
            SetupColumn(this.appusldistrDataGridViewTextBoxColumn, "app_usl_distr", "appusldistrDataGridViewTextBoxColumn");
            // 
            // Selected
            // 
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            this.Selected.Visible = false;
            this.Selected.Width = 30;
            SetupColumn(this.cognomeDataGridViewTextBoxColumn, "cognome", "cognomeDataGridViewTextBoxColumn");
            SetupColumn(this.nomeDataGridViewTextBoxColumn, "nome", "nomeDataGridViewTextBoxColumn");
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(572, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(21, 21);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "X";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(70, 138);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "(fare doppio click su paziente da scaricare)";
            // 
            // frmCercaPaziente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 154);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgv_pazienti);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCercaPaziente";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trova Paziente";
            this.Activated += new System.EventHandler(this.frmCercaPaziente_Activated);
            this.Shown += new System.EventHandler(this.frmArruolaPaziente_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pazienteBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_pazienti)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.BindingSource pazienteBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAppartenenzaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAppartenenzaProvinciaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAssistenzaCodiceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aslAssistenzaProvinciaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridView dgv_pazienti;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iDTitolareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFTitolareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceRegionaleTitolareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceFiscaleDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn comuneNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceComuneNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn provinciaNascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn residenzaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn domicilioDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceTesseraSanitariaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gruppoSanguignoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn rhDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mmgDataSceltaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mmgDataRevocaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cellulareDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn telefonoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn livelloPrivacyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn linguaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn errorMessageDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isSSNDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn cognomeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nomeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cognome;
        private System.Windows.Forms.DataGridViewTextBoxColumn nome;
        private System.Windows.Forms.DataGridViewTextBoxColumn codice_fiscale;
        private System.Windows.Forms.DataGridViewTextBoxColumn nascita;
        private System.Windows.Forms.DataGridViewTextBoxColumn codiceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codicefiscaleDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cognomeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn comunedinascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codicecomunenascDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn decessoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn externalcodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nomeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn oradecessoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn provincianascitaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sessoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn titoloDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacmorteDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacodmorDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paconvenzioneDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pareligioDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacodlinguaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn prvautorizzDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn prvnotaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cognomesposataDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pamediDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paindDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacitDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacitcodiceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacapDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paproDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn patelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paistrDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pauslDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pauslcodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn painvcivDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn painvgueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn painvlavDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pasermilDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn painiDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paflashDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pascivDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn padsceltaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn padrevocaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codfamDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn comuresidDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn residcodiceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn residcapDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn residindiDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn refer1nomecognDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn refer1indirizzoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn refer1telefonoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn emailDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn residproDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn residcivicoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn domicivicoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn telcellDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn motivorevocaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn revocaosospDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pauslproDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pausldistrDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn appuslDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn appuslproDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn appusldistrDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label1;
    }
}
