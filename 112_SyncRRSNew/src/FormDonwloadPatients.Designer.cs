namespace SyncRRS_New
{
    partial class FormDonwloadPatients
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
            this.Annulla = new System.Windows.Forms.Button();
            this.checkBox_H12 = new System.Windows.Forms.CheckBox();
            this.textBoxCognome = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxNome = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCodiceFiscale = new System.Windows.Forms.TextBox();
            this.btCerca = new System.Windows.Forms.Button();
            this.dataGridViewListPatients = new System.Windows.Forms.DataGridView();
            this.checkBoxRevoca = new System.Windows.Forms.CheckBox();
            this.btDownload = new System.Windows.Forms.Button();
            this.brRinvia = new System.Windows.Forms.Button();
            this.Gruppo = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewListPatients)).BeginInit();
            this.Gruppo.SuspendLayout();
            this.SuspendLayout();
            // 
            // Annulla
            // 
            this.Annulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Annulla.Location = new System.Drawing.Point(534, 522);
            this.Annulla.Margin = new System.Windows.Forms.Padding(4);
            this.Annulla.Name = "Annulla";
            this.Annulla.Size = new System.Drawing.Size(114, 28);
            this.Annulla.TabIndex = 2;
            this.Annulla.Text = "Annulla";
            this.Annulla.UseVisualStyleBackColor = true;
            this.Annulla.Click += new System.EventHandler(this.Annulla_Click);
            // 
            // checkBox_H12
            // 
            this.checkBox_H12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_H12.AutoSize = true;
            this.checkBox_H12.Location = new System.Drawing.Point(7, 40);
            this.checkBox_H12.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox_H12.Name = "checkBox_H12";
            this.checkBox_H12.Size = new System.Drawing.Size(186, 20);
            this.checkBox_H12.TabIndex = 4;
            this.checkBox_H12.Text = "Mostra anche i tuoi pazienti";
            this.checkBox_H12.UseVisualStyleBackColor = true;
            this.checkBox_H12.CheckedChanged += new System.EventHandler(this.checkBox_H12_CheckedChanged);
            // 
            // textBoxCognome
            // 
            this.textBoxCognome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCognome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxCognome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCognome.Location = new System.Drawing.Point(116, 8);
            this.textBoxCognome.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxCognome.Name = "textBoxCognome";
            this.textBoxCognome.Size = new System.Drawing.Size(243, 26);
            this.textBoxCognome.TabIndex = 5;
            this.textBoxCognome.TextChanged += new System.EventHandler(this.textBoxCognome_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Cognome ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 47);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Nome";
            // 
            // textBoxNome
            // 
            this.textBoxNome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNome.Location = new System.Drawing.Point(116, 43);
            this.textBoxNome.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxNome.Name = "textBoxNome";
            this.textBoxNome.Size = new System.Drawing.Size(243, 26);
            this.textBoxNome.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(8, 83);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = "Codice Fiscale";
            // 
            // textBoxCodiceFiscale
            // 
            this.textBoxCodiceFiscale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCodiceFiscale.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxCodiceFiscale.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCodiceFiscale.Location = new System.Drawing.Point(116, 78);
            this.textBoxCodiceFiscale.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxCodiceFiscale.Multiline = true;
            this.textBoxCodiceFiscale.Name = "textBoxCodiceFiscale";
            this.textBoxCodiceFiscale.Size = new System.Drawing.Size(243, 26);
            this.textBoxCodiceFiscale.TabIndex = 10;
            // 
            // btCerca
            // 
            this.btCerca.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCerca.BackColor = System.Drawing.SystemColors.Control;
            this.btCerca.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btCerca.Location = new System.Drawing.Point(563, 77);
            this.btCerca.Margin = new System.Windows.Forms.Padding(4);
            this.btCerca.Name = "btCerca";
            this.btCerca.Size = new System.Drawing.Size(200, 28);
            this.btCerca.TabIndex = 11;
            this.btCerca.Text = "Cerca";
            this.btCerca.UseVisualStyleBackColor = false;
            this.btCerca.Click += new System.EventHandler(this.btCerca_Click);
            // 
            // dataGridViewListPatients
            // 
            this.dataGridViewListPatients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewListPatients.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewListPatients.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewListPatients.Location = new System.Drawing.Point(7, 109);
            this.dataGridViewListPatients.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridViewListPatients.Name = "dataGridViewListPatients";
            this.dataGridViewListPatients.RowHeadersVisible = false;
            this.dataGridViewListPatients.Size = new System.Drawing.Size(756, 409);
            this.dataGridViewListPatients.TabIndex = 12;
            this.dataGridViewListPatients.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewListPatients_CellFormatting);
            this.dataGridViewListPatients.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewListPatients_CellValueChanged);
            this.dataGridViewListPatients.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewListPatients_CurrentCellDirtyStateChanged);
            // 
            // checkBoxRevoca
            // 
            this.checkBoxRevoca.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxRevoca.AutoSize = true;
            this.checkBoxRevoca.Location = new System.Drawing.Point(7, 20);
            this.checkBoxRevoca.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxRevoca.Name = "checkBoxRevoca";
            this.checkBoxRevoca.Size = new System.Drawing.Size(118, 20);
            this.checkBoxRevoca.TabIndex = 13;
            this.checkBoxRevoca.Text = "Mostra revocati";
            this.checkBoxRevoca.UseVisualStyleBackColor = true;
            this.checkBoxRevoca.CheckedChanged += new System.EventHandler(this.checkBoxRevoca_CheckedChanged);
            // 
            // btDownload
            // 
            this.btDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btDownload.Location = new System.Drawing.Point(650, 522);
            this.btDownload.Margin = new System.Windows.Forms.Padding(4);
            this.btDownload.Name = "btDownload";
            this.btDownload.Size = new System.Drawing.Size(114, 28);
            this.btDownload.TabIndex = 14;
            this.btDownload.Text = "Scarico pazienti";
            this.btDownload.UseVisualStyleBackColor = true;
            this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
            // 
            // brRinvia
            // 
            this.brRinvia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.brRinvia.Location = new System.Drawing.Point(418, 522);
            this.brRinvia.Margin = new System.Windows.Forms.Padding(4);
            this.brRinvia.Name = "brRinvia";
            this.brRinvia.Size = new System.Drawing.Size(114, 28);
            this.brRinvia.TabIndex = 15;
            this.brRinvia.Text = "Rinvia tutti";
            this.brRinvia.UseVisualStyleBackColor = true;
            this.brRinvia.Click += new System.EventHandler(this.brRinvia_Click);
            // 
            // Gruppo
            // 
            this.Gruppo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Gruppo.Controls.Add(this.checkBoxRevoca);
            this.Gruppo.Controls.Add(this.checkBox_H12);
            this.Gruppo.Location = new System.Drawing.Point(563, 8);
            this.Gruppo.Name = "Gruppo";
            this.Gruppo.Size = new System.Drawing.Size(200, 64);
            this.Gruppo.TabIndex = 16;
            this.Gruppo.TabStop = false;
            this.Gruppo.Text = "Gruppo";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 528);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(399, 16);
            this.label4.TabIndex = 17;
            this.label4.Text = "Il paziente evidenziato verrà aperto al termine della fase di scarico";
            // 
            // FormDonwloadPatients
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 552);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Gruppo);
            this.Controls.Add(this.brRinvia);
            this.Controls.Add(this.btDownload);
            this.Controls.Add(this.dataGridViewListPatients);
            this.Controls.Add(this.btCerca);
            this.Controls.Add(this.textBoxCodiceFiscale);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxNome);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxCognome);
            this.Controls.Add(this.Annulla);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.Name = "FormDonwloadPatients";
            this.Padding = new System.Windows.Forms.Padding(12, 11, 12, 11);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormDonwloadPatients";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDonwloadPatients_FormClosed);
            this.Load += new System.EventHandler(this.FormDonwloadPatients_Load);
            this.Shown += new System.EventHandler(this.FormDonwloadPatients_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewListPatients)).EndInit();
            this.Gruppo.ResumeLayout(false);
            this.Gruppo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button Annulla;
        private System.Windows.Forms.CheckBox checkBox_H12;
        private System.Windows.Forms.TextBox textBoxCognome;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxNome;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCodiceFiscale;
        private System.Windows.Forms.Button btCerca;
        private System.Windows.Forms.DataGridView dataGridViewListPatients;
        private System.Windows.Forms.CheckBox checkBoxRevoca;
        private System.Windows.Forms.Button btDownload;
        private System.Windows.Forms.Button brRinvia;
        private System.Windows.Forms.GroupBox Gruppo;
        private System.Windows.Forms.Label label4;
    }
}
