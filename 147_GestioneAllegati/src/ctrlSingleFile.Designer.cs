namespace GestioneAllegati
{
    partial class ctrlSingleFile
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Liberare le risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate; in caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelNome = new System.Windows.Forms.Label();
            this.checkBoxAllegato = new System.Windows.Forms.CheckBox();
            this.panelChild = new System.Windows.Forms.Panel();
            this.pictureBoxBottom = new System.Windows.Forms.PictureBox();
            this.pictureBoxTop = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelData = new System.Windows.Forms.Label();
            this.labelInfo = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBoxCloud = new System.Windows.Forms.PictureBox();
            this.pictureBoxTipo = new System.Windows.Forms.PictureBox();
            this.panelChild.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCloud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipo)).BeginInit();
            this.SuspendLayout();
            // 
            // labelNome
            // 
            this.labelNome.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNome.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelNome.Location = new System.Drawing.Point(0, 16);
            this.labelNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNome.Name = "labelNome";
            this.labelNome.Size = new System.Drawing.Size(147, 40);
            this.labelNome.TabIndex = 1;
            this.labelNome.Text = "testo";
            this.labelNome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNome.Click += new System.EventHandler(this.ctrlSingleFile_Click);
            this.labelNome.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.labelNome.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            this.labelNome.MouseHover += new System.EventHandler(this.labelNome_MouseHover);
            // 
            // checkBoxAllegato
            // 
            this.checkBoxAllegato.AutoSize = true;
            this.checkBoxAllegato.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkBoxAllegato.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxAllegato.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxAllegato.Location = new System.Drawing.Point(12, 0);
            this.checkBoxAllegato.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxAllegato.Name = "checkBoxAllegato";
            this.checkBoxAllegato.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.checkBoxAllegato.Size = new System.Drawing.Size(18, 56);
            this.checkBoxAllegato.TabIndex = 3;
            this.checkBoxAllegato.UseVisualStyleBackColor = true;
            this.checkBoxAllegato.CheckedChanged += new System.EventHandler(this.checkBoxAllegato_CheckedChanged);
            this.checkBoxAllegato.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.checkBoxAllegato.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            // 
            // panelChild
            // 
            this.panelChild.Controls.Add(this.pictureBoxBottom);
            this.panelChild.Controls.Add(this.pictureBoxTop);
            this.panelChild.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelChild.Location = new System.Drawing.Point(0, 0);
            this.panelChild.Name = "panelChild";
            this.panelChild.Size = new System.Drawing.Size(12, 56);
            this.panelChild.TabIndex = 5;
            this.panelChild.Visible = false;
            this.panelChild.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.panelChild.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            // 
            // pictureBoxBottom
            // 
            this.pictureBoxBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBoxBottom.Image = global::GestioneAllegati.Properties.Resources.childBottom;
            this.pictureBoxBottom.Location = new System.Drawing.Point(0, 28);
            this.pictureBoxBottom.Name = "pictureBoxBottom";
            this.pictureBoxBottom.Size = new System.Drawing.Size(12, 28);
            this.pictureBoxBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxBottom.TabIndex = 5;
            this.pictureBoxBottom.TabStop = false;
            this.pictureBoxBottom.Visible = false;
            this.pictureBoxBottom.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.pictureBoxBottom.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxTop.Image = global::GestioneAllegati.Properties.Resources.childTop;
            this.pictureBoxTop.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxTop.Name = "pictureBoxTop";
            this.pictureBoxTop.Size = new System.Drawing.Size(12, 28);
            this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTop.TabIndex = 4;
            this.pictureBoxTop.TabStop = false;
            this.pictureBoxTop.Visible = false;
            this.pictureBoxTop.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.pictureBoxTop.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelInfo);
            this.panel1.Controls.Add(this.labelData);
            this.panel1.Controls.Add(this.labelNome);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(30, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(147, 56);
            this.panel1.TabIndex = 6;
            // 
            // labelData
            // 
            this.labelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelData.Location = new System.Drawing.Point(0, 0);
            this.labelData.Name = "labelData";
            this.labelData.Size = new System.Drawing.Size(147, 16);
            this.labelData.TabIndex = 2;
            this.labelData.Text = "data";
            this.labelData.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelData.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.labelData.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfo.Image = global::GestioneAllegati.Properties.Resources.info16;
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(17, 16);
            this.labelInfo.TabIndex = 3;
            this.labelInfo.Text = "   ";
            this.labelInfo.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBoxCloud);
            this.panel2.Controls.Add(this.pictureBoxTipo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(177, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(28, 56);
            this.panel2.TabIndex = 3;
            // 
            // pictureBoxCloud
            // 
            this.pictureBoxCloud.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBoxCloud.Image = global::GestioneAllegati.Properties.Resources.cloudOff;
            this.pictureBoxCloud.Location = new System.Drawing.Point(0, 28);
            this.pictureBoxCloud.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxCloud.Name = "pictureBoxCloud";
            this.pictureBoxCloud.Size = new System.Drawing.Size(28, 28);
            this.pictureBoxCloud.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCloud.TabIndex = 2;
            this.pictureBoxCloud.TabStop = false;
            this.pictureBoxCloud.Click += new System.EventHandler(this.ctrlSingleFile_Click);
            this.pictureBoxCloud.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.pictureBoxCloud.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            this.pictureBoxCloud.MouseHover += new System.EventHandler(this.pictureBoxCloud_MouseHover);
            // 
            // pictureBoxTipo
            // 
            this.pictureBoxTipo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxTipo.Image = global::GestioneAllegati.Properties.Resources.help;
            this.pictureBoxTipo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxTipo.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxTipo.Name = "pictureBoxTipo";
            this.pictureBoxTipo.Size = new System.Drawing.Size(28, 28);
            this.pictureBoxTipo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxTipo.TabIndex = 0;
            this.pictureBoxTipo.TabStop = false;
            this.pictureBoxTipo.Click += new System.EventHandler(this.ctrlSingleFile_Click);
            this.pictureBoxTipo.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.pictureBoxTipo.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            // 
            // ctrlSingleFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.checkBoxAllegato);
            this.Controls.Add(this.panelChild);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ctrlSingleFile";
            this.Size = new System.Drawing.Size(205, 56);
            this.Click += new System.EventHandler(this.ctrlSingleFile_Click);
            this.MouseEnter += new System.EventHandler(this.ctrlSingleFile_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.ctrlSingleFile_MouseLeave);
            this.panelChild.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCloud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxTipo;
        private System.Windows.Forms.Label labelNome;
        private System.Windows.Forms.PictureBox pictureBoxCloud;
        private System.Windows.Forms.CheckBox checkBoxAllegato;
        private System.Windows.Forms.PictureBox pictureBoxTop;
        private System.Windows.Forms.Panel panelChild;
        private System.Windows.Forms.PictureBox pictureBoxBottom;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelData;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelInfo;
    }
}
