namespace MilleACN
{
    partial class frmEsentiPerReddito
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbTitolariCredenziali = new System.Windows.Forms.ComboBox();
            this.btnStampa = new System.Windows.Forms.Button();
            this.btnEsci = new System.Windows.Forms.Button();
            this.gbSconosciuti = new System.Windows.Forms.GroupBox();
            this.chkSoloErrori = new System.Windows.Forms.CheckBox();
            this.lblOperazioneInCorso = new System.Windows.Forms.Label();
            this.lvEsenti = new System.Windows.Forms.ListView();
            this.cbSoloSconosciuti = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnImporta = new System.Windows.Forms.Button();
            this.lDescrizione = new System.Windows.Forms.Label();
            this.pbElaborazione = new System.Windows.Forms.ProgressBar();
            this.panel1.SuspendLayout();
            this.gbSconosciuti.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.cmbTitolariCredenziali);
            this.panel1.Controls.Add(this.btnStampa);
            this.panel1.Controls.Add(this.btnEsci);
            this.panel1.Controls.Add(this.gbSconosciuti);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnImporta);
            this.panel1.Controls.Add(this.lDescrizione);
            this.panel1.Controls.Add(this.pbElaborazione);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(732, 455);
            this.panel1.TabIndex = 0;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 14);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(45, 13);
            this.label17.TabIndex = 37;
            this.label17.Text = "Titolare:";
            // 
            // cmbTitolariCredenziali
            // 
            this.cmbTitolariCredenziali.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTitolariCredenziali.Location = new System.Drawing.Point(57, 11);
            this.cmbTitolariCredenziali.Name = "cmbTitolariCredenziali";
            this.cmbTitolariCredenziali.Size = new System.Drawing.Size(187, 21);
            this.cmbTitolariCredenziali.TabIndex = 36;
            // 
            // btnStampa
            // 
            this.btnStampa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStampa.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnStampa.Location = new System.Drawing.Point(10, 420);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(75, 23);
            this.btnStampa.TabIndex = 35;
            this.btnStampa.Text = "Stampa";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // btnEsci
            // 
            this.btnEsci.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEsci.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnEsci.Location = new System.Drawing.Point(646, 420);
            this.btnEsci.Name = "btnEsci";
            this.btnEsci.Size = new System.Drawing.Size(75, 23);
            this.btnEsci.TabIndex = 34;
            this.btnEsci.Text = "Chiudi";
            this.btnEsci.UseVisualStyleBackColor = true;
            this.btnEsci.Click += new System.EventHandler(this.btnEsci_Click);
            // 
            // gbSconosciuti
            // 
            this.gbSconosciuti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSconosciuti.Controls.Add(this.chkSoloErrori);
            this.gbSconosciuti.Controls.Add(this.lblOperazioneInCorso);
            this.gbSconosciuti.Controls.Add(this.lvEsenti);
            this.gbSconosciuti.Controls.Add(this.cbSoloSconosciuti);
            this.gbSconosciuti.Location = new System.Drawing.Point(10, 86);
            this.gbSconosciuti.Name = "gbSconosciuti";
            this.gbSconosciuti.Size = new System.Drawing.Size(711, 328);
            this.gbSconosciuti.TabIndex = 33;
            this.gbSconosciuti.TabStop = false;
            this.gbSconosciuti.Text = "Elenco Pazienti";
            // 
            // chkSoloErrori
            // 
            this.chkSoloErrori.AutoSize = true;
            this.chkSoloErrori.Location = new System.Drawing.Point(171, 19);
            this.chkSoloErrori.Name = "chkSoloErrori";
            this.chkSoloErrori.Size = new System.Drawing.Size(279, 17);
            this.chkSoloErrori.TabIndex = 3;
            this.chkSoloErrori.Text = "Visualizza Solo Esenzioni non importate correttamente";
            this.chkSoloErrori.UseVisualStyleBackColor = true;
            this.chkSoloErrori.CheckedChanged += new System.EventHandler(this.chkSoloErrori_CheckedChanged);
            // 
            // lblOperazioneInCorso
            // 
            this.lblOperazioneInCorso.AutoSize = true;
            this.lblOperazioneInCorso.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblOperazioneInCorso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperazioneInCorso.ForeColor = System.Drawing.Color.Blue;
            this.lblOperazioneInCorso.Location = new System.Drawing.Point(47, 70);
            this.lblOperazioneInCorso.Name = "lblOperazioneInCorso";
            this.lblOperazioneInCorso.Size = new System.Drawing.Size(612, 18);
            this.lblOperazioneInCorso.TabIndex = 2;
            this.lblOperazioneInCorso.Text = "ATTENZIONE: Durante l'importazione delle esenzioni non è possibile utilizzare Millewin";
            // 
            // lvEsenti
            // 
            this.lvEsenti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvEsenti.Location = new System.Drawing.Point(11, 42);
            this.lvEsenti.Name = "lvEsenti";
            this.lvEsenti.Size = new System.Drawing.Size(694, 280);
            this.lvEsenti.TabIndex = 1;
            this.lvEsenti.UseCompatibleStateImageBehavior = false;
            // 
            // cbSoloSconosciuti
            // 
            this.cbSoloSconosciuti.AutoSize = true;
            this.cbSoloSconosciuti.Location = new System.Drawing.Point(11, 19);
            this.cbSoloSconosciuti.Name = "cbSoloSconosciuti";
            this.cbSoloSconosciuti.Size = new System.Drawing.Size(154, 17);
            this.cbSoloSconosciuti.TabIndex = 0;
            this.cbSoloSconosciuti.Text = "Visualizza Solo Sconosciuti";
            this.cbSoloSconosciuti.UseVisualStyleBackColor = true;
            this.cbSoloSconosciuti.CheckedChanged += new System.EventHandler(this.cbSoloSconosciuti_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(8, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(629, 13);
            this.label2.TabIndex = 32;
            this.label2.Text = "ATTENZIONE: Prima di procedere all'importazione delle esenzioni si consiglia di effettuare un backup dei dati";
            // 
            // btnImporta
            // 
            this.btnImporta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImporta.Location = new System.Drawing.Point(647, 9);
            this.btnImporta.Name = "btnImporta";
            this.btnImporta.Size = new System.Drawing.Size(75, 23);
            this.btnImporta.TabIndex = 31;
            this.btnImporta.Text = "Importa";
            this.btnImporta.UseVisualStyleBackColor = true;
            this.btnImporta.Click += new System.EventHandler(this.btnImporta_Click);
            // 
            // lDescrizione
            // 
            this.lDescrizione.AutoSize = true;
            this.lDescrizione.Location = new System.Drawing.Point(10, 35);
            this.lDescrizione.Name = "lDescrizione";
            this.lDescrizione.Size = new System.Drawing.Size(64, 13);
            this.lDescrizione.TabIndex = 1;
            this.lDescrizione.Text = "lDescrizione";
            // 
            // pbElaborazione
            // 
            this.pbElaborazione.Location = new System.Drawing.Point(11, 50);
            this.pbElaborazione.Name = "pbElaborazione";
            this.pbElaborazione.Size = new System.Drawing.Size(527, 13);
            this.pbElaborazione.TabIndex = 0;
            // 
            // frmEsentiPerReddito
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 456);
            this.Controls.Add(this.panel1);
            this.Name = "frmEsentiPerReddito";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scarica Esenzioni per Reddito";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEsentiPerReddito_FormClosing);
            this.Load += new System.EventHandler(this.frmEsentiPerReddito_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbSconosciuti.ResumeLayout(false);
            this.gbSconosciuti.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lDescrizione;
        private System.Windows.Forms.ProgressBar pbElaborazione;
        private System.Windows.Forms.GroupBox gbSconosciuti;
        private System.Windows.Forms.ListView lvEsenti;
        private System.Windows.Forms.CheckBox cbSoloSconosciuti;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnImporta;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.Button btnEsci;
        private System.Windows.Forms.Label lblOperazioneInCorso;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cmbTitolariCredenziali;
        private System.Windows.Forms.CheckBox chkSoloErrori;
    }
}
