namespace GestioneAllegati
{
    partial class ctrlPdfReader
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picPdf;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.HScrollBar hScrollBar1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void _initializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.picPdf = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPdf)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.buttonPrevious);
            this.panel1.Controls.Add(this.buttonNext);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(779, 26);
            this.panel1.TabIndex = 2;
            this.panel1.MouseHover += new System.EventHandler(this.ctrlPdfReader_MouseHover);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.BackgroundImage = global::GestioneAllegati.Properties.Resources.back;
            this.buttonPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonPrevious.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPrevious.Enabled = false;
            this.buttonPrevious.Location = new System.Drawing.Point(0, 0);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(60, 26);
            this.buttonPrevious.TabIndex = 1;
            this.buttonPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            this.buttonPrevious.MouseHover += new System.EventHandler(this.ctrlPdfReader_MouseHover);
            // 
            // buttonNext
            // 
            this.buttonNext.BackgroundImage = global::GestioneAllegati.Properties.Resources.forward;
            this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNext.Enabled = false;
            this.buttonNext.Location = new System.Drawing.Point(719, 0);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(60, 26);
            this.buttonNext.TabIndex = 0;
            this.buttonNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.MouseHover += new System.EventHandler(this.ctrlPdfReader_MouseHover);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(762, 26);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 475);
            this.vScrollBar1.TabIndex = 3;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            this.vScrollBar1.MouseHover += new System.EventHandler(this.ctrlPdfReader_MouseHover);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 501);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(779, 17);
            this.hScrollBar1.TabIndex = 4;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            this.hScrollBar1.MouseHover += new System.EventHandler(this.ctrlPdfReader_MouseHover);
            // 
            // picPdf
            // 
            this.picPdf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPdf.Location = new System.Drawing.Point(0, 26);
            this.picPdf.Name = "picPdf";
            this.picPdf.Size = new System.Drawing.Size(762, 475);
            this.picPdf.TabIndex = 0;
            this.picPdf.TabStop = false;
            this.picPdf.Paint += new System.Windows.Forms.PaintEventHandler(this.picPdf_Paint);
            this.picPdf.MouseHover += new System.EventHandler(this.ctrlPdfReader_MouseHover);
            // 
            // ctrlPdfReader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.picPdf);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.hScrollBar1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlPdfReader";
            this.Size = new System.Drawing.Size(779, 518);
            this.SizeChanged += new System.EventHandler(this.ctrlPdfReader_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctrlPdfReader_KeyDown);
            this.MouseHover += new System.EventHandler(this.ctrlPdfReader_MouseHover);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPdf)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
