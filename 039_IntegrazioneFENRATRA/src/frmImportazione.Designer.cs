namespace IntegrazioneFENRATRA
{
    partial class frmImportazione
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.labelPaziente = new System.Windows.Forms.Label();
            this.progressBarPazienti = new System.Windows.Forms.ProgressBar();
            this.labelImpegnative = new System.Windows.Forms.Label();
            this.progressBarImpegnative = new System.Windows.Forms.ProgressBar();
            this.labelMax = new System.Windows.Forms.Label();
            this.buttonAnnulla = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPaziente
            // 
            this.labelPaziente.AutoSize = true;
            this.labelPaziente.Location = new System.Drawing.Point(13, 13);
            this.labelPaziente.Name = "labelPaziente";
            this.labelPaziente.Size = new System.Drawing.Size(54, 15);
            this.labelPaziente.TabIndex = 0;
            this.labelPaziente.Text = "Pazienti:";
            // 
            // progressBarPazienti
            // 
            this.progressBarPazienti.Location = new System.Drawing.Point(38, 40);
            this.progressBarPazienti.Name = "progressBarPazienti";
            this.progressBarPazienti.Size = new System.Drawing.Size(551, 23);
            this.progressBarPazienti.TabIndex = 1;
            // 
            // labelImpegnative
            // 
            this.labelImpegnative.AutoSize = true;
            this.labelImpegnative.Location = new System.Drawing.Point(16, 83);
            this.labelImpegnative.Name = "labelImpegnative";
            this.labelImpegnative.Size = new System.Drawing.Size(77, 15);
            this.labelImpegnative.TabIndex = 2;
            this.labelImpegnative.Text = "Impegnative:";
            // 
            // progressBarImpegnative
            // 
            this.progressBarImpegnative.Location = new System.Drawing.Point(38, 113);
            this.progressBarImpegnative.Name = "progressBarImpegnative";
            this.progressBarImpegnative.Size = new System.Drawing.Size(551, 23);
            this.progressBarImpegnative.TabIndex = 3;
            // 
            // labelMax
            // 
            this.labelMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMax.AutoSize = true;
            this.labelMax.Location = new System.Drawing.Point(559, 13);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(30, 15);
            this.labelMax.TabIndex = 4;
            this.labelMax.Text = "0 / 1";
            // 
            // buttonAnnulla
            // 
            this.buttonAnnulla.Location = new System.Drawing.Point(258, 162);
            this.buttonAnnulla.Name = "buttonAnnulla";
            this.buttonAnnulla.Size = new System.Drawing.Size(94, 28);
            this.buttonAnnulla.TabIndex = 5;
            this.buttonAnnulla.Text = "Annulla";
            this.buttonAnnulla.UseVisualStyleBackColor = true;
            this.buttonAnnulla.Click += new System.EventHandler(this.buttonAnnulla_Click);
            // 
            // frmImportazione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 202);
            this.ControlBox = false;
            this.Controls.Add(this.buttonAnnulla);
            this.Controls.Add(this.labelMax);
            this.Controls.Add(this.progressBarImpegnative);
            this.Controls.Add(this.labelImpegnative);
            this.Controls.Add(this.progressBarPazienti);
            this.Controls.Add(this.labelPaziente);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportazione";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Importazione";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.frmImportazione_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelPaziente;
        private System.Windows.Forms.ProgressBar progressBarPazienti;
        private System.Windows.Forms.Label labelImpegnative;
        private System.Windows.Forms.ProgressBar progressBarImpegnative;
        private System.Windows.Forms.Label labelMax;
        private System.Windows.Forms.Button buttonAnnulla;
    }
}
