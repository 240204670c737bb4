namespace HealthBook
{
    partial class panelPendenze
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(panelPendenze));
            this.dataGridView_pendenze = new System.Windows.Forms.DataGridView();
            this.pendenzaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbFiltraMisure = new System.Windows.Forms.ComboBox();
            this.optInviatiDalMedico = new System.Windows.Forms.RadioButton();
            this.btnSelezionaTutto = new System.Windows.Forms.Button();
            this.optSoloNuovi = new System.Windows.Forms.RadioButton();
            this.optElencoCompleto = new System.Windows.Forms.RadioButton();
            this.grpb_dettaglio_pendenza = new System.Windows.Forms.GroupBox();
            this.btnInviaMessaggio = new System.Windows.Forms.Button();
            this.chkDaRitirareInStudio = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_accetta = new System.Windows.Forms.Button();
            this.btn_rifiuta = new System.Windows.Forms.Button();
            this.txt_risposta = new System.Windows.Forms.TextBox();
            this.txt_note = new System.Windows.Forms.TextBox();
            this.txt_messaggio = new System.Windows.Forms.TextBox();
            this.patientPendingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_pendenze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendenzaBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.grpb_dettaglio_pendenza.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patientPendingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView_pendenze
            // 
            this.dataGridView_pendenze.AllowUserToAddRows = false;
            this.dataGridView_pendenze.AllowUserToDeleteRows = false;
            this.dataGridView_pendenze.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_pendenze.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_pendenze.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_pendenze.MultiSelect = false;
            this.dataGridView_pendenze.Name = "dataGridView_pendenze";
            this.dataGridView_pendenze.ReadOnly = true;
            this.dataGridView_pendenze.RowHeadersVisible = false;
            this.dataGridView_pendenze.Size = new System.Drawing.Size(580, 333);
            this.dataGridView_pendenze.TabIndex = 7;
            this.dataGridView_pendenze.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_pendenze_CellContentClick);
            this.dataGridView_pendenze.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_pendenze_CellFormatting);
            this.dataGridView_pendenze.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_pendenze_CellPainting);
            this.dataGridView_pendenze.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_pendenze_ColumnHeaderMouseClick_1);
            this.dataGridView_pendenze.SelectionChanged += new System.EventHandler(this.dataGridView_pendenze_SelectionChanged);
            // 
            // pendenzaBindingSource
            // 
            this.pendenzaBindingSource.DataSource = typeof(MyHealthBook.Web.Api.Dto.PendingRequestsDto);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmbFiltraMisure);
            this.panel1.Controls.Add(this.optInviatiDalMedico);
            this.panel1.Controls.Add(this.btnSelezionaTutto);
            this.panel1.Controls.Add(this.optSoloNuovi);
            this.panel1.Controls.Add(this.optElencoCompleto);
            this.panel1.Controls.Add(this.grpb_dettaglio_pendenza);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 333);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(580, 187);
            this.panel1.TabIndex = 8;
            // 
            // cmbFiltraMisure
            // 
            this.cmbFiltraMisure.FormattingEnabled = true;
            this.cmbFiltraMisure.Location = new System.Drawing.Point(122, 6);
            this.cmbFiltraMisure.Name = "cmbFiltraMisure";
            this.cmbFiltraMisure.Size = new System.Drawing.Size(130, 21);
            this.cmbFiltraMisure.TabIndex = 39;
            this.cmbFiltraMisure.SelectedIndexChanged += new System.EventHandler(this.cmbFiltraMisure_SelectedIndexChanged);
            // 
            // optInviatiDalMedico
            // 
            this.optInviatiDalMedico.Location = new System.Drawing.Point(274, 6);
            this.optInviatiDalMedico.Name = "optInviatiDalMedico";
            this.optInviatiDalMedico.Size = new System.Drawing.Size(110, 19);
            this.optInviatiDalMedico.TabIndex = 20;
            this.optInviatiDalMedico.Text = "Inviati al paziente";
            this.optInviatiDalMedico.UseVisualStyleBackColor = true;
            this.optInviatiDalMedico.CheckedChanged += new System.EventHandler(this.optElenco_CheckedChanged);
            // 
            // btnSelezionaTutto
            // 
            this.btnSelezionaTutto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelezionaTutto.Location = new System.Drawing.Point(3, 5);
            this.btnSelezionaTutto.Name = "btnSelezionaTutto";
            this.btnSelezionaTutto.Size = new System.Drawing.Size(104, 21);
            this.btnSelezionaTutto.TabIndex = 19;
            this.btnSelezionaTutto.Text = "Seleziona Tutte";
            this.btnSelezionaTutto.UseVisualStyleBackColor = true;
            this.btnSelezionaTutto.Click += new System.EventHandler(this.btnSelezionaTutto_Click);
            // 
            // optSoloNuovi
            // 
            this.optSoloNuovi.AutoSize = true;
            this.optSoloNuovi.Checked = true;
            this.optSoloNuovi.Location = new System.Drawing.Point(499, 7);
            this.optSoloNuovi.Name = "optSoloNuovi";
            this.optSoloNuovi.Size = new System.Drawing.Size(68, 17);
            this.optSoloNuovi.TabIndex = 18;
            this.optSoloNuovi.TabStop = true;
            this.optSoloNuovi.Text = "Non Letti";
            this.optSoloNuovi.UseVisualStyleBackColor = true;
            this.optSoloNuovi.CheckedChanged += new System.EventHandler(this.optElenco_CheckedChanged);
            // 
            // optElencoCompleto
            // 
            this.optElencoCompleto.Location = new System.Drawing.Point(386, 7);
            this.optElencoCompleto.Name = "optElencoCompleto";
            this.optElencoCompleto.Size = new System.Drawing.Size(107, 17);
            this.optElencoCompleto.TabIndex = 17;
            this.optElencoCompleto.Text = "Elenco Completo";
            this.optElencoCompleto.UseVisualStyleBackColor = true;
            this.optElencoCompleto.CheckedChanged += new System.EventHandler(this.optElenco_CheckedChanged);
            // 
            // grpb_dettaglio_pendenza
            // 
            this.grpb_dettaglio_pendenza.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpb_dettaglio_pendenza.Controls.Add(this.btnInviaMessaggio);
            this.grpb_dettaglio_pendenza.Controls.Add(this.chkDaRitirareInStudio);
            this.grpb_dettaglio_pendenza.Controls.Add(this.label2);
            this.grpb_dettaglio_pendenza.Controls.Add(this.btn_accetta);
            this.grpb_dettaglio_pendenza.Controls.Add(this.btn_rifiuta);
            this.grpb_dettaglio_pendenza.Controls.Add(this.txt_risposta);
            this.grpb_dettaglio_pendenza.Controls.Add(this.txt_note);
            this.grpb_dettaglio_pendenza.Controls.Add(this.txt_messaggio);
            this.grpb_dettaglio_pendenza.Location = new System.Drawing.Point(0, 30);
            this.grpb_dettaglio_pendenza.Name = "grpb_dettaglio_pendenza";
            this.grpb_dettaglio_pendenza.Size = new System.Drawing.Size(580, 157);
            this.grpb_dettaglio_pendenza.TabIndex = 7;
            this.grpb_dettaglio_pendenza.TabStop = false;
            this.grpb_dettaglio_pendenza.Text = "Dettaglio Pendenza";
            // 
            // btnInviaMessaggio
            // 
            this.btnInviaMessaggio.Image = ((System.Drawing.Image)(resources.GetObject("btnInviaMessaggio.Image")));
            this.btnInviaMessaggio.Location = new System.Drawing.Point(344, 111);
            this.btnInviaMessaggio.Name = "btnInviaMessaggio";
            this.btnInviaMessaggio.Size = new System.Drawing.Size(73, 42);
            this.btnInviaMessaggio.TabIndex = 38;
            this.btnInviaMessaggio.UseVisualStyleBackColor = true;
            this.btnInviaMessaggio.Click += new System.EventHandler(this.btnInviaMessaggio_Click);
            this.btnInviaMessaggio.MouseHover += new System.EventHandler(this.btnInviaMessaggio_MouseHover);
            // 
            // chkDaRitirareInStudio
            // 
            this.chkDaRitirareInStudio.AutoSize = true;
            this.chkDaRitirareInStudio.BackColor = System.Drawing.SystemColors.Window;
            this.chkDaRitirareInStudio.Location = new System.Drawing.Point(274, 91);
            this.chkDaRitirareInStudio.Name = "chkDaRitirareInStudio";
            this.chkDaRitirareInStudio.Size = new System.Drawing.Size(169, 17);
            this.chkDaRitirareInStudio.TabIndex = 18;
            this.chkDaRitirareInStudio.Text = "DA RITIRARE ALLO STUDIO";
            this.chkDaRitirareInStudio.UseVisualStyleBackColor = false;
            this.chkDaRitirareInStudio.Visible = false;
            this.chkDaRitirareInStudio.MouseHover += new System.EventHandler(this.chkDaRitirareInStudio_MouseHover);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(271, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(164, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Messaggio da inviare al paziente:";
            // 
            // btn_accetta
            // 
            this.btn_accetta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_accetta.Image = global::HealthBook.Properties.Resources.ok;
            this.btn_accetta.Location = new System.Drawing.Point(423, 112);
            this.btn_accetta.Name = "btn_accetta";
            this.btn_accetta.Size = new System.Drawing.Size(73, 42);
            this.btn_accetta.TabIndex = 15;
            this.btn_accetta.UseVisualStyleBackColor = true;
            this.btn_accetta.Click += new System.EventHandler(this.btn_accetta_Click);
            this.btn_accetta.MouseHover += new System.EventHandler(this.btn_accetta_MouseHover);
            // 
            // btn_rifiuta
            // 
            this.btn_rifiuta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_rifiuta.Image = global::HealthBook.Properties.Resources.annulla;
            this.btn_rifiuta.Location = new System.Drawing.Point(502, 112);
            this.btn_rifiuta.Name = "btn_rifiuta";
            this.btn_rifiuta.Size = new System.Drawing.Size(73, 42);
            this.btn_rifiuta.TabIndex = 14;
            this.btn_rifiuta.UseVisualStyleBackColor = true;
            this.btn_rifiuta.Click += new System.EventHandler(this.btn_rifiuta_Click);
            this.btn_rifiuta.MouseHover += new System.EventHandler(this.btn_rifiuta_MouseHover);
            // 
            // txt_risposta
            // 
            this.txt_risposta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.txt_risposta.Location = new System.Drawing.Point(270, 34);
            this.txt_risposta.MaxLength = 200;
            this.txt_risposta.Multiline = true;
            this.txt_risposta.Name = "txt_risposta";
            this.txt_risposta.Size = new System.Drawing.Size(305, 74);
            this.txt_risposta.TabIndex = 12;
            this.txt_risposta.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_risposta_KeyPress);
            // 
            // txt_note
            // 
            this.txt_note.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txt_note.Location = new System.Drawing.Point(8, 111);
            this.txt_note.Multiline = true;
            this.txt_note.Name = "txt_note";
            this.txt_note.ReadOnly = true;
            this.txt_note.Size = new System.Drawing.Size(244, 37);
            this.txt_note.TabIndex = 8;
            // 
            // txt_messaggio
            // 
            this.txt_messaggio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.txt_messaggio.Location = new System.Drawing.Point(8, 19);
            this.txt_messaggio.Multiline = true;
            this.txt_messaggio.Name = "txt_messaggio";
            this.txt_messaggio.ReadOnly = true;
            this.txt_messaggio.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_messaggio.Size = new System.Drawing.Size(260, 89);
            this.txt_messaggio.TabIndex = 7;
            // 
            // patientPendingSource
            // 
            this.patientPendingSource.DataSource = typeof(HealthBook.panelPendenze);
            // 
            // panelPendenze
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView_pendenze);
            this.Controls.Add(this.panel1);
            this.Name = "panelPendenze";
            this.Size = new System.Drawing.Size(580, 520);
            this.Load += new System.EventHandler(this.panelPendenze_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_pendenze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendenzaBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpb_dettaglio_pendenza.ResumeLayout(false);
            this.grpb_dettaglio_pendenza.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patientPendingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView dataGridView_pendenze;
        private System.Windows.Forms.BindingSource pendenzaBindingSource;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox grpb_dettaglio_pendenza;
        private System.Windows.Forms.Button btn_accetta;
        private System.Windows.Forms.Button btn_rifiuta;
        private System.Windows.Forms.TextBox txt_risposta;
        private System.Windows.Forms.TextBox txt_note;
        private System.Windows.Forms.TextBox txt_messaggio;
        private System.Windows.Forms.RadioButton optSoloNuovi;
        private System.Windows.Forms.RadioButton optElencoCompleto;
        private System.Windows.Forms.BindingSource patientPendingSource;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkDaRitirareInStudio;
        private System.Windows.Forms.Button btnSelezionaTutto;
        private System.Windows.Forms.Button btnInviaMessaggio;
        private System.Windows.Forms.RadioButton optInviatiDalMedico;
        private System.Windows.Forms.ComboBox cmbFiltraMisure;
    }
}
