namespace Barcode.Client
{
    partial class FormNumRicetta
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

        #region Codice generato da Progettazione Windows Form

        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAnnulla = new System.Windows.Forms.Button();
            this.checkBoxOrdineInverso = new System.Windows.Forms.CheckBox();
            this.textBoxRegione = new System.Windows.Forms.TextBox();
            this.labelRegione = new System.Windows.Forms.Label();
            this.labelProgressivo = new System.Windows.Forms.Label();
            this.textBoxProgressivo = new System.Windows.Forms.TextBox();
            this.textBoxAnno = new System.Windows.Forms.TextBox();
            this.textBoxAsl = new System.Windows.Forms.TextBox();
            this.textBoxTipo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.Location = new System.Drawing.Point(49, 109);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonAnnulla
            // 
            this.buttonAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnnulla.Location = new System.Drawing.Point(224, 109);
            this.buttonAnnulla.Name = "buttonAnnulla";
            this.buttonAnnulla.Size = new System.Drawing.Size(75, 23);
            this.buttonAnnulla.TabIndex = 7;
            this.buttonAnnulla.Text = "Annulla";
            this.buttonAnnulla.UseVisualStyleBackColor = true;
            this.buttonAnnulla.Click += new System.EventHandler(this.buttonAnnulla_Click);
            // 
            // checkBoxOrdineInverso
            // 
            this.checkBoxOrdineInverso.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxOrdineInverso.AutoSize = true;
            this.checkBoxOrdineInverso.Location = new System.Drawing.Point(49, 74);
            this.checkBoxOrdineInverso.Name = "checkBoxOrdineInverso";
            this.checkBoxOrdineInverso.Size = new System.Drawing.Size(191, 17);
            this.checkBoxOrdineInverso.TabIndex = 5;
            this.checkBoxOrdineInverso.Text = "Ordine inverso";
            this.checkBoxOrdineInverso.UseVisualStyleBackColor = true;
            // 
            // textBoxRegione
            // 
            this.textBoxRegione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxRegione.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxRegione.Location = new System.Drawing.Point(55, 28);
            this.textBoxRegione.MaxLength = 3;
            this.textBoxRegione.Name = "textBoxRegione";
            this.textBoxRegione.Size = new System.Drawing.Size(50, 20);
            this.textBoxRegione.TabIndex = 0;
            this.textBoxRegione.TextChanged += new System.EventHandler(this.textBoxRegione_TextChanged);
            // 
            // labelRegione
            // 
            this.labelRegione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelRegione.AutoSize = true;
            this.labelRegione.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRegione.Location = new System.Drawing.Point(34, 31);
            this.labelRegione.Name = "labelRegione";
            this.labelRegione.Size = new System.Drawing.Size(15, 13);
            this.labelRegione.TabIndex = 4;
            this.labelRegione.Text = "R";
            // 
            // labelProgressivo
            // 
            this.labelProgressivo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelProgressivo.AutoSize = true;
            this.labelProgressivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProgressivo.Location = new System.Drawing.Point(151, 31);
            this.labelProgressivo.Name = "labelProgressivo";
            this.labelProgressivo.Size = new System.Drawing.Size(15, 13);
            this.labelProgressivo.TabIndex = 6;
            this.labelProgressivo.Text = "N";
            // 
            // textBoxProgressivo
            // 
            this.textBoxProgressivo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxProgressivo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxProgressivo.Location = new System.Drawing.Point(172, 28);
            this.textBoxProgressivo.MaxLength = 7;
            this.textBoxProgressivo.Name = "textBoxProgressivo";
            this.textBoxProgressivo.Size = new System.Drawing.Size(96, 20);
            this.textBoxProgressivo.TabIndex = 2;
            this.textBoxProgressivo.TextChanged += new System.EventHandler(this.textBoxAsl_TextChanged);
            // 
            // textBoxAnno
            // 
            this.textBoxAnno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxAnno.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxAnno.Location = new System.Drawing.Point(109, 28);
            this.textBoxAnno.MaxLength = 2;
            this.textBoxAnno.Name = "textBoxAnno";
            this.textBoxAnno.Size = new System.Drawing.Size(32, 20);
            this.textBoxAnno.TabIndex = 1;
            this.textBoxAnno.TextChanged += new System.EventHandler(this.textBoxProgressivo_TextChanged);
            // 
            // textBoxAsl
            // 
            this.textBoxAsl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxAsl.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxAsl.Location = new System.Drawing.Point(272, 28);
            this.textBoxAsl.MaxLength = 2;
            this.textBoxAsl.Name = "textBoxAsl";
            this.textBoxAsl.Size = new System.Drawing.Size(32, 20);
            this.textBoxAsl.TabIndex = 3;
            this.textBoxAsl.TextChanged += new System.EventHandler(this.textBoxTipo_TextChanged);
            // 
            // textBoxTipo
            // 
            this.textBoxTipo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxTipo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxTipo.Location = new System.Drawing.Point(307, 28);
            this.textBoxTipo.MaxLength = 1;
            this.textBoxTipo.Name = "textBoxTipo";
            this.textBoxTipo.Size = new System.Drawing.Size(21, 20);
            this.textBoxTipo.TabIndex = 4;
            // 
            // FormNumRicetta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 142);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxTipo);
            this.Controls.Add(this.textBoxAsl);
            this.Controls.Add(this.textBoxAnno);
            this.Controls.Add(this.labelProgressivo);
            this.Controls.Add(this.textBoxProgressivo);
            this.Controls.Add(this.labelRegione);
            this.Controls.Add(this.textBoxRegione);
            this.Controls.Add(this.checkBoxOrdineInverso);
            this.Controls.Add(this.buttonAnnulla);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNumRicetta";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Numero ricetta";
            this.Shown += new System.EventHandler(this.FormNumRicetta_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAnnulla;
        private System.Windows.Forms.CheckBox checkBoxOrdineInverso;
        private System.Windows.Forms.TextBox textBoxRegione;
        private System.Windows.Forms.Label labelRegione;
        private System.Windows.Forms.Label labelProgressivo;
        private System.Windows.Forms.TextBox textBoxProgressivo;
        private System.Windows.Forms.TextBox textBoxAnno;
        private System.Windows.Forms.TextBox textBoxAsl;
        private System.Windows.Forms.TextBox textBoxTipo;
    }
}
