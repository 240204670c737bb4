namespace MilleACN
{
    partial class frmRettificaINPS
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRettificaINPS));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.gbCertificato = new System.Windows.Forms.GroupBox();
            this.editPrognosiAl = new MilleACN.Controls.MyDateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.tbProtocollo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbLavAnag = new System.Windows.Forms.GroupBox();
            this.dpLavoratoreDataNascita = new MilleACN.Controls.MyDateTimePicker();
            this.lLavoratoreNascitaProv = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lLavoratoreNascitaLuogo = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbLavoratoreCodFisc = new System.Windows.Forms.TextBox();
            this.tbLavoratoreNome = new System.Windows.Forms.TextBox();
            this.tbLavoratoreCognome = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.gbDatiMedico = new System.Windows.Forms.GroupBox();
            this.lASL = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lCodRegione = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lCognomeNome = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.gbCertificato.SuspendLayout();
            this.gbLavAnag.SuspendLayout();
            this.gbDatiMedico.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add( this.btnOk );
            this.panel1.Controls.Add( this.btnAnnulla );
            this.panel1.Controls.Add( this.gbCertificato );
            this.panel1.Controls.Add( this.gbLavAnag );
            this.panel1.Controls.Add( this.gbDatiMedico );
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 607, 270 );
            this.panel1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.btnOk.Location = new System.Drawing.Point( 10, 236 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 104, 23 );
            this.btnOk.TabIndex = 27;
            this.btnOk.Text = "Rettifica Certificato";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler( this.btnOk_Click );
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point( 490, 236 );
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size( 104, 23 );
            this.btnAnnulla.TabIndex = 26;
            this.btnAnnulla.Text = "Chiudi";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler( this.btnAnnulla_Click );
            // 
            // gbCertificato
            // 
            this.gbCertificato.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.gbCertificato.Controls.Add( this.editPrognosiAl );
            this.gbCertificato.Controls.Add( this.label3 );
            this.gbCertificato.Controls.Add( this.tbProtocollo );
            this.gbCertificato.Controls.Add( this.label1 );
            this.gbCertificato.Location = new System.Drawing.Point( 10, 176 );
            this.gbCertificato.Name = "gbCertificato";
            this.gbCertificato.Size = new System.Drawing.Size( 584, 54 );
            this.gbCertificato.TabIndex = 25;
            this.gbCertificato.TabStop = false;
            this.gbCertificato.Text = "Dati Certificato:";
            // 
            // editPrognosiAl
            // 
            this.editPrognosiAl.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.editPrognosiAl.Location = new System.Drawing.Point( 480, 19 );
            this.editPrognosiAl.Name = "editPrognosiAl";
            this.editPrognosiAl.Size = new System.Drawing.Size( 75, 20 );
            this.editPrognosiAl.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 272, 23 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 205, 13 );
            this.label3.TabIndex = 23;
            this.label3.Text = "Viene assegnata prognosi clinica a tutto il:";
            // 
            // tbProtocollo
            // 
            this.tbProtocollo.Location = new System.Drawing.Point( 66, 20 );
            this.tbProtocollo.Name = "tbProtocollo";
            this.tbProtocollo.Size = new System.Drawing.Size( 130, 20 );
            this.tbProtocollo.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 8, 23 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 57, 13 );
            this.label1.TabIndex = 20;
            this.label1.Text = "Protocollo:";
            // 
            // gbLavAnag
            // 
            this.gbLavAnag.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.gbLavAnag.Controls.Add( this.dpLavoratoreDataNascita );
            this.gbLavAnag.Controls.Add( this.lLavoratoreNascitaProv );
            this.gbLavAnag.Controls.Add( this.label17 );
            this.gbLavAnag.Controls.Add( this.lLavoratoreNascitaLuogo );
            this.gbLavAnag.Controls.Add( this.label15 );
            this.gbLavAnag.Controls.Add( this.label14 );
            this.gbLavAnag.Controls.Add( this.tbLavoratoreCodFisc );
            this.gbLavAnag.Controls.Add( this.tbLavoratoreNome );
            this.gbLavAnag.Controls.Add( this.tbLavoratoreCognome );
            this.gbLavAnag.Controls.Add( this.label13 );
            this.gbLavAnag.Controls.Add( this.label12 );
            this.gbLavAnag.Controls.Add( this.label10 );
            this.gbLavAnag.Location = new System.Drawing.Point( 10, 81 );
            this.gbLavAnag.Name = "gbLavAnag";
            this.gbLavAnag.Size = new System.Drawing.Size( 584, 89 );
            this.gbLavAnag.TabIndex = 24;
            this.gbLavAnag.TabStop = false;
            this.gbLavAnag.Text = "Dati Anagrafici lavoratore:";
            // 
            // dpLavoratoreDataNascita
            // 
            this.dpLavoratoreDataNascita.Enabled = false;
            this.dpLavoratoreDataNascita.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpLavoratoreDataNascita.Location = new System.Drawing.Point( 66, 50 );
            this.dpLavoratoreDataNascita.Name = "dpLavoratoreDataNascita";
            this.dpLavoratoreDataNascita.Size = new System.Drawing.Size( 75, 20 );
            this.dpLavoratoreDataNascita.TabIndex = 28;
            // 
            // lLavoratoreNascitaProv
            // 
            this.lLavoratoreNascitaProv.AutoSize = true;
            this.lLavoratoreNascitaProv.Location = new System.Drawing.Point( 454, 53 );
            this.lLavoratoreNascitaProv.Name = "lLavoratoreNascitaProv";
            this.lLavoratoreNascitaProv.Size = new System.Drawing.Size( 118, 13 );
            this.lLavoratoreNascitaProv.TabIndex = 27;
            this.lLavoratoreNascitaProv.Text = "lLavoratoreNascitaProv";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point( 416, 53 );
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size( 32, 13 );
            this.label17.TabIndex = 26;
            this.label17.Text = "Prov.";
            // 
            // lLavoratoreNascitaLuogo
            // 
            this.lLavoratoreNascitaLuogo.AutoSize = true;
            this.lLavoratoreNascitaLuogo.Location = new System.Drawing.Point( 275, 53 );
            this.lLavoratoreNascitaLuogo.Name = "lLavoratoreNascitaLuogo";
            this.lLavoratoreNascitaLuogo.Size = new System.Drawing.Size( 126, 13 );
            this.lLavoratoreNascitaLuogo.TabIndex = 25;
            this.lLavoratoreNascitaLuogo.Text = "lLavoratoreNascitaLuogo";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point( 145, 53 );
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size( 124, 13 );
            this.label15.TabIndex = 24;
            this.label15.Text = "a (Comune\\Stato Estero)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point( 9, 53 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 48, 13 );
            this.label14.TabIndex = 22;
            this.label14.Text = "Nato/a il";
            // 
            // tbLavoratoreCodFisc
            // 
            this.tbLavoratoreCodFisc.Enabled = false;
            this.tbLavoratoreCodFisc.Location = new System.Drawing.Point( 442, 20 );
            this.tbLavoratoreCodFisc.Name = "tbLavoratoreCodFisc";
            this.tbLavoratoreCodFisc.Size = new System.Drawing.Size( 130, 20 );
            this.tbLavoratoreCodFisc.TabIndex = 21;
            // 
            // tbLavoratoreNome
            // 
            this.tbLavoratoreNome.Enabled = false;
            this.tbLavoratoreNome.Location = new System.Drawing.Point( 232, 19 );
            this.tbLavoratoreNome.Name = "tbLavoratoreNome";
            this.tbLavoratoreNome.Size = new System.Drawing.Size( 130, 20 );
            this.tbLavoratoreNome.TabIndex = 20;
            // 
            // tbLavoratoreCognome
            // 
            this.tbLavoratoreCognome.Enabled = false;
            this.tbLavoratoreCognome.Location = new System.Drawing.Point( 65, 19 );
            this.tbLavoratoreCognome.Name = "tbLavoratoreCognome";
            this.tbLavoratoreCognome.Size = new System.Drawing.Size( 130, 20 );
            this.tbLavoratoreCognome.TabIndex = 19;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point( 386, 23 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 29, 13 );
            this.label13.TabIndex = 18;
            this.label13.Text = "C.F.:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 194, 23 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 38, 13 );
            this.label12.TabIndex = 17;
            this.label12.Text = "Nome:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 8, 23 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 55, 13 );
            this.label10.TabIndex = 16;
            this.label10.Text = "Cognome:";
            // 
            // gbDatiMedico
            // 
            this.gbDatiMedico.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.gbDatiMedico.Controls.Add( this.lASL );
            this.gbDatiMedico.Controls.Add( this.label8 );
            this.gbDatiMedico.Controls.Add( this.lCodRegione );
            this.gbDatiMedico.Controls.Add( this.label6 );
            this.gbDatiMedico.Controls.Add( this.lCognomeNome );
            this.gbDatiMedico.Controls.Add( this.label4 );
            this.gbDatiMedico.Location = new System.Drawing.Point( 10, 9 );
            this.gbDatiMedico.Name = "gbDatiMedico";
            this.gbDatiMedico.Size = new System.Drawing.Size( 584, 54 );
            this.gbDatiMedico.TabIndex = 23;
            this.gbDatiMedico.TabStop = false;
            this.gbDatiMedico.Text = "Dati del Medico:";
            // 
            // lASL
            // 
            this.lASL.AutoSize = true;
            this.lASL.Location = new System.Drawing.Point( 470, 23 );
            this.lASL.Name = "lASL";
            this.lASL.Size = new System.Drawing.Size( 29, 13 );
            this.lASL.TabIndex = 15;
            this.lASL.Text = "lASL";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 434, 23 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 30, 13 );
            this.label8.TabIndex = 14;
            this.label8.Text = "ASL:";
            // 
            // lCodRegione
            // 
            this.lCodRegione.AutoSize = true;
            this.lCodRegione.Location = new System.Drawing.Point( 336, 23 );
            this.lCodRegione.Name = "lCodRegione";
            this.lCodRegione.Size = new System.Drawing.Size( 68, 13 );
            this.lCodRegione.TabIndex = 13;
            this.lCodRegione.Text = "lCodRegione";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 261, 23 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 75, 13 );
            this.label6.TabIndex = 12;
            this.label6.Text = "Cod. Regione:";
            // 
            // lCognomeNome
            // 
            this.lCognomeNome.AutoSize = true;
            this.lCognomeNome.Location = new System.Drawing.Point( 110, 23 );
            this.lCognomeNome.Name = "lCognomeNome";
            this.lCognomeNome.Size = new System.Drawing.Size( 82, 13 );
            this.lCognomeNome.TabIndex = 11;
            this.lCognomeNome.Text = "lCognomeNome";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 6, 23 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 98, 13 );
            this.label4.TabIndex = 10;
            this.label4.Text = "Cognome e Nome: ";
            // 
            // frmRettificaINPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 608, 270 );
            this.Controls.Add( this.panel1 );
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "frmRettificaINPS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rettifica Certificato INPS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.frmRettificaINPS_FormClosing );
            this.Load += new System.EventHandler( this.frmRettificaINPS_Load );
            this.Shown += new System.EventHandler( this.frmRettificaINPS_Shown );
            this.panel1.ResumeLayout( false );
            this.gbCertificato.ResumeLayout( false );
            this.gbCertificato.PerformLayout();
            this.gbLavAnag.ResumeLayout( false );
            this.gbLavAnag.PerformLayout();
            this.gbDatiMedico.ResumeLayout( false );
            this.gbDatiMedico.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.GroupBox gbCertificato;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbProtocollo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbLavAnag;
        private System.Windows.Forms.Label lLavoratoreNascitaProv;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lLavoratoreNascitaLuogo;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbLavoratoreCodFisc;
        private System.Windows.Forms.TextBox tbLavoratoreNome;
        private System.Windows.Forms.TextBox tbLavoratoreCognome;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox gbDatiMedico;
        private System.Windows.Forms.Label lASL;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lCodRegione;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lCognomeNome;
        private System.Windows.Forms.Label label4;
        private MilleACN.Controls.MyDateTimePicker editPrognosiAl;
        private MilleACN.Controls.MyDateTimePicker dpLavoratoreDataNascita;
    }
}
