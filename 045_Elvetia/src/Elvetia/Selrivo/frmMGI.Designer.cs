namespace Elvetia.Selrivo
{
    partial class frmMGI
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

        #region Componenti generati da Progettazione Windows Form

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMGI));
            this.cmbMGI = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkCodice = new System.Windows.Forms.CheckBox();
            this.txtCodice = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // cmbMGI
            //
            this.cmbMGI.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMGI.FormattingEnabled = true;
            this.cmbMGI.Location = new System.Drawing.Point(45, 12);
            this.cmbMGI.Name = "cmbMGI";
            this.cmbMGI.Size = new System.Drawing.Size(538, 21);
            this.cmbMGI.TabIndex = 0;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "MGI";
            //
            // chkCodice
            //
            this.chkCodice.AutoSize = true;
            this.chkCodice.Location = new System.Drawing.Point(45, 45);
            this.chkCodice.Name = "chkCodice";
            this.chkCodice.Size = new System.Drawing.Size(221, 17);
            this.chkCodice.TabIndex = 2;
            this.chkCodice.Text = "Inserisci il codice della MGI se non in lista";
            this.chkCodice.UseVisualStyleBackColor = true;
            this.chkCodice.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            //
            // txtCodice
            //
            this.txtCodice.Enabled = false;
            this.txtCodice.Location = new System.Drawing.Point(282, 43);
            this.txtCodice.Name = "txtCodice";
            this.txtCodice.Size = new System.Drawing.Size(130, 20);
            this.txtCodice.TabIndex = 3;
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(445, 61);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(138, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // frmMGI
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 87);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtCodice);
            this.Controls.Add(this.chkCodice);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbMGI);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMGI";
            this.Text = "SELEZIONE MEDICINA DI GRUPPO INTEGRATA";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbMGI;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkCodice;
        private System.Windows.Forms.TextBox txtCodice;
        private System.Windows.Forms.Button button1;
    }
}
