namespace HealthBook.Forms
{
    partial class frmInviaMessaggio
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnAnnullaInvio;
        private System.Windows.Forms.Button btnInvia;
        private System.Windows.Forms.TextBox txt_messaggio;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DateTimePicker dtNotificationDataFine;
        private System.Windows.Forms.Label lblDataFine;
        private System.Windows.Forms.DateTimePicker dtNotificationDataInizio;
        private System.Windows.Forms.Label lblDataInizio;
        private System.Windows.Forms.Label lblMessaggioAlPaziente;
        private System.Windows.Forms.Button btnAttachment;
        private System.Windows.Forms.Label lblFileName;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInviaMessaggio));
            this.btnAnnullaInvio = new System.Windows.Forms.Button();
            this.btnInvia = new System.Windows.Forms.Button();
            this.txt_messaggio = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.dtNotificationDataFine = new System.Windows.Forms.DateTimePicker();
            this.lblDataFine = new System.Windows.Forms.Label();
            this.dtNotificationDataInizio = new System.Windows.Forms.DateTimePicker();
            this.lblDataInizio = new System.Windows.Forms.Label();
            this.lblMessaggioAlPaziente = new System.Windows.Forms.Label();
            this.btnAttachment = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAnnullaInvio
            // 
            this.btnAnnullaInvio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnullaInvio.Image = ((System.Drawing.Image)(resources.GetObject("btnAnnullaInvio.Image")));
            this.btnAnnullaInvio.Location = new System.Drawing.Point(490, 205);
            this.btnAnnullaInvio.Name = "btnAnnullaInvio";
            this.btnAnnullaInvio.Size = new System.Drawing.Size(73, 42);
            this.btnAnnullaInvio.TabIndex = 6;
            this.btnAnnullaInvio.UseVisualStyleBackColor = true;
            this.btnAnnullaInvio.Click += new System.EventHandler(this.btnAnnullaInvio_Click);
            // 
            // btnInvia
            // 
            this.btnInvia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInvia.Image = ((System.Drawing.Image)(resources.GetObject("btnInvia.Image")));
            this.btnInvia.Location = new System.Drawing.Point(411, 205);
            this.btnInvia.Name = "btnInvia";
            this.btnInvia.Size = new System.Drawing.Size(73, 42);
            this.btnInvia.TabIndex = 5;
            this.btnInvia.UseVisualStyleBackColor = true;
            this.btnInvia.Click += new System.EventHandler(this.btnInvia_Click);
            // 
            // txt_messaggio
            // 
            this.txt_messaggio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_messaggio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_messaggio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txt_messaggio.Location = new System.Drawing.Point(68, 57);
            this.txt_messaggio.MaxLength = 500;
            this.txt_messaggio.Multiline = true;
            this.txt_messaggio.Name = "txt_messaggio";
            this.txt_messaggio.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_messaggio.Size = new System.Drawing.Size(495, 142);
            this.txt_messaggio.TabIndex = 1;
            this.txt_messaggio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_messaggio_KeyPress);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(12, 57);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(42, 32);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // dtNotificationDataFine
            // 
            this.dtNotificationDataFine.Location = new System.Drawing.Point(369, 27);
            this.dtNotificationDataFine.Name = "dtNotificationDataFine";
            this.dtNotificationDataFine.Size = new System.Drawing.Size(176, 20);
            this.dtNotificationDataFine.TabIndex = 15;
            // 
            // lblDataFine
            // 
            this.lblDataFine.AutoSize = true;
            this.lblDataFine.Location = new System.Drawing.Point(314, 27);
            this.lblDataFine.Name = "lblDataFine";
            this.lblDataFine.Size = new System.Drawing.Size(50, 13);
            this.lblDataFine.TabIndex = 16;
            this.lblDataFine.Text = "Data fine";
            // 
            // dtNotificationDataInizio
            // 
            this.dtNotificationDataInizio.Location = new System.Drawing.Point(68, 27);
            this.dtNotificationDataInizio.Name = "dtNotificationDataInizio";
            this.dtNotificationDataInizio.Size = new System.Drawing.Size(176, 20);
            this.dtNotificationDataInizio.TabIndex = 17;
            // 
            // lblDataInizio
            // 
            this.lblDataInizio.AutoSize = true;
            this.lblDataInizio.Location = new System.Drawing.Point(5, 27);
            this.lblDataInizio.Name = "lblDataInizio";
            this.lblDataInizio.Size = new System.Drawing.Size(56, 13);
            this.lblDataInizio.TabIndex = 18;
            this.lblDataInizio.Text = "Data inizio";
            // 
            // lblMessaggioAlPaziente
            // 
            this.lblMessaggioAlPaziente.AutoSize = true;
            this.lblMessaggioAlPaziente.Location = new System.Drawing.Point(5, 27);
            this.lblMessaggioAlPaziente.Name = "lblMessaggioAlPaziente";
            this.lblMessaggioAlPaziente.Size = new System.Drawing.Size(95, 13);
            this.lblMessaggioAlPaziente.TabIndex = 19;
            this.lblMessaggioAlPaziente.Text = "Invia messaggio a ";
            // 
            // btnAttachment
            // 
            this.btnAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttachment.Image = ((System.Drawing.Image)(resources.GetObject("btnAttachment.Image")));
            this.btnAttachment.Location = new System.Drawing.Point(12, 205);
            this.btnAttachment.Name = "btnAttachment";
            this.btnAttachment.Size = new System.Drawing.Size(73, 42);
            this.btnAttachment.TabIndex = 20;
            this.btnAttachment.UseVisualStyleBackColor = true;
            this.btnAttachment.Click += new System.EventHandler(this.btnAttachment_Click);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(91, 220);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(0, 13);
            this.lblFileName.TabIndex = 21;
            // 
            // frmInviaMessaggio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 254);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnAttachment);
            this.Controls.Add(this.dtNotificationDataInizio);
            this.Controls.Add(this.lblDataInizio);
            this.Controls.Add(this.dtNotificationDataFine);
            this.Controls.Add(this.lblDataFine);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.txt_messaggio);
            this.Controls.Add(this.btnAnnullaInvio);
            this.Controls.Add(this.btnInvia);
            this.Controls.Add(this.lblMessaggioAlPaziente);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInviaMessaggio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Messaggio ai Pazienti Arruolati";
            this.Load += new System.EventHandler(this.frmInviaMessaggio_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
