namespace MilleECG
{
    partial class frmGIMA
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGIMA));
            this.picQRCode = new System.Windows.Forms.PictureBox();
            this.lblReq = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnContinua = new System.Windows.Forms.Button();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.lblPIVA = new System.Windows.Forms.Label();
            this.btnSalvaIVA = new System.Windows.Forms.Button();
            this.lblAlertPartitaIVA = new System.Windows.Forms.Label();
            this.txtPIVA = new System.Windows.Forms.TextBox();
            this.lblPIvaCoop = new System.Windows.Forms.Label();
            this.btnSalvaPIVACoop = new System.Windows.Forms.Button();
            this.lblAlertPIVACoop = new System.Windows.Forms.Label();
            this.txtPIVACoop = new System.Windows.Forms.TextBox();
            this.lblQrCodeNonGenerabile = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picQRCode)).BeginInit();
            this.SuspendLayout();
            // 
            // picQRCode
            // 
            this.picQRCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picQRCode.Location = new System.Drawing.Point(24, 212);
            this.picQRCode.Name = "picQRCode";
            this.picQRCode.Size = new System.Drawing.Size(371, 338);
            this.picQRCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picQRCode.TabIndex = 0;
            this.picQRCode.TabStop = false;
            // 
            // lblReq
            // 
            this.lblReq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReq.AutoSize = true;
            this.lblReq.Font = new System.Drawing.Font("Arial", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReq.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblReq.Location = new System.Drawing.Point(21, 179);
            this.lblReq.MaximumSize = new System.Drawing.Size(380, 0);
            this.lblReq.MinimumSize = new System.Drawing.Size(380, 0);
            this.lblReq.Name = "lblReq";
            this.lblReq.Size = new System.Drawing.Size(380, 30);
            this.lblReq.TabIndex = 39;
            this.lblReq.Text = "Questo è il QRCode da inquadrare per avviare l'operazione di ECG sul tuo dispositivo:";
            this.lblReq.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(21, 566);
            this.label1.MaximumSize = new System.Drawing.Size(380, 0);
            this.label1.MinimumSize = new System.Drawing.Size(380, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(380, 15);
            this.label1.TabIndex = 40;
            this.label1.Text = "Una volta terminata l'ECG premi il tasto per continuare";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnContinua
            // 
            this.btnContinua.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnContinua.Location = new System.Drawing.Point(308, 584);
            this.btnContinua.Name = "btnContinua";
            this.btnContinua.Size = new System.Drawing.Size(75, 23);
            this.btnContinua.TabIndex = 41;
            this.btnContinua.Text = "Continua";
            this.btnContinua.UseVisualStyleBackColor = true;
            this.btnContinua.Click += new System.EventHandler(this.btnContinua_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAnnulla.Location = new System.Drawing.Point(389, 584);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
            this.btnAnnulla.TabIndex = 42;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // lblPIVA
            // 
            this.lblPIVA.AutoSize = true;
            this.lblPIVA.BackColor = System.Drawing.Color.Transparent;
            this.lblPIVA.Location = new System.Drawing.Point(12, 42);
            this.lblPIVA.Name = "lblPIVA";
            this.lblPIVA.Size = new System.Drawing.Size(57, 13);
            this.lblPIVA.TabIndex = 50;
            this.lblPIVA.Text = "Partita IVA";
            // 
            // btnSalvaIVA
            // 
            this.btnSalvaIVA.ForeColor = System.Drawing.Color.Black;
            this.btnSalvaIVA.Location = new System.Drawing.Point(344, 38);
            this.btnSalvaIVA.Name = "btnSalvaIVA";
            this.btnSalvaIVA.Size = new System.Drawing.Size(120, 23);
            this.btnSalvaIVA.TabIndex = 53;
            this.btnSalvaIVA.Text = "Salva";
            this.btnSalvaIVA.UseVisualStyleBackColor = true;
            this.btnSalvaIVA.Click += new System.EventHandler(this.btnSalvaIVA_Click);
            // 
            // lblAlertPartitaIVA
            // 
            this.lblAlertPartitaIVA.AutoSize = true;
            this.lblAlertPartitaIVA.BackColor = System.Drawing.Color.Transparent;
            this.lblAlertPartitaIVA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAlertPartitaIVA.ForeColor = System.Drawing.Color.Red;
            this.lblAlertPartitaIVA.Location = new System.Drawing.Point(12, 9);
            this.lblAlertPartitaIVA.Name = "lblAlertPartitaIVA";
            this.lblAlertPartitaIVA.Size = new System.Drawing.Size(348, 26);
            this.lblAlertPartitaIVA.TabIndex = 52;
            this.lblAlertPartitaIVA.Text = "Attenzione: Partita IVA obbligatoria \r\n(sarà necessaria per procedere alla richiesta di refertazione)";
            // 
            // txtPIVA
            // 
            this.txtPIVA.BackColor = System.Drawing.Color.Aquamarine;
            this.txtPIVA.Location = new System.Drawing.Point(75, 39);
            this.txtPIVA.MaxLength = 11;
            this.txtPIVA.Name = "txtPIVA";
            this.txtPIVA.Size = new System.Drawing.Size(263, 20);
            this.txtPIVA.TabIndex = 51;
            this.txtPIVA.Text = "12345";
            // 
            // lblPIvaCoop
            // 
            this.lblPIvaCoop.AutoSize = true;
            this.lblPIvaCoop.BackColor = System.Drawing.Color.Transparent;
            this.lblPIvaCoop.Location = new System.Drawing.Point(12, 91);
            this.lblPIvaCoop.Name = "lblPIvaCoop";
            this.lblPIvaCoop.Size = new System.Drawing.Size(117, 13);
            this.lblPIvaCoop.TabIndex = 54;
            this.lblPIvaCoop.Text = "Partita IVA Cooperativa";
            // 
            // btnSalvaPIVACoop
            // 
            this.btnSalvaPIVACoop.ForeColor = System.Drawing.Color.Black;
            this.btnSalvaPIVACoop.Location = new System.Drawing.Point(344, 87);
            this.btnSalvaPIVACoop.Name = "btnSalvaPIVACoop";
            this.btnSalvaPIVACoop.Size = new System.Drawing.Size(120, 23);
            this.btnSalvaPIVACoop.TabIndex = 57;
            this.btnSalvaPIVACoop.Text = "Salva";
            this.btnSalvaPIVACoop.UseVisualStyleBackColor = true;
            this.btnSalvaPIVACoop.Click += new System.EventHandler(this.btnSalvaPIVACoop_Click);
            // 
            // lblAlertPIVACoop
            // 
            this.lblAlertPIVACoop.AutoSize = true;
            this.lblAlertPIVACoop.BackColor = System.Drawing.Color.Transparent;
            this.lblAlertPIVACoop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAlertPIVACoop.ForeColor = System.Drawing.Color.Red;
            this.lblAlertPIVACoop.Location = new System.Drawing.Point(12, 71);
            this.lblAlertPIVACoop.Name = "lblAlertPIVACoop";
            this.lblAlertPIVACoop.Size = new System.Drawing.Size(426, 13);
            this.lblAlertPIVACoop.TabIndex = 56;
            this.lblAlertPIVACoop.Text = "Se fai parte di una cooperativa inserisci anche la P.Iva della cooperativa ";
            // 
            // txtPIVACoop
            // 
            this.txtPIVACoop.BackColor = System.Drawing.Color.White;
            this.txtPIVACoop.Location = new System.Drawing.Point(135, 88);
            this.txtPIVACoop.MaxLength = 11;
            this.txtPIVACoop.Name = "txtPIVACoop";
            this.txtPIVACoop.Size = new System.Drawing.Size(203, 20);
            this.txtPIVACoop.TabIndex = 55;
            this.txtPIVACoop.Text = "12345678901";
            // 
            // lblQrCodeNonGenerabile
            // 
            this.lblQrCodeNonGenerabile.AutoSize = true;
            this.lblQrCodeNonGenerabile.BackColor = System.Drawing.Color.Transparent;
            this.lblQrCodeNonGenerabile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQrCodeNonGenerabile.ForeColor = System.Drawing.Color.Red;
            this.lblQrCodeNonGenerabile.Location = new System.Drawing.Point(36, 234);
            this.lblQrCodeNonGenerabile.Name = "lblQrCodeNonGenerabile";
            this.lblQrCodeNonGenerabile.Size = new System.Drawing.Size(285, 13);
            this.lblQrCodeNonGenerabile.TabIndex = 58;
            this.lblQrCodeNonGenerabile.Text = "QRCode non generabile in assenza di Partita IVA";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.Font = new System.Drawing.Font("Arial", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(21, 130);
            this.label2.MinimumSize = new System.Drawing.Size(380, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(400, 38);
            this.label2.TabIndex = 59;
            this.label2.Text = "Attenzione: il credito verrà scalato al caricamento del tracciato dal dispositivo mobile\r\n";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmGIMA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(487, 619);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblQrCodeNonGenerabile);
            this.Controls.Add(this.lblPIvaCoop);
            this.Controls.Add(this.btnSalvaPIVACoop);
            this.Controls.Add(this.lblAlertPIVACoop);
            this.Controls.Add(this.txtPIVACoop);
            this.Controls.Add(this.lblPIVA);
            this.Controls.Add(this.btnSalvaIVA);
            this.Controls.Add(this.lblAlertPartitaIVA);
            this.Controls.Add(this.txtPIVA);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnContinua);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblReq);
            this.Controls.Add(this.picQRCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmGIMA";
            this.Text = "ECG - GIMA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGIMA_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picQRCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox picQRCode;
        private System.Windows.Forms.Label lblReq;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnContinua;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.Label lblPIVA;
        private System.Windows.Forms.Button btnSalvaIVA;
        private System.Windows.Forms.Label lblAlertPartitaIVA;
        private System.Windows.Forms.TextBox txtPIVA;
        private System.Windows.Forms.Label lblPIvaCoop;
        private System.Windows.Forms.Button btnSalvaPIVACoop;
        private System.Windows.Forms.Label lblAlertPIVACoop;
        private System.Windows.Forms.TextBox txtPIVACoop;
        private System.Windows.Forms.Label lblQrCodeNonGenerabile;
        private System.Windows.Forms.Label label2;
    }
}
