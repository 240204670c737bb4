namespace MilleACN
{
    partial class frmSalvaNuovoIndirizzo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSalvaNuovoIndirizzo));
            this.btnOk = new System.Windows.Forms.Button();
            this.grbResidenza = new System.Windows.Forms.GroupBox();
            this.txtResidenzaCivico = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtResidenzaVia = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.grbReperibilita = new System.Windows.Forms.GroupBox();
            this.txtReperibilitaCivico = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtReperibilitaVia = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.optNonSalvare = new System.Windows.Forms.RadioButton();
            this.optSalva = new System.Windows.Forms.RadioButton();
            this.grbResidenza.SuspendLayout();
            this.grbReperibilita.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(521, 210);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 15;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grbResidenza
            // 
            this.grbResidenza.Controls.Add(this.txtResidenzaCivico);
            this.grbResidenza.Controls.Add(this.label1);
            this.grbResidenza.Controls.Add(this.txtResidenzaVia);
            this.grbResidenza.Controls.Add(this.label24);
            this.grbResidenza.Location = new System.Drawing.Point(7, 44);
            this.grbResidenza.Name = "grbResidenza";
            this.grbResidenza.Size = new System.Drawing.Size(589, 56);
            this.grbResidenza.TabIndex = 17;
            this.grbResidenza.TabStop = false;
            this.grbResidenza.Text = "RESIDENZA:";
            // 
            // txtResidenzaCivico
            // 
            this.txtResidenzaCivico.Location = new System.Drawing.Point(510, 17);
            this.txtResidenzaCivico.Name = "txtResidenzaCivico";
            this.txtResidenzaCivico.Size = new System.Drawing.Size(67, 20);
            this.txtResidenzaCivico.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(482, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "N°:";
            // 
            // txtResidenzaVia
            // 
            this.txtResidenzaVia.Location = new System.Drawing.Point(75, 17);
            this.txtResidenzaVia.Name = "txtResidenzaVia";
            this.txtResidenzaVia.Size = new System.Drawing.Size(401, 20);
            this.txtResidenzaVia.TabIndex = 15;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 20);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(59, 13);
            this.label24.TabIndex = 8;
            this.label24.Text = "via/piazza:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(3, 9);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(463, 13);
            this.label21.TabIndex = 16;
            this.label21.Text = "Verificare che la suddivisione in indirizzo/numero civico sia corretta per la reperibilità del paziente:";
            // 
            // grbReperibilita
            // 
            this.grbReperibilita.Controls.Add(this.txtReperibilitaCivico);
            this.grbReperibilita.Controls.Add(this.label2);
            this.grbReperibilita.Controls.Add(this.txtReperibilitaVia);
            this.grbReperibilita.Controls.Add(this.label3);
            this.grbReperibilita.Location = new System.Drawing.Point(7, 122);
            this.grbReperibilita.Name = "grbReperibilita";
            this.grbReperibilita.Size = new System.Drawing.Size(589, 54);
            this.grbReperibilita.TabIndex = 19;
            this.grbReperibilita.TabStop = false;
            this.grbReperibilita.Text = "REPERIBILITA':";
            // 
            // txtReperibilitaCivico
            // 
            this.txtReperibilitaCivico.Location = new System.Drawing.Point(510, 17);
            this.txtReperibilitaCivico.Name = "txtReperibilitaCivico";
            this.txtReperibilitaCivico.Size = new System.Drawing.Size(67, 20);
            this.txtReperibilitaCivico.TabIndex = 19;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(482, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(22, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "N°:";
            // 
            // txtReperibilitaVia
            // 
            this.txtReperibilitaVia.Location = new System.Drawing.Point(75, 17);
            this.txtReperibilitaVia.Name = "txtReperibilitaVia";
            this.txtReperibilitaVia.Size = new System.Drawing.Size(401, 20);
            this.txtReperibilitaVia.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "via/piazza:";
            // 
            // optNonSalvare
            // 
            this.optNonSalvare.AutoSize = true;
            this.optNonSalvare.Location = new System.Drawing.Point(262, 182);
            this.optNonSalvare.Name = "optNonSalvare";
            this.optNonSalvare.Size = new System.Drawing.Size(266, 17);
            this.optNonSalvare.TabIndex = 25;
            this.optNonSalvare.Text = "Usa i dati senza salvarli nell'anagrafica del paziente";
            this.optNonSalvare.UseVisualStyleBackColor = true;
            // 
            // optSalva
            // 
            this.optSalva.AutoSize = true;
            this.optSalva.Checked = true;
            this.optSalva.Location = new System.Drawing.Point(15, 182);
            this.optSalva.Name = "optSalva";
            this.optSalva.Size = new System.Drawing.Size(241, 17);
            this.optSalva.TabIndex = 24;
            this.optSalva.TabStop = true;
            this.optSalva.Text = "Salva i nuovi data nell'anagrafica del paziente";
            this.optSalva.UseVisualStyleBackColor = true;
            // 
            // frmSalvaNuovoIndirizzo
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 245);
            this.Controls.Add(this.optNonSalvare);
            this.Controls.Add(this.optSalva);
            this.Controls.Add(this.grbReperibilita);
            this.Controls.Add(this.grbResidenza);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSalvaNuovoIndirizzo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Residenza/Reperibilità";
            this.Load += new System.EventHandler(this.frmSalvaNuovoIndirizzo_Load);
            this.grbResidenza.ResumeLayout(false);
            this.grbResidenza.PerformLayout();
            this.grbReperibilita.ResumeLayout(false);
            this.grbReperibilita.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grbResidenza;
        private System.Windows.Forms.TextBox txtResidenzaCivico;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtResidenzaVia;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox grbReperibilita;
        private System.Windows.Forms.TextBox txtReperibilitaCivico;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtReperibilitaVia;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton optNonSalvare;
        private System.Windows.Forms.RadioButton optSalva;
    }
}
