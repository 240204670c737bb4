namespace PelleRa {
  partial class frmVerificaSostituto {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox tbInformazioni;
    private System.Windows.Forms.Label tbErrore;
    private System.Windows.Forms.Button btnSalvaPerPaziente;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox tbCodiceFiscale;
    private System.Windows.Forms.RadioButton rbInserisciCF;
    private System.Windows.Forms.RadioButton rbDaDB;
    private System.Windows.Forms.ComboBox cbMediciAssociati;
    private System.Windows.Forms.Button btnVerifica;
    private System.Windows.Forms.Label lblVerificatore;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.tbInformazioni = new System.Windows.Forms.TextBox();
      this.tbErrore = new System.Windows.Forms.Label();
      this.btnSalvaPerPaziente = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbCodiceFiscale = new System.Windows.Forms.TextBox();
      this.rbInserisciCF = new System.Windows.Forms.RadioButton();
      this.rbDaDB = new System.Windows.Forms.RadioButton();
      this.cbMediciAssociati = new System.Windows.Forms.ComboBox();
      this.btnVerifica = new System.Windows.Forms.Button();
      this.lblVerificatore = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tbInformazioni
      // 
      this.tbInformazioni.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tbInformazioni.Location = new System.Drawing.Point(15, 140);
      this.tbInformazioni.Multiline = true;
      this.tbInformazioni.Name = "tbInformazioni";
      this.tbInformazioni.ReadOnly = true;
      this.tbInformazioni.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbInformazioni.Size = new System.Drawing.Size(517, 131);
      this.tbInformazioni.TabIndex = 45;
      // 
      // tbErrore
      // 
      this.tbErrore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.tbErrore.AutoSize = true;
      this.tbErrore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tbErrore.Location = new System.Drawing.Point(12, 282);
      this.tbErrore.Name = "tbErrore";
      this.tbErrore.Size = new System.Drawing.Size(58, 13);
      this.tbErrore.TabIndex = 55;
      this.tbErrore.Text = "descrizione";
      this.tbErrore.Visible = false;
      // 
      // btnSalvaPerPaziente
      // 
      this.btnSalvaPerPaziente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnSalvaPerPaziente.Location = new System.Drawing.Point(407, 311);
      this.btnSalvaPerPaziente.Name = "btnSalvaPerPaziente";
      this.btnSalvaPerPaziente.Size = new System.Drawing.Size(125, 23);
      this.btnSalvaPerPaziente.TabIndex = 56;
      this.btnSalvaPerPaziente.Text = "Salva per questo paziente";
      this.btnSalvaPerPaziente.UseVisualStyleBackColor = true;
      this.btnSalvaPerPaziente.Visible = false;
      this.btnSalvaPerPaziente.Click += new System.EventHandler(this.btnSalvaPerCittadino_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(12, 124);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(102, 13);
      this.label1.TabIndex = 57;
      this.label1.Text = "Sistemi informativi";
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.tbCodiceFiscale);
      this.groupBox1.Controls.Add(this.rbDaDB);
      this.groupBox1.Controls.Add(this.cbMediciAssociati);
      this.groupBox1.Controls.Add(this.btnVerifica);
      this.groupBox1.Controls.Add(this.lblVerificatore);
      this.groupBox1.Controls.Add(this.rbInserisciCF);
      this.groupBox1.Location = new System.Drawing.Point(15, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(516, 99);
      this.groupBox1.TabIndex = 59;
      this.groupBox1.TabStop = false;
      // 
      // tbCodiceFiscale
      // 
      this.tbCodiceFiscale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tbCodiceFiscale.Location = new System.Drawing.Point(133, 48);
      this.tbCodiceFiscale.Name = "tbCodiceFiscale";
      this.tbCodiceFiscale.Size = new System.Drawing.Size(299, 20);
      this.tbCodiceFiscale.TabIndex = 57;
      // 
      // rbInserisciCF
      // 
      this.rbInserisciCF.AutoSize = true;
      this.rbInserisciCF.Location = new System.Drawing.Point(6, 48);
      this.rbInserisciCF.Name = "rbInserisciCF";
      this.rbInserisciCF.Size = new System.Drawing.Size(121, 17);
      this.rbInserisciCF.TabIndex = 56;
      this.rbInserisciCF.TabStop = true;
      this.rbInserisciCF.Text = "Inserisci codice fiscale";
      this.rbInserisciCF.UseVisualStyleBackColor = true;
      this.rbInserisciCF.CheckedChanged += new System.EventHandler(this.rbInserisciCF_CheckedChanged);
      // 
      // rbDaDB
      // 
      this.rbDaDB.AutoSize = true;
      this.rbDaDB.Location = new System.Drawing.Point(6, 22);
      this.rbDaDB.Name = "rbDaDB";
      this.rbDaDB.Size = new System.Drawing.Size(109, 17);
      this.rbDaDB.TabIndex = 55;
      this.rbDaDB.TabStop = true;
      this.rbDaDB.Text = "Seleziona da lista";
      this.rbDaDB.UseVisualStyleBackColor = true;
      this.rbDaDB.CheckedChanged += new System.EventHandler(this.rbDaDB_CheckedChanged);
      // 
      // cbMediciAssociati
      // 
      this.cbMediciAssociati.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cbMediciAssociati.Location = new System.Drawing.Point(133, 21);
      this.cbMediciAssociati.Name = "cbMediciAssociati";
      this.cbMediciAssociati.Size = new System.Drawing.Size(299, 21);
      this.cbMediciAssociati.TabIndex = 58;
      this.cbMediciAssociati.SelectedValueChanged += new System.EventHandler(this.cbMediciAssociati_SelectedValueChanged);
      // 
      // btnVerifica
      // 
      this.btnVerifica.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnVerifica.Location = new System.Drawing.Point(438, 70);
      this.btnVerifica.Name = "btnVerifica";
      this.btnVerifica.Size = new System.Drawing.Size(72, 23);
      this.btnVerifica.TabIndex = 54;
      this.btnVerifica.Text = "Verifica";
      this.btnVerifica.UseVisualStyleBackColor = true;
      this.btnVerifica.Click += new System.EventHandler(this.btnVerifica_Click);
      // 
      // lblVerificatore
      // 
      this.lblVerificatore.AutoSize = true;
      this.lblVerificatore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblVerificatore.Location = new System.Drawing.Point(6, 22);
      this.lblVerificatore.Name = "lblVerificatore";
      this.lblVerificatore.Size = new System.Drawing.Size(108, 13);
      this.lblVerificatore.TabIndex = 59;
      this.lblVerificatore.Text = "Seleziona medico da ";
      // 
      // frmVerificaSostituto
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(544, 354);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btnSalvaPerPaziente);
      this.Controls.Add(this.tbInformazioni);
      this.Controls.Add(this.tbErrore);
      this.Controls.Add(this.label1);
      this.Name = "frmVerificaSostituto";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Verifica dei medici sostituti";
      this.Load += new System.EventHandler(this.frmVerificaSostituto_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
