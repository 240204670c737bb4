namespace MilleECG.GIMA
{
    partial class frmSceltaCertificato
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSceltaCertificato));
            comboBox1 = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            button_crea = new System.Windows.Forms.Button();
            button_annulla = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new System.Drawing.Point(38, 57);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(508, 24);
            comboBox1.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(35, 28);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(212, 17);
            label1.TabIndex = 1;
            label1.Text = "Scegliere il certificato da creare";
            // 
            // button_crea
            // 
            button_crea.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button_crea.Location = new System.Drawing.Point(155, 104);
            button_crea.Name = "button_crea";
            button_crea.Size = new System.Drawing.Size(102, 32);
            button_crea.TabIndex = 2;
            button_crea.Text = "Crea";
            button_crea.UseVisualStyleBackColor = true;
            button_crea.Click += button_crea_Click;
            // 
            // button_annulla
            // 
            button_annulla.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button_annulla.Location = new System.Drawing.Point(338, 104);
            button_annulla.Name = "button_annulla";
            button_annulla.Size = new System.Drawing.Size(102, 32);
            button_annulla.TabIndex = 3;
            button_annulla.Text = "Annulla";
            button_annulla.UseVisualStyleBackColor = true;
            button_annulla.Click += button_annulla_Click;
            // 
            // frmSceltaCertificato
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(589, 161);
            Controls.Add(button_annulla);
            Controls.Add(button_crea);
            Controls.Add(label1);
            Controls.Add(comboBox1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "frmSceltaCertificato";
            Text = "Scelta certificato";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_crea;
        private System.Windows.Forms.Button button_annulla;
    }
}
