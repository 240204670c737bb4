namespace HealthBook
{
    partial class panelMedico
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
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
        /// Metodo necessario per il supporto della finestra di progettazione.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(panelMedico));
            this.txtUtente = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblAlertAssenzaAmbulatori = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.btnAggiungiAmbulatorio = new System.Windows.Forms.Button();
            this.dgvAmbulatori = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSalvaRecapiti = new System.Windows.Forms.Button();
            this.txtCellulare = new System.Windows.Forms.TextBox();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMedico = new System.Windows.Forms.Label();
            this.btnImpostazioni = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnAggiungiMessaggio = new System.Windows.Forms.Button();
            this.dgvMessaggiMedico = new System.Windows.Forms.DataGridView();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.chkNotificheAttive = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAmbulatori)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMessaggiMedico)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUtente
            // 
            this.txtUtente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUtente.Location = new System.Drawing.Point(91, 61);
            this.txtUtente.Name = "txtUtente";
            this.txtUtente.ReadOnly = true;
            this.txtUtente.Size = new System.Drawing.Size(313, 20);
            this.txtUtente.TabIndex = 29;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblAlertAssenzaAmbulatori);
            this.groupBox2.Controls.Add(this.pictureBox4);
            this.groupBox2.Controls.Add(this.btnAggiungiAmbulatorio);
            this.groupBox2.Controls.Add(this.dgvAmbulatori);
            this.groupBox2.Location = new System.Drawing.Point(24, 160);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(539, 150);
            this.groupBox2.TabIndex = 27;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "       Ambulatori:";
            // 
            // lblAlertAssenzaAmbulatori
            // 
            this.lblAlertAssenzaAmbulatori.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblAlertAssenzaAmbulatori.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAlertAssenzaAmbulatori.ForeColor = System.Drawing.Color.DarkRed;
            this.lblAlertAssenzaAmbulatori.Location = new System.Drawing.Point(23, 59);
            this.lblAlertAssenzaAmbulatori.Name = "lblAlertAssenzaAmbulatori";
            this.lblAlertAssenzaAmbulatori.Size = new System.Drawing.Size(436, 40);
            this.lblAlertAssenzaAmbulatori.TabIndex = 49;
            this.lblAlertAssenzaAmbulatori.Text = "Inserire gli ambulatori per far accedere i pazienti alla funzione prenotazione visite!";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(29, 24);
            this.pictureBox4.TabIndex = 36;
            this.pictureBox4.TabStop = false;
            // 
            // btnAggiungiAmbulatorio
            // 
            this.btnAggiungiAmbulatorio.Image = ((System.Drawing.Image)(resources.GetObject("btnAggiungiAmbulatorio.Image")));
            this.btnAggiungiAmbulatorio.Location = new System.Drawing.Point(497, 25);
            this.btnAggiungiAmbulatorio.Name = "btnAggiungiAmbulatorio";
            this.btnAggiungiAmbulatorio.Size = new System.Drawing.Size(36, 31);
            this.btnAggiungiAmbulatorio.TabIndex = 41;
            this.btnAggiungiAmbulatorio.UseVisualStyleBackColor = true;
            this.btnAggiungiAmbulatorio.Click += new System.EventHandler(this.btnAggiungiAmbulatorio_Click);
            // 
            // dgvAmbulatori
            // 
            this.dgvAmbulatori.AllowUserToAddRows = false;
            this.dgvAmbulatori.AllowUserToDeleteRows = false;
            this.dgvAmbulatori.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAmbulatori.Location = new System.Drawing.Point(6, 25);
            this.dgvAmbulatori.Name = "dgvAmbulatori";
            this.dgvAmbulatori.Size = new System.Drawing.Size(485, 113);
            this.dgvAmbulatori.TabIndex = 40;
            this.dgvAmbulatori.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAmbulatori_CellContentClick);
            this.dgvAmbulatori.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvAmbulatori_CellPainting);
            this.dgvAmbulatori.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvAmbulatori_DataError);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSalvaRecapiti);
            this.groupBox1.Controls.Add(this.txtCellulare);
            this.groupBox1.Controls.Add(this.txtEMail);
            this.groupBox1.Controls.Add(this.pictureBox3);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Location = new System.Drawing.Point(24, 90);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(539, 60);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Recapiti";
            // 
            // btnSalvaRecapiti
            // 
            this.btnSalvaRecapiti.Image = ((System.Drawing.Image)(resources.GetObject("btnSalvaRecapiti.Image")));
            this.btnSalvaRecapiti.Location = new System.Drawing.Point(497, 22);
            this.btnSalvaRecapiti.Name = "btnSalvaRecapiti";
            this.btnSalvaRecapiti.Size = new System.Drawing.Size(35, 31);
            this.btnSalvaRecapiti.TabIndex = 32;
            this.btnSalvaRecapiti.UseVisualStyleBackColor = true;
            this.btnSalvaRecapiti.Click += new System.EventHandler(this.btnSalvaRecapiti_Click);
            // 
            // txtCellulare
            // 
            this.txtCellulare.Location = new System.Drawing.Point(61, 27);
            this.txtCellulare.Name = "txtCellulare";
            this.txtCellulare.Size = new System.Drawing.Size(154, 20);
            this.txtCellulare.TabIndex = 13;
            this.txtCellulare.TextChanged += new System.EventHandler(this.txtCellulare_TextChanged);
            // 
            // txtEMail
            // 
            this.txtEMail.Location = new System.Drawing.Point(268, 28);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(212, 20);
            this.txtEMail.TabIndex = 12;
            this.txtEMail.TextChanged += new System.EventHandler(this.txtEMail_TextChanged);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(233, 19);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(29, 29);
            this.pictureBox3.TabIndex = 11;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(26, 19);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(29, 29);
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Username:";
            // 
            // lblMedico
            // 
            this.lblMedico.AutoSize = true;
            this.lblMedico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMedico.Location = new System.Drawing.Point(65, 22);
            this.lblMedico.Name = "lblMedico";
            this.lblMedico.Size = new System.Drawing.Size(94, 16);
            this.lblMedico.TabIndex = 23;
            this.lblMedico.Text = "Dati Medico ";
            // 
            // btnImpostazioni
            // 
            this.btnImpostazioni.Image = global::HealthBook.Properties.Resources.SALUTEPERSONALEConfig1;
            this.btnImpostazioni.Location = new System.Drawing.Point(490, 475);
            this.btnImpostazioni.Name = "btnImpostazioni";
            this.btnImpostazioni.Size = new System.Drawing.Size(73, 42);
            this.btnImpostazioni.TabIndex = 32;
            this.btnImpostazioni.UseVisualStyleBackColor = true;
            this.btnImpostazioni.Click += new System.EventHandler(this.btnImpostazioni_Click);
            this.btnImpostazioni.MouseHover += new System.EventHandler(this.btnImpostazioni_MouseHover);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(11, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 36);
            this.pictureBox1.TabIndex = 22;
            this.pictureBox1.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkNotificheAttive);
            this.groupBox3.Controls.Add(this.btnAggiungiMessaggio);
            this.groupBox3.Controls.Add(this.dgvMessaggiMedico);
            this.groupBox3.Location = new System.Drawing.Point(24, 323);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(539, 145);
            this.groupBox3.TabIndex = 36;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "       Messaggi per i pazienti:";
            // 
            // btnAggiungiMessaggio
            // 
            this.btnAggiungiMessaggio.Image = ((System.Drawing.Image)(resources.GetObject("btnAggiungiMessaggio.Image")));
            this.btnAggiungiMessaggio.Location = new System.Drawing.Point(497, 25);
            this.btnAggiungiMessaggio.Name = "btnAggiungiMessaggio";
            this.btnAggiungiMessaggio.Size = new System.Drawing.Size(36, 31);
            this.btnAggiungiMessaggio.TabIndex = 42;
            this.btnAggiungiMessaggio.UseVisualStyleBackColor = true;
            this.btnAggiungiMessaggio.Click += new System.EventHandler(this.btnAgiungiMessaggio_Click);
            // 
            // dgvMessaggiMedico
            // 
            this.dgvMessaggiMedico.AllowUserToAddRows = false;
            this.dgvMessaggiMedico.AllowUserToDeleteRows = false;
            this.dgvMessaggiMedico.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMessaggiMedico.Location = new System.Drawing.Point(6, 25);
            this.dgvMessaggiMedico.Name = "dgvMessaggiMedico";
            this.dgvMessaggiMedico.Size = new System.Drawing.Size(485, 110);
            this.dgvMessaggiMedico.TabIndex = 34;
            this.dgvMessaggiMedico.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMessaggiMedico_CellContentClick);
            this.dgvMessaggiMedico.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvMessaggiMedico_CellPainting);
            this.dgvMessaggiMedico.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvMessaggiMedico_RowPostPaint);
            this.dgvMessaggiMedico.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dgvMessaggiMedico_RowPrePaint);
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(24, 321);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(29, 24);
            this.pictureBox5.TabIndex = 38;
            this.pictureBox5.TabStop = false;
            // 
            // chkNotificheAttive
            // 
            this.chkNotificheAttive.AutoSize = true;
            this.chkNotificheAttive.Location = new System.Drawing.Point(155, 0);
            this.chkNotificheAttive.Name = "chkNotificheAttive";
            this.chkNotificheAttive.Size = new System.Drawing.Size(119, 17);
            this.chkNotificheAttive.TabIndex = 43;
            this.chkNotificheAttive.Text = "Solo messaggi attivi";
            this.chkNotificheAttive.UseVisualStyleBackColor = true;
            this.chkNotificheAttive.CheckedChanged += new System.EventHandler(this.chkNotificheAttive_CheckedChanged);
            // 
            // panelMedico
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.btnImpostazioni);
            this.Controls.Add(this.txtUtente);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblMedico);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Name = "panelMedico";
            this.Size = new System.Drawing.Size(580, 520);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAmbulatori)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMessaggiMedico)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtUtente;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtCellulare;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblMedico;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnImpostazioni;
        private System.Windows.Forms.DataGridView dgvAmbulatori;
        private System.Windows.Forms.Button btnAggiungiAmbulatorio;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnAggiungiMessaggio;
        private System.Windows.Forms.DataGridView dgvMessaggiMedico;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Button btnSalvaRecapiti;
        private System.Windows.Forms.Label lblAlertAssenzaAmbulatori;
        private System.Windows.Forms.CheckBox chkNotificheAttive;
    }
}
