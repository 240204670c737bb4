namespace HealthBook
{
    partial class grbPermessi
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.grpb_permessi_default = new System.Windows.Forms.GroupBox();
            this.grbDescrizionePermesso = new System.Windows.Forms.GroupBox();
            this.lblInfoPermesso = new System.Windows.Forms.Label();
            this.chk_autorilevamento_misure = new System.Windows.Forms.CheckBox();
            this.chk_documenti = new System.Windows.Forms.CheckBox();
            this.chk_richieste_appuntamenti = new System.Windows.Forms.CheckBox();
            this.chk_invio_messaggi = new System.Windows.Forms.CheckBox();
            this.chk_richieste_prescrizioni = new System.Windows.Forms.CheckBox();
            this.grpb_permessi_default.SuspendLayout();
            this.grbDescrizionePermesso.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpb_permessi_default
            // 
            this.grpb_permessi_default.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpb_permessi_default.Controls.Add(this.grbDescrizionePermesso);
            this.grpb_permessi_default.Controls.Add(this.chk_autorilevamento_misure);
            this.grpb_permessi_default.Controls.Add(this.chk_documenti);
            this.grpb_permessi_default.Controls.Add(this.chk_richieste_appuntamenti);
            this.grpb_permessi_default.Controls.Add(this.chk_invio_messaggi);
            this.grpb_permessi_default.Controls.Add(this.chk_richieste_prescrizioni);
            this.grpb_permessi_default.Location = new System.Drawing.Point(4, 3);
            this.grpb_permessi_default.Name = "grpb_permessi_default";
            this.grpb_permessi_default.Size = new System.Drawing.Size(476, 228);
            this.grpb_permessi_default.TabIndex = 2;
            this.grpb_permessi_default.TabStop = false;
            this.grpb_permessi_default.Text = "Permessi default";
            // 
            // grbDescrizionePermesso
            // 
            this.grbDescrizionePermesso.Controls.Add(this.lblInfoPermesso);
            this.grbDescrizionePermesso.Location = new System.Drawing.Point(191, 29);
            this.grbDescrizionePermesso.Name = "grbDescrizionePermesso";
            this.grbDescrizionePermesso.Size = new System.Drawing.Size(267, 144);
            this.grbDescrizionePermesso.TabIndex = 21;
            this.grbDescrizionePermesso.TabStop = false;
            // 
            // lblInfoPermesso
            // 
            this.lblInfoPermesso.Location = new System.Drawing.Point(3, 15);
            this.lblInfoPermesso.Name = "lblInfoPermesso";
            this.lblInfoPermesso.Size = new System.Drawing.Size(258, 120);
            this.lblInfoPermesso.TabIndex = 24;
            this.lblInfoPermesso.Text = "Breve descrizione del permesso selezionato";
            // 
            // chk_autorilevamento_misure
            // 
            this.chk_autorilevamento_misure.AutoSize = true;
            this.chk_autorilevamento_misure.Location = new System.Drawing.Point(37, 75);
            this.chk_autorilevamento_misure.Name = "chk_autorilevamento_misure";
            this.chk_autorilevamento_misure.Size = new System.Drawing.Size(125, 17);
            this.chk_autorilevamento_misure.TabIndex = 20;
            this.chk_autorilevamento_misure.Text = "Invio Automisurazioni";
            this.chk_autorilevamento_misure.UseVisualStyleBackColor = true;
            this.chk_autorilevamento_misure.Enter += new System.EventHandler(this.chk_autorilevamento_misure_Enter);
            // 
            // chk_documenti
            // 
            this.chk_documenti.AutoSize = true;
            this.chk_documenti.Location = new System.Drawing.Point(59, 171);
            this.chk_documenti.Name = "chk_documenti";
            this.chk_documenti.Size = new System.Drawing.Size(103, 17);
            this.chk_documenti.TabIndex = 6;
            this.chk_documenti.Text = "Invio Documenti";
            this.chk_documenti.UseVisualStyleBackColor = true;
            this.chk_documenti.CheckedChanged += new System.EventHandler(this.chk_documenti_CheckedChanged);
            this.chk_documenti.Enter += new System.EventHandler(this.chk_documenti_Enter);
            // 
            // chk_richieste_appuntamenti
            // 
            this.chk_richieste_appuntamenti.AutoSize = true;
            this.chk_richieste_appuntamenti.Location = new System.Drawing.Point(37, 111);
            this.chk_richieste_appuntamenti.Name = "chk_richieste_appuntamenti";
            this.chk_richieste_appuntamenti.Size = new System.Drawing.Size(138, 17);
            this.chk_richieste_appuntamenti.TabIndex = 3;
            this.chk_richieste_appuntamenti.Text = "Richieste Appuntamenti";
            this.chk_richieste_appuntamenti.UseVisualStyleBackColor = true;
            this.chk_richieste_appuntamenti.Enter += new System.EventHandler(this.chk_richieste_appuntamenti_Enter);
            // 
            // chk_invio_messaggi
            // 
            this.chk_invio_messaggi.AutoSize = true;
            this.chk_invio_messaggi.Location = new System.Drawing.Point(37, 147);
            this.chk_invio_messaggi.Name = "chk_invio_messaggi";
            this.chk_invio_messaggi.Size = new System.Drawing.Size(97, 17);
            this.chk_invio_messaggi.TabIndex = 2;
            this.chk_invio_messaggi.Text = "Invio Messaggi";
            this.chk_invio_messaggi.UseVisualStyleBackColor = true;
            this.chk_invio_messaggi.CheckedChanged += new System.EventHandler(this.chk_invio_messaggi_CheckedChanged);
            this.chk_invio_messaggi.Enter += new System.EventHandler(this.chk_invio_messaggi_Enter);
            // 
            // chk_richieste_prescrizioni
            // 
            this.chk_richieste_prescrizioni.AutoSize = true;
            this.chk_richieste_prescrizioni.Location = new System.Drawing.Point(37, 39);
            this.chk_richieste_prescrizioni.Name = "chk_richieste_prescrizioni";
            this.chk_richieste_prescrizioni.Size = new System.Drawing.Size(126, 17);
            this.chk_richieste_prescrizioni.TabIndex = 1;
            this.chk_richieste_prescrizioni.Text = "Richieste Prescrizioni";
            this.chk_richieste_prescrizioni.UseVisualStyleBackColor = true;
            this.chk_richieste_prescrizioni.Enter += new System.EventHandler(this.chk_richieste_prescrizioni_Enter);
            // 
            // grbPermessi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpb_permessi_default);
            this.Name = "grbPermessi";
            this.Size = new System.Drawing.Size(487, 237);
            this.grpb_permessi_default.ResumeLayout(false);
            this.grpb_permessi_default.PerformLayout();
            this.grbDescrizionePermesso.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpb_permessi_default;
        private System.Windows.Forms.CheckBox chk_richieste_appuntamenti;
        private System.Windows.Forms.CheckBox chk_invio_messaggi;
        private System.Windows.Forms.CheckBox chk_richieste_prescrizioni;
        private System.Windows.Forms.CheckBox chk_documenti;
        private System.Windows.Forms.CheckBox chk_autorilevamento_misure;
        private System.Windows.Forms.GroupBox grbDescrizionePermesso;
        private System.Windows.Forms.Label lblInfoPermesso;
    }
}
