namespace GestioneAllegati
{
    partial class frmAdmin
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
            this.groupBoxAdmin = new System.Windows.Forms.GroupBox();
            this.buttonEliminaCloud = new System.Windows.Forms.Button();
            this.buttonAdminOrfani = new System.Windows.Forms.Button();
            this.buttonOrfani = new System.Windows.Forms.Button();
            this.textBoxOrfani = new System.Windows.Forms.TextBox();
            this.labelWarningOrfani = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelCloudMissing = new System.Windows.Forms.Label();
            this.textBoxCloudMissing = new System.Windows.Forms.TextBox();
            this.buttonAdminCloudMissing = new System.Windows.Forms.Button();
            this.groupBoxAdmin.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAdmin
            // 
            this.groupBoxAdmin.Controls.Add(this.buttonEliminaCloud);
            this.groupBoxAdmin.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxAdmin.Enabled = false;
            this.groupBoxAdmin.Location = new System.Drawing.Point(0, 201);
            this.groupBoxAdmin.Name = "groupBoxAdmin";
            this.groupBoxAdmin.Size = new System.Drawing.Size(459, 56);
            this.groupBoxAdmin.TabIndex = 0;
            this.groupBoxAdmin.TabStop = false;
            this.groupBoxAdmin.Text = "Amministrazione";
            this.groupBoxAdmin.Visible = false;
            // 
            // buttonEliminaCloud
            // 
            this.buttonEliminaCloud.Location = new System.Drawing.Point(128, 15);
            this.buttonEliminaCloud.Name = "buttonEliminaCloud";
            this.buttonEliminaCloud.Size = new System.Drawing.Size(255, 29);
            this.buttonEliminaCloud.TabIndex = 1;
            this.buttonEliminaCloud.Text = "Elimina tutti gli allegati su cloud";
            this.buttonEliminaCloud.UseVisualStyleBackColor = true;
            this.buttonEliminaCloud.Click += new System.EventHandler(this.buttonEliminaCloud_Click);
            // 
            // buttonAdminOrfani
            // 
            this.buttonAdminOrfani.Enabled = false;
            this.buttonAdminOrfani.Location = new System.Drawing.Point(380, 54);
            this.buttonAdminOrfani.Name = "buttonAdminOrfani";
            this.buttonAdminOrfani.Size = new System.Drawing.Size(73, 29);
            this.buttonAdminOrfani.TabIndex = 0;
            this.buttonAdminOrfani.Text = "Elimina";
            this.buttonAdminOrfani.UseVisualStyleBackColor = true;
            this.buttonAdminOrfani.Click += new System.EventHandler(this.buttonAdminOrfani_Click);
            // 
            // buttonOrfani
            // 
            this.buttonOrfani.Location = new System.Drawing.Point(121, 12);
            this.buttonOrfani.Name = "buttonOrfani";
            this.buttonOrfani.Size = new System.Drawing.Size(241, 28);
            this.buttonOrfani.TabIndex = 1;
            this.buttonOrfani.Text = "Cerca errori  per il paziente corrente";
            this.buttonOrfani.UseVisualStyleBackColor = true;
            this.buttonOrfani.Click += new System.EventHandler(this.buttonOrfani_Click);
            // 
            // textBoxOrfani
            // 
            this.textBoxOrfani.Location = new System.Drawing.Point(283, 61);
            this.textBoxOrfani.Name = "textBoxOrfani";
            this.textBoxOrfani.ReadOnly = true;
            this.textBoxOrfani.Size = new System.Drawing.Size(79, 22);
            this.textBoxOrfani.TabIndex = 2;
            // 
            // labelWarningOrfani
            // 
            this.labelWarningOrfani.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelWarningOrfani.Location = new System.Drawing.Point(0, 138);
            this.labelWarningOrfani.Name = "labelWarningOrfani";
            this.labelWarningOrfani.Size = new System.Drawing.Size(453, 57);
            this.labelWarningOrfani.TabIndex = 3;
            this.labelWarningOrfani.Text = "Suggerimenti: Sincronizzare il paziente, riaprire la finestra allegati e ripetere la ricerca. Oppure usare 'Collega a elemento clinico' nella  visualizzazione cloud per associare localmente l'allegato";
            this.labelWarningOrfani.Visible = false;
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(6, 61);
            this.labelTop.Name = "labelTop";
            this.labelTop.Padding = new System.Windows.Forms.Padding(3);
            this.labelTop.Size = new System.Drawing.Size(274, 22);
            this.labelTop.TabIndex = 4;
            this.labelTop.Text = "Allegati su cloud non legati ad allegati locali";
            // 
            // labelCloudMissing
            // 
            this.labelCloudMissing.AutoSize = true;
            this.labelCloudMissing.Location = new System.Drawing.Point(6, 95);
            this.labelCloudMissing.Name = "labelCloudMissing";
            this.labelCloudMissing.Padding = new System.Windows.Forms.Padding(3);
            this.labelCloudMissing.Size = new System.Drawing.Size(193, 22);
            this.labelCloudMissing.TabIndex = 5;
            this.labelCloudMissing.Text = "Allegati locali con cloud errato";
            // 
            // textBoxCloudMissing
            // 
            this.textBoxCloudMissing.Location = new System.Drawing.Point(283, 98);
            this.textBoxCloudMissing.Name = "textBoxCloudMissing";
            this.textBoxCloudMissing.ReadOnly = true;
            this.textBoxCloudMissing.Size = new System.Drawing.Size(79, 22);
            this.textBoxCloudMissing.TabIndex = 6;
            // 
            // buttonAdminCloudMissing
            // 
            this.buttonAdminCloudMissing.Enabled = false;
            this.buttonAdminCloudMissing.Location = new System.Drawing.Point(380, 95);
            this.buttonAdminCloudMissing.Name = "buttonAdminCloudMissing";
            this.buttonAdminCloudMissing.Size = new System.Drawing.Size(73, 29);
            this.buttonAdminCloudMissing.TabIndex = 7;
            this.buttonAdminCloudMissing.Text = "Elimina";
            this.buttonAdminCloudMissing.UseVisualStyleBackColor = true;
            this.buttonAdminCloudMissing.Click += new System.EventHandler(this.buttonAdminCloudMissing_Click);
            // 
            // frmAdmin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 257);
            this.Controls.Add(this.buttonAdminCloudMissing);
            this.Controls.Add(this.textBoxCloudMissing);
            this.Controls.Add(this.labelCloudMissing);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.buttonAdminOrfani);
            this.Controls.Add(this.labelWarningOrfani);
            this.Controls.Add(this.textBoxOrfani);
            this.Controls.Add(this.buttonOrfani);
            this.Controls.Add(this.groupBoxAdmin);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdmin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gestione Allegati - amministrazione cloud";
            this.groupBoxAdmin.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxAdmin;
        private System.Windows.Forms.Button buttonOrfani;
        private System.Windows.Forms.TextBox textBoxOrfani;
        private System.Windows.Forms.Label labelWarningOrfani;
        private System.Windows.Forms.Button buttonAdminOrfani;
        private System.Windows.Forms.Button buttonEliminaCloud;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelCloudMissing;
        private System.Windows.Forms.TextBox textBoxCloudMissing;
        private System.Windows.Forms.Button buttonAdminCloudMissing;
    }
}
