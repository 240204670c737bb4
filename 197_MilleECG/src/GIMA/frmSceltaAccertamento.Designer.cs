namespace MilleECG.GIMA
{
    partial class frmSceltaAccertamento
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSceltaAccertamento));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_conferma = new System.Windows.Forms.Button();
            this.button_annulla = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(38, 57);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(508, 24);
            this.comboBox1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(35, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(241, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Scegliere l\'accertamento da inserire";
            // 
            // button_conferma
            // 
            this.button_conferma.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_conferma.Location = new System.Drawing.Point(168, 104);
            this.button_conferma.Name = "button_conferma";
            this.button_conferma.Size = new System.Drawing.Size(102, 32);
            this.button_conferma.TabIndex = 3;
            this.button_conferma.Text = "Conferma";
            this.button_conferma.UseVisualStyleBackColor = true;
            this.button_conferma.Click += new System.EventHandler(this.button_conferma_Click);
            // 
            // button_annulla
            // 
            this.button_annulla.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_annulla.Location = new System.Drawing.Point(360, 104);
            this.button_annulla.Name = "button_annulla";
            this.button_annulla.Size = new System.Drawing.Size(102, 32);
            this.button_annulla.TabIndex = 4;
            this.button_annulla.Text = "Annulla";
            this.button_annulla.UseVisualStyleBackColor = true;
            this.button_annulla.Click += new System.EventHandler(this.button_annulla_Click);
            // 
            // frmSceltaAccertamento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(589, 161);
            this.Controls.Add(this.button_annulla);
            this.Controls.Add(this.button_conferma);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSceltaAccertamento";
            this.Text = "Scelta Accertamento";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_conferma;
        private System.Windows.Forms.Button button_annulla;
    }
}
