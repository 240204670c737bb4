namespace MilleECG
{
    partial class frmCentraleDiRefertazione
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCentraleDiRefertazione));
            this.lblReq = new System.Windows.Forms.Label();
            this.btnInvia = new System.Windows.Forms.Button();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.cmbCentrali = new System.Windows.Forms.ComboBox();
            this.txtTerapia = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPIVA = new System.Windows.Forms.TextBox();
            this.lblPIVA = new System.Windows.Forms.Label();
            this.txtMotivo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAnamnesi = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.lblPIvaCoop = new System.Windows.Forms.Label();
            this.txtPIVACoop = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblReq
            // 
            this.lblReq.Font = new System.Drawing.Font("Arial", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReq.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblReq.Location = new System.Drawing.Point(19, 60);
            this.lblReq.MinimumSize = new System.Drawing.Size(380, 0);
            this.lblReq.Name = "lblReq";
            this.lblReq.Size = new System.Drawing.Size(479, 31);
            this.lblReq.TabIndex = 39;
            this.lblReq.Text = "Scegli la Centrale di refertazione alla quale sottomettere il rapporto per la valutazione:";
            this.lblReq.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnInvia
            // 
            this.btnInvia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInvia.ForeColor = System.Drawing.Color.Black;
            this.btnInvia.Location = new System.Drawing.Point(352, 464);
            this.btnInvia.Name = "btnInvia";
            this.btnInvia.Size = new System.Drawing.Size(75, 23);
            this.btnInvia.TabIndex = 41;
            this.btnInvia.Text = "Invia";
            this.btnInvia.UseVisualStyleBackColor = true;
            this.btnInvia.Click += new System.EventHandler(this.btnInvia_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnulla.Location = new System.Drawing.Point(433, 464);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
            this.btnAnnulla.TabIndex = 42;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // cmbCentrali
            // 
            this.cmbCentrali.BackColor = System.Drawing.Color.Aquamarine;
            this.cmbCentrali.FormattingEnabled = true;
            this.cmbCentrali.Items.AddRange(new object[] {
            "GoVisit",
            "Medea h24"});
            this.cmbCentrali.Location = new System.Drawing.Point(19, 88);
            this.cmbCentrali.Name = "cmbCentrali";
            this.cmbCentrali.Size = new System.Drawing.Size(323, 21);
            this.cmbCentrali.TabIndex = 43;
            // 
            // txtTerapia
            // 
            this.txtTerapia.BackColor = System.Drawing.SystemColors.Window;
            this.txtTerapia.Location = new System.Drawing.Point(19, 139);
            this.txtTerapia.MaxLength = 100;
            this.txtTerapia.Multiline = true;
            this.txtTerapia.Name = "txtTerapia";
            this.txtTerapia.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTerapia.Size = new System.Drawing.Size(489, 52);
            this.txtTerapia.TabIndex = 47;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(19, 123);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(336, 13);
            this.label10.TabIndex = 46;
            this.label10.Text = "Informazioni relative alla terapia farmacologica eventualmente in corso";
            // 
            // txtPIVA
            // 
            this.txtPIVA.BackColor = System.Drawing.Color.Aquamarine;
            this.txtPIVA.Location = new System.Drawing.Point(79, 12);
            this.txtPIVA.MaxLength = 11;
            this.txtPIVA.Name = "txtPIVA";
            this.txtPIVA.Size = new System.Drawing.Size(263, 20);
            this.txtPIVA.TabIndex = 45;
            this.txtPIVA.Text = "12345";
            // 
            // lblPIVA
            // 
            this.lblPIVA.AutoSize = true;
            this.lblPIVA.BackColor = System.Drawing.Color.Transparent;
            this.lblPIVA.Location = new System.Drawing.Point(19, 15);
            this.lblPIVA.Name = "lblPIVA";
            this.lblPIVA.Size = new System.Drawing.Size(57, 13);
            this.lblPIVA.TabIndex = 44;
            this.lblPIVA.Text = "Partita IVA";
            // 
            // txtMotivo
            // 
            this.txtMotivo.BackColor = System.Drawing.SystemColors.Window;
            this.txtMotivo.Location = new System.Drawing.Point(19, 222);
            this.txtMotivo.MaxLength = 100;
            this.txtMotivo.Multiline = true;
            this.txtMotivo.Name = "txtMotivo";
            this.txtMotivo.Size = new System.Drawing.Size(489, 52);
            this.txtMotivo.TabIndex = 51;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(19, 202);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 13);
            this.label1.TabIndex = 50;
            this.label1.Text = "Motivo della richiesta di refertazione";
            // 
            // txtAnamnesi
            // 
            this.txtAnamnesi.BackColor = System.Drawing.SystemColors.Window;
            this.txtAnamnesi.Location = new System.Drawing.Point(19, 305);
            this.txtAnamnesi.MaxLength = 100;
            this.txtAnamnesi.Multiline = true;
            this.txtAnamnesi.Name = "txtAnamnesi";
            this.txtAnamnesi.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAnamnesi.Size = new System.Drawing.Size(489, 52);
            this.txtAnamnesi.TabIndex = 53;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(19, 286);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 52;
            this.label2.Text = "Anamnesi del paziente";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(19, 373);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(198, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "Note aggiuntive da allegare alla richiesta";
            // 
            // txtNote
            // 
            this.txtNote.BackColor = System.Drawing.SystemColors.Window;
            this.txtNote.Location = new System.Drawing.Point(19, 388);
            this.txtNote.MaxLength = 100;
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(489, 52);
            this.txtNote.TabIndex = 53;
            // 
            // lblPIvaCoop
            // 
            this.lblPIvaCoop.AutoSize = true;
            this.lblPIvaCoop.BackColor = System.Drawing.Color.Transparent;
            this.lblPIvaCoop.Location = new System.Drawing.Point(19, 41);
            this.lblPIvaCoop.Name = "lblPIvaCoop";
            this.lblPIvaCoop.Size = new System.Drawing.Size(117, 13);
            this.lblPIvaCoop.TabIndex = 56;
            this.lblPIvaCoop.Text = "Partita IVA Cooperativa";
            // 
            // txtPIVACoop
            // 
            this.txtPIVACoop.BackColor = System.Drawing.Color.White;
            this.txtPIVACoop.Location = new System.Drawing.Point(142, 38);
            this.txtPIVACoop.MaxLength = 11;
            this.txtPIVACoop.Name = "txtPIVACoop";
            this.txtPIVACoop.Size = new System.Drawing.Size(200, 20);
            this.txtPIVACoop.TabIndex = 57;
            this.txtPIVACoop.Text = "12345678901";
            // 
            // frmCentraleDiRefertazione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 499);
            this.Controls.Add(this.lblPIvaCoop);
            this.Controls.Add(this.txtPIVACoop);
            this.Controls.Add(this.lblPIVA);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtAnamnesi);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMotivo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTerapia);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtPIVA);
            this.Controls.Add(this.cmbCentrali);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnInvia);
            this.Controls.Add(this.lblReq);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCentraleDiRefertazione";
            this.Text = "ECG - GIMA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCentraleDiRefertazione_FormClosing);
            this.Load += new System.EventHandler(this.frmCentraleDiRefertazione_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblReq;
        private System.Windows.Forms.Button btnInvia;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.ComboBox cmbCentrali;
        private System.Windows.Forms.TextBox txtTerapia;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtPIVA;
        private System.Windows.Forms.Label lblPIVA;
        private System.Windows.Forms.TextBox txtMotivo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAnamnesi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtNote;
        private System.Windows.Forms.Label lblPIvaCoop;
        private System.Windows.Forms.TextBox txtPIVACoop;
    }
}
