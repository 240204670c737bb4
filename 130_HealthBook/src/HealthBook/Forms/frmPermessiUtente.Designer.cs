namespace HealthBook.Forms
{
    partial class frmPermessiUtente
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPermessiUtente));
            this.lblMedico = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grpb_controllo_pendenze = new System.Windows.Forms.GroupBox();
            this.chk_singolo_paziente = new System.Windows.Forms.CheckBox();
            this.combo_numero_ripetizioni_ciclo = new System.Windows.Forms.ComboBox();
            this.chk_pendenze_controllo_ciclico = new System.Windows.Forms.CheckBox();
            this.chk_pendenze_controllo_avvio = new System.Windows.Forms.CheckBox();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.btnConferma = new System.Windows.Forms.Button();
            this.grbPermessiNuovoUtente = new grbPermessi();
            this.grpbNotifiche = new System.Windows.Forms.GroupBox();
            this.chkAbilitaMsg = new System.Windows.Forms.CheckBox();
            this.chkAbilitaCollaboratoriAdArruolare = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.grpb_controllo_pendenze.SuspendLayout();
            this.grpbNotifiche.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMedico
            // 
            this.lblMedico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMedico.Location = new System.Drawing.Point(61, 12);
            this.lblMedico.Name = "lblMedico";
            this.lblMedico.Size = new System.Drawing.Size(505, 68);
            this.lblMedico.TabIndex = 9;
            this.lblMedico.Text = resources.GetString("lblMedico.Text");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(18, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 36);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // grpb_controllo_pendenze
            // 
            this.grpb_controllo_pendenze.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpb_controllo_pendenze.Controls.Add(this.chk_singolo_paziente);
            this.grpb_controllo_pendenze.Controls.Add(this.combo_numero_ripetizioni_ciclo);
            this.grpb_controllo_pendenze.Controls.Add(this.chk_pendenze_controllo_ciclico);
            this.grpb_controllo_pendenze.Controls.Add(this.chk_pendenze_controllo_avvio);
            this.grpb_controllo_pendenze.Location = new System.Drawing.Point(18, 388);
            this.grpb_controllo_pendenze.Name = "grpb_controllo_pendenze";
            this.grpb_controllo_pendenze.Size = new System.Drawing.Size(537, 115);
            this.grpb_controllo_pendenze.TabIndex = 11;
            this.grpb_controllo_pendenze.TabStop = false;
            this.grpb_controllo_pendenze.Text = "Pendenze";
            // 
            // chk_singolo_paziente
            // 
            this.chk_singolo_paziente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chk_singolo_paziente.AutoSize = true;
            this.chk_singolo_paziente.Enabled = false;
            this.chk_singolo_paziente.Location = new System.Drawing.Point(15, 80);
            this.chk_singolo_paziente.Name = "chk_singolo_paziente";
            this.chk_singolo_paziente.Size = new System.Drawing.Size(353, 17);
            this.chk_singolo_paziente.TabIndex = 17;
            this.chk_singolo_paziente.Text = "Controllo su singolo paziente (effettuato su entrata in visita di Millewin)";
            this.chk_singolo_paziente.UseVisualStyleBackColor = true;
            // 
            // combo_numero_ripetizioni_ciclo
            // 
            this.combo_numero_ripetizioni_ciclo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.combo_numero_ripetizioni_ciclo.FormattingEnabled = true;
            this.combo_numero_ripetizioni_ciclo.Location = new System.Drawing.Point(143, 48);
            this.combo_numero_ripetizioni_ciclo.Margin = new System.Windows.Forms.Padding(2);
            this.combo_numero_ripetizioni_ciclo.Name = "combo_numero_ripetizioni_ciclo";
            this.combo_numero_ripetizioni_ciclo.Size = new System.Drawing.Size(107, 21);
            this.combo_numero_ripetizioni_ciclo.TabIndex = 16;
            // 
            // chk_pendenze_controllo_ciclico
            // 
            this.chk_pendenze_controllo_ciclico.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chk_pendenze_controllo_ciclico.AutoSize = true;
            this.chk_pendenze_controllo_ciclico.Location = new System.Drawing.Point(15, 52);
            this.chk_pendenze_controllo_ciclico.Name = "chk_pendenze_controllo_ciclico";
            this.chk_pendenze_controllo_ciclico.Size = new System.Drawing.Size(123, 17);
            this.chk_pendenze_controllo_ciclico.TabIndex = 8;
            this.chk_pendenze_controllo_ciclico.Text = "Controllo ciclico ogni";
            this.chk_pendenze_controllo_ciclico.UseVisualStyleBackColor = true;
            this.chk_pendenze_controllo_ciclico.CheckedChanged += new System.EventHandler(this.chk_pendenze_controllo_ciclico_CheckedChanged);
            // 
            // chk_pendenze_controllo_avvio
            // 
            this.chk_pendenze_controllo_avvio.AutoSize = true;
            this.chk_pendenze_controllo_avvio.Location = new System.Drawing.Point(15, 25);
            this.chk_pendenze_controllo_avvio.Name = "chk_pendenze_controllo_avvio";
            this.chk_pendenze_controllo_avvio.Size = new System.Drawing.Size(180, 17);
            this.chk_pendenze_controllo_avvio.TabIndex = 7;
            this.chk_pendenze_controllo_avvio.Text = "Controllo all'avvio del programma";
            this.chk_pendenze_controllo_avvio.UseVisualStyleBackColor = true;
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("btnAnnulla.Image")));
            this.btnAnnulla.Location = new System.Drawing.Point(483, 509);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(73, 42);
            this.btnAnnulla.TabIndex = 15;
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            this.btnAnnulla.MouseHover += new System.EventHandler(this.btnAnnulla_MouseHover);
            // 
            // btnConferma
            // 
            this.btnConferma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConferma.Image = ((System.Drawing.Image)(resources.GetObject("btnConferma.Image")));
            this.btnConferma.Location = new System.Drawing.Point(408, 509);
            this.btnConferma.Name = "btnConferma";
            this.btnConferma.Size = new System.Drawing.Size(73, 42);
            this.btnConferma.TabIndex = 14;
            this.btnConferma.UseVisualStyleBackColor = true;
            this.btnConferma.Click += new System.EventHandler(this.btnConferma_Click);
            this.btnConferma.MouseHover += new System.EventHandler(this.btnConferma_MouseHover);
            // 
            // grbPermessiNuovoUtente
            // 
            this.grbPermessiNuovoUtente.Location = new System.Drawing.Point(13, 84);
            this.grbPermessiNuovoUtente.Margin = new System.Windows.Forms.Padding(4);
            this.grbPermessiNuovoUtente.Name = "grbPermessiNuovoUtente";
            this.grbPermessiNuovoUtente.Size = new System.Drawing.Size(601, 240);
            this.grbPermessiNuovoUtente.TabIndex = 10;
            // 
            // grpbNotifiche
            // 
            this.grpbNotifiche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpbNotifiche.Controls.Add(this.chkAbilitaCollaboratoriAdArruolare);
            this.grpbNotifiche.Controls.Add(this.chkAbilitaMsg);
            this.grpbNotifiche.Location = new System.Drawing.Point(19, 309);
            this.grpbNotifiche.Name = "grpbNotifiche";
            this.grpbNotifiche.Size = new System.Drawing.Size(537, 73);
            this.grpbNotifiche.TabIndex = 16;
            this.grpbNotifiche.TabStop = false;
            this.grpbNotifiche.Text = "Opzioni:";
            // 
            // chkAbilitaMsg
            // 
            this.chkAbilitaMsg.AutoSize = true;
            this.chkAbilitaMsg.Location = new System.Drawing.Point(15, 25);
            this.chkAbilitaMsg.Name = "chkAbilitaMsg";
            this.chkAbilitaMsg.Size = new System.Drawing.Size(394, 17);
            this.chkAbilitaMsg.TabIndex = 7;
            this.chkAbilitaMsg.Text = "Consenti ai sostituti di gestire le automisurazioni e i messaggi inviati dai pazienti";
            this.chkAbilitaMsg.UseVisualStyleBackColor = true;
            this.chkAbilitaMsg.CheckedChanged += new System.EventHandler(this.chkAbilitaMsg_CheckedChanged);
            // 
            // chkAbilitaCollaboratoriAdArruolare
            // 
            this.chkAbilitaCollaboratoriAdArruolare.AutoSize = true;
            this.chkAbilitaCollaboratoriAdArruolare.Location = new System.Drawing.Point(15, 48);
            this.chkAbilitaCollaboratoriAdArruolare.Name = "chkAbilitaCollaboratoriAdArruolare";
            this.chkAbilitaCollaboratoriAdArruolare.Size = new System.Drawing.Size(281, 17);
            this.chkAbilitaCollaboratoriAdArruolare.TabIndex = 18;
            this.chkAbilitaCollaboratoriAdArruolare.Text = "Consenti ai collaboratori associati di arruolare i pazienti";
            this.chkAbilitaCollaboratoriAdArruolare.UseVisualStyleBackColor = true;
            this.chkAbilitaCollaboratoriAdArruolare.MouseHover += new System.EventHandler(this.chkAbilitaCollaboratoriAdArruolare_MouseHover);
            // 
            // frmPermessiUtente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 563);
            this.Controls.Add(this.grpbNotifiche);
            this.Controls.Add(this.grbPermessiNuovoUtente);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnConferma);
            this.Controls.Add(this.grpb_controllo_pendenze);
            this.Controls.Add(this.lblMedico);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPermessiUtente";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Impostazione Permessi";
            this.Load += new System.EventHandler(this.frmPermessiUtente_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.grpb_controllo_pendenze.ResumeLayout(false);
            this.grpb_controllo_pendenze.PerformLayout();
            this.grpbNotifiche.ResumeLayout(false);
            this.grpbNotifiche.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblMedico;
        private System.Windows.Forms.PictureBox pictureBox1;
        private grbPermessi grbPermessiNuovoUtente;
        private System.Windows.Forms.GroupBox grpb_controllo_pendenze;
        private System.Windows.Forms.CheckBox chk_pendenze_controllo_ciclico;
        private System.Windows.Forms.CheckBox chk_pendenze_controllo_avvio;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.Button btnConferma;
        private System.Windows.Forms.ComboBox combo_numero_ripetizioni_ciclo;
        private System.Windows.Forms.CheckBox chk_singolo_paziente;
        private System.Windows.Forms.GroupBox grpbNotifiche;
        private System.Windows.Forms.CheckBox chkAbilitaMsg;
        private System.Windows.Forms.CheckBox chkAbilitaCollaboratoriAdArruolare;
    }
}
