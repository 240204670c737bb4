namespace Inail
{
    partial class Page3OLD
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
            this.txtTitolo = new System.Windows.Forms.TextBox();
            this.groupBoxEvento = new System.Windows.Forms.GroupBox();
            this.rDtpDataEvento = new Inail.Controls.MyDateTimePicker();
            this.txtOraLavoro = new System.Windows.Forms.TextBox();
            this.btnSeleziona = new System.Windows.Forms.Button();
            this.txtIndirizzoEvento = new System.Windows.Forms.TextBox();
            this.lblOraLavoro = new System.Windows.Forms.Label();
            this.chkDataLavoro = new System.Windows.Forms.DateTimePicker();
            this.txtNoteEvento = new System.Windows.Forms.TextBox();
            this.lblNoteEvento = new System.Windows.Forms.Label();
            this.txtDettaglioEvento = new System.Windows.Forms.TextBox();
            this.lblDettaglioEvento = new System.Windows.Forms.Label();
            this.txtCauseCircostanze = new System.Windows.Forms.TextBox();
            this.lblCauseCircostanze = new System.Windows.Forms.Label();
            this.lblDataLavoro = new System.Windows.Forms.Label();
            this.lblComune = new System.Windows.Forms.Label();
            this.lblLuogo = new System.Windows.Forms.Label();
            this.radioStrade = new System.Windows.Forms.RadioButton();
            this.radioAltro = new System.Windows.Forms.RadioButton();
            this.lblDataEvento = new System.Windows.Forms.Label();
            this.groupBoxLesione = new System.Windows.Forms.GroupBox();
            this.txtAltreNotizie = new System.Windows.Forms.TextBox();
            this.lblAltreNotizie = new System.Windows.Forms.Label();
            this.txtAccertamenti = new System.Windows.Forms.TextBox();
            this.lblAccertamenti = new System.Windows.Forms.Label();
            this.txtDurataComa = new System.Windows.Forms.TextBox();
            this.lblDurataComa = new System.Windows.Forms.Label();
            this.cboNaturaComune = new System.Windows.Forms.ComboBox();
            this.lblNaturaComune = new System.Windows.Forms.Label();
            this.lblCodiceIstat = new System.Windows.Forms.Label();
            this.txtCodiceIstat = new System.Windows.Forms.TextBox();
            this.groupBoxEvento.SuspendLayout();
            this.groupBoxLesione.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtTitolo
            // 
            this.txtTitolo.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.txtTitolo.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtTitolo.Location = new System.Drawing.Point(0, 0);
            this.txtTitolo.Name = "txtTitolo";
            this.txtTitolo.ReadOnly = true;
            this.txtTitolo.Size = new System.Drawing.Size(735, 20);
            this.txtTitolo.TabIndex = 3;
            this.txtTitolo.Text = "";
            this.txtTitolo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxEvento
            // 
            this.groupBoxEvento.Controls.Add(this.txtCodiceIstat);
            this.groupBoxEvento.Controls.Add(this.lblCodiceIstat);
            this.groupBoxEvento.Controls.Add(this.rDtpDataEvento);
            this.groupBoxEvento.Controls.Add(this.txtOraLavoro);
            this.groupBoxEvento.Controls.Add(this.btnSeleziona);
            this.groupBoxEvento.Controls.Add(this.txtIndirizzoEvento);
            this.groupBoxEvento.Controls.Add(this.lblOraLavoro);
            this.groupBoxEvento.Controls.Add(this.chkDataLavoro);
            this.groupBoxEvento.Controls.Add(this.txtNoteEvento);
            this.groupBoxEvento.Controls.Add(this.lblNoteEvento);
            this.groupBoxEvento.Controls.Add(this.txtDettaglioEvento);
            this.groupBoxEvento.Controls.Add(this.lblDettaglioEvento);
            this.groupBoxEvento.Controls.Add(this.txtCauseCircostanze);
            this.groupBoxEvento.Controls.Add(this.lblCauseCircostanze);
            this.groupBoxEvento.Controls.Add(this.lblDataLavoro);
            this.groupBoxEvento.Controls.Add(this.lblComune);
            this.groupBoxEvento.Controls.Add(this.lblLuogo);
            this.groupBoxEvento.Controls.Add(this.radioStrade);
            this.groupBoxEvento.Controls.Add(this.radioAltro);
            this.groupBoxEvento.Controls.Add(this.lblDataEvento);
            this.groupBoxEvento.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEvento.Location = new System.Drawing.Point(0, 20);
            this.groupBoxEvento.Name = "groupBoxEvento";
            this.groupBoxEvento.Size = new System.Drawing.Size(735, 275);
            this.groupBoxEvento.TabIndex = 4;
            this.groupBoxEvento.TabStop = false;
            this.groupBoxEvento.Text = "";
            // 
            // rDtpDataEvento
            // 
            this.rDtpDataEvento.BackColor = System.Drawing.Color.Aquamarine;
            this.rDtpDataEvento.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.rDtpDataEvento.Location = new System.Drawing.Point(89, 20);
            this.rDtpDataEvento.Name = "rDtpDataEvento";
            this.rDtpDataEvento.Size = new System.Drawing.Size(110, 20);
            this.rDtpDataEvento.TabIndex = 53;
            // 
            // txtOraLavoro
            // 
            this.txtOraLavoro.Enabled = false;
            this.txtOraLavoro.Location = new System.Drawing.Point(501, 104);
            this.txtOraLavoro.MaxLength = 5;
            this.txtOraLavoro.Name = "txtOraLavoro";
            this.txtOraLavoro.Size = new System.Drawing.Size(91, 20);
            this.txtOraLavoro.TabIndex = 52;
            this.txtOraLavoro.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOraLavoro_KeyPress);
            this.txtOraLavoro.Validating += new System.ComponentModel.CancelEventHandler(this.txtOraLavoro_Validating);
            // 
            // btnSeleziona
            // 
            this.btnSeleziona.Location = new System.Drawing.Point(10, 67);
            this.btnSeleziona.Name = "btnSeleziona";
            this.btnSeleziona.Size = new System.Drawing.Size(91, 23);
            this.btnSeleziona.TabIndex = 51;
            this.btnSeleziona.Text = "";
            this.btnSeleziona.UseVisualStyleBackColor = true;
            this.btnSeleziona.Click += new System.EventHandler(this.btnSeleziona_Click);
            // 
            // txtIndirizzoEvento
            // 
            this.txtIndirizzoEvento.BackColor = System.Drawing.Color.Aquamarine;
            this.txtIndirizzoEvento.Location = new System.Drawing.Point(176, 69);
            this.txtIndirizzoEvento.Name = "txtIndirizzoEvento";
            this.txtIndirizzoEvento.ReadOnly = true;
            this.txtIndirizzoEvento.Size = new System.Drawing.Size(289, 20);
            this.txtIndirizzoEvento.TabIndex = 50;
            // 
            // lblOraLavoro
            // 
            this.lblOraLavoro.AutoSize = true;
            this.lblOraLavoro.Location = new System.Drawing.Point(382, 107);
            this.lblOraLavoro.Name = "lblOraLavoro";
            this.lblOraLavoro.Size = new System.Drawing.Size(111, 13);
            this.lblOraLavoro.TabIndex = 47;
            this.lblOraLavoro.Text = "";
            // 
            // chkDataLavoro
            // 
            this.chkDataLavoro.Checked = false;
            this.chkDataLavoro.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.chkDataLavoro.Location = new System.Drawing.Point(206, 104);
            this.chkDataLavoro.Name = "chkDataLavoro";
            this.chkDataLavoro.ShowCheckBox = true;
            this.chkDataLavoro.Size = new System.Drawing.Size(120, 20);
            this.chkDataLavoro.TabIndex = 45;
            this.chkDataLavoro.ValueChanged += new System.EventHandler(this.chkDataLavoro_ValueChanged);
            // 
            // txtNoteEvento
            // 
            this.txtNoteEvento.Location = new System.Drawing.Point(10, 229);
            this.txtNoteEvento.MaxLength = 150;
            this.txtNoteEvento.Multiline = true;
            this.txtNoteEvento.Name = "txtNoteEvento";
            this.txtNoteEvento.Size = new System.Drawing.Size(719, 33);
            this.txtNoteEvento.TabIndex = 44;
            // 
            // lblNoteEvento
            // 
            this.lblNoteEvento.AutoSize = true;
            this.lblNoteEvento.Location = new System.Drawing.Point(7, 213);
            this.lblNoteEvento.Name = "lblNoteEvento";
            this.lblNoteEvento.Size = new System.Drawing.Size(205, 13);
            this.lblNoteEvento.TabIndex = 43;
            this.lblNoteEvento.Text = "";
            // 
            // txtDettaglioEvento
            // 
            this.txtDettaglioEvento.Location = new System.Drawing.Point(148, 172);
            this.txtDettaglioEvento.MaxLength = 50;
            this.txtDettaglioEvento.Multiline = true;
            this.txtDettaglioEvento.Name = "txtDettaglioEvento";
            this.txtDettaglioEvento.Size = new System.Drawing.Size(581, 33);
            this.txtDettaglioEvento.TabIndex = 42;
            // 
            // lblDettaglioEvento
            // 
            this.lblDettaglioEvento.AutoSize = true;
            this.lblDettaglioEvento.Location = new System.Drawing.Point(7, 175);
            this.lblDettaglioEvento.Name = "lblDettaglioEvento";
            this.lblDettaglioEvento.Size = new System.Drawing.Size(123, 13);
            this.lblDettaglioEvento.TabIndex = 41;
            this.lblDettaglioEvento.Text = "";
            // 
            // txtCauseCircostanze
            // 
            this.txtCauseCircostanze.Location = new System.Drawing.Point(148, 135);
            this.txtCauseCircostanze.MaxLength = 130;
            this.txtCauseCircostanze.Multiline = true;
            this.txtCauseCircostanze.Name = "txtCauseCircostanze";
            this.txtCauseCircostanze.Size = new System.Drawing.Size(581, 33);
            this.txtCauseCircostanze.TabIndex = 40;
            // 
            // lblCauseCircostanze
            // 
            this.lblCauseCircostanze.AutoSize = true;
            this.lblCauseCircostanze.Location = new System.Drawing.Point(7, 138);
            this.lblCauseCircostanze.Name = "lblCauseCircostanze";
            this.lblCauseCircostanze.Size = new System.Drawing.Size(103, 13);
            this.lblCauseCircostanze.TabIndex = 39;
            this.lblCauseCircostanze.Text = "";
            // 
            // lblDataLavoro
            // 
            this.lblDataLavoro.AutoSize = true;
            this.lblDataLavoro.Location = new System.Drawing.Point(25, 107);
            this.lblDataLavoro.Name = "lblDataLavoro";
            this.lblDataLavoro.Size = new System.Drawing.Size(174, 13);
            this.lblDataLavoro.TabIndex = 38;
            this.lblDataLavoro.Text = "";
            // 
            // lblComune
            // 
            this.lblComune.AutoSize = true;
            this.lblComune.BackColor = System.Drawing.SystemColors.Control;
            this.lblComune.Location = new System.Drawing.Point(124, 72);
            this.lblComune.Name = "lblComune";
            this.lblComune.Size = new System.Drawing.Size(46, 13);
            this.lblComune.TabIndex = 35;
            this.lblComune.Text = "";
            // 
            // lblLuogo
            // 
            this.lblLuogo.AutoSize = true;
            this.lblLuogo.BackColor = System.Drawing.SystemColors.Control;
            this.lblLuogo.Location = new System.Drawing.Point(322, 20);
            this.lblLuogo.Name = "lblLuogo";
            this.lblLuogo.Size = new System.Drawing.Size(49, 13);
            this.lblLuogo.TabIndex = 32;
            this.lblLuogo.Text = "";
            // 
            // radioStrade
            // 
            this.radioStrade.AutoSize = true;
            this.radioStrade.BackColor = System.Drawing.Color.Aquamarine;
            this.radioStrade.Location = new System.Drawing.Point(384, 39);
            this.radioStrade.Name = "radioStrade";
            this.radioStrade.Size = new System.Drawing.Size(55, 17);
            this.radioStrade.TabIndex = 31;
            this.radioStrade.TabStop = true;
            this.radioStrade.Text = "";
            this.radioStrade.UseVisualStyleBackColor = false;
            this.radioStrade.CheckedChanged += new System.EventHandler(this.radioStrade_CheckedChanged);
            // 
            // radioAltro
            // 
            this.radioAltro.AutoSize = true;
            this.radioAltro.BackColor = System.Drawing.Color.Aquamarine;
            this.radioAltro.Checked = true;
            this.radioAltro.Location = new System.Drawing.Point(384, 18);
            this.radioAltro.Name = "radioAltro";
            this.radioAltro.Size = new System.Drawing.Size(47, 17);
            this.radioAltro.TabIndex = 30;
            this.radioAltro.TabStop = true;
            this.radioAltro.Text = "";
            this.radioAltro.UseVisualStyleBackColor = false;
            this.radioAltro.CheckedChanged += new System.EventHandler(this.radioAltro_CheckedChanged);
            // 
            // lblDataEvento
            // 
            this.lblDataEvento.AutoSize = true;
            this.lblDataEvento.BackColor = System.Drawing.SystemColors.Control;
            this.lblDataEvento.Location = new System.Drawing.Point(22, 23);
            this.lblDataEvento.Name = "lblDataEvento";
            this.lblDataEvento.Size = new System.Drawing.Size(40, 13);
            this.lblDataEvento.TabIndex = 0;
            this.lblDataEvento.Text = "";
            // 
            // groupBoxLesione
            // 
            this.groupBoxLesione.Controls.Add(this.txtAltreNotizie);
            this.groupBoxLesione.Controls.Add(this.lblAltreNotizie);
            this.groupBoxLesione.Controls.Add(this.txtAccertamenti);
            this.groupBoxLesione.Controls.Add(this.lblAccertamenti);
            this.groupBoxLesione.Controls.Add(this.txtDurataComa);
            this.groupBoxLesione.Controls.Add(this.lblDurataComa);
            this.groupBoxLesione.Controls.Add(this.cboNaturaComune);
            this.groupBoxLesione.Controls.Add(this.lblNaturaComune);
            this.groupBoxLesione.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxLesione.Location = new System.Drawing.Point(0, 295);
            this.groupBoxLesione.Name = "groupBoxLesione";
            this.groupBoxLesione.Size = new System.Drawing.Size(735, 172);
            this.groupBoxLesione.TabIndex = 5;
            this.groupBoxLesione.TabStop = false;
            this.groupBoxLesione.Text = "";
            // 
            // txtAltreNotizie
            // 
            this.txtAltreNotizie.Location = new System.Drawing.Point(148, 131);
            this.txtAltreNotizie.MaxLength = 80;
            this.txtAltreNotizie.Multiline = true;
            this.txtAltreNotizie.Name = "txtAltreNotizie";
            this.txtAltreNotizie.Size = new System.Drawing.Size(581, 33);
            this.txtAltreNotizie.TabIndex = 46;
            // 
            // lblAltreNotizie
            // 
            this.lblAltreNotizie.AutoSize = true;
            this.lblAltreNotizie.Location = new System.Drawing.Point(7, 134);
            this.lblAltreNotizie.Name = "lblAltreNotizie";
            this.lblAltreNotizie.Size = new System.Drawing.Size(60, 13);
            this.lblAltreNotizie.TabIndex = 45;
            this.lblAltreNotizie.Text = "";
            // 
            // txtAccertamenti
            // 
            this.txtAccertamenti.BackColor = System.Drawing.Color.Aquamarine;
            this.txtAccertamenti.Location = new System.Drawing.Point(148, 94);
            this.txtAccertamenti.MaxLength = 130;
            this.txtAccertamenti.Multiline = true;
            this.txtAccertamenti.Name = "txtAccertamenti";
            this.txtAccertamenti.Size = new System.Drawing.Size(581, 33);
            this.txtAccertamenti.TabIndex = 44;
            // 
            // lblAccertamenti
            // 
            this.lblAccertamenti.AutoSize = true;
            this.lblAccertamenti.BackColor = System.Drawing.SystemColors.Control;
            this.lblAccertamenti.Location = new System.Drawing.Point(7, 97);
            this.lblAccertamenti.Name = "lblAccertamenti";
            this.lblAccertamenti.Size = new System.Drawing.Size(126, 13);
            this.lblAccertamenti.TabIndex = 43;
            this.lblAccertamenti.Text = "";
            // 
            // txtDurataComa
            // 
            this.txtDurataComa.BackColor = System.Drawing.SystemColors.Control;
            this.txtDurataComa.Enabled = false;
            this.txtDurataComa.Location = new System.Drawing.Point(284, 45);
            this.txtDurataComa.MaxLength = 130;
            this.txtDurataComa.Multiline = true;
            this.txtDurataComa.Name = "txtDurataComa";
            this.txtDurataComa.ReadOnly = true;
            this.txtDurataComa.Size = new System.Drawing.Size(445, 43);
            this.txtDurataComa.TabIndex = 38;
            this.txtDurataComa.EnabledChanged += new System.EventHandler(this.txtDurataComa_EnabledChanged);
            // 
            // lblDurataComa
            // 
            this.lblDurataComa.AutoSize = true;
            this.lblDurataComa.BackColor = System.Drawing.SystemColors.Control;
            this.lblDurataComa.Location = new System.Drawing.Point(221, 48);
            this.lblDurataComa.Name = "lblDurataComa";
            this.lblDurataComa.Size = new System.Drawing.Size(37, 13);
            this.lblDurataComa.TabIndex = 37;
            this.lblDurataComa.Text = "";
            // 
            // cboNaturaComune
            // 
            this.cboNaturaComune.BackColor = System.Drawing.Color.Aquamarine;
            this.cboNaturaComune.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNaturaComune.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboNaturaComune.FormattingEnabled = true;
            this.cboNaturaComune.Items.AddRange(new object[] {
            "",
            ""});
            this.cboNaturaComune.Location = new System.Drawing.Point(284, 18);
            this.cboNaturaComune.Name = "cboNaturaComune";
            this.cboNaturaComune.Size = new System.Drawing.Size(61, 21);
            this.cboNaturaComune.TabIndex = 36;
            this.cboNaturaComune.SelectedIndexChanged += new System.EventHandler(this.cboNaturaComune_SelectedIndexChanged);
            // 
            // lblNaturaComune
            // 
            this.lblNaturaComune.AutoSize = true;
            this.lblNaturaComune.BackColor = System.Drawing.SystemColors.Control;
            this.lblNaturaComune.Location = new System.Drawing.Point(7, 21);
            this.lblNaturaComune.Name = "lblNaturaComune";
            this.lblNaturaComune.Size = new System.Drawing.Size(255, 13);
            this.lblNaturaComune.TabIndex = 35;
            this.lblNaturaComune.Text = "";
            // 
            // lblCodiceIstat
            // 
            this.lblCodiceIstat.AutoSize = true;
            this.lblCodiceIstat.Location = new System.Drawing.Point(471, 72);
            this.lblCodiceIstat.Name = "lblCodiceIstat";
            this.lblCodiceIstat.Size = new System.Drawing.Size(63, 13);
            this.lblCodiceIstat.TabIndex = 54;
            this.lblCodiceIstat.Text = "";
            // 
            // txtCodiceIstat
            // 
            this.txtCodiceIstat.Location = new System.Drawing.Point(540, 69);
            this.txtCodiceIstat.Name = "txtCodiceIstat";
            this.txtCodiceIstat.ReadOnly = true;
            this.txtCodiceIstat.Size = new System.Drawing.Size(189, 20);
            this.txtCodiceIstat.TabIndex = 55;
            // 
            // Page3OLD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxLesione);
            this.Controls.Add(this.groupBoxEvento);
            this.Controls.Add(this.txtTitolo);
            this.Name = "Page3OLD";
            this.Size = new System.Drawing.Size(735, 475);
            this.groupBoxEvento.ResumeLayout(false);
            this.groupBoxEvento.PerformLayout();
            this.groupBoxLesione.ResumeLayout(false);
            this.groupBoxLesione.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtTitolo;
        private System.Windows.Forms.GroupBox groupBoxEvento;
        private System.Windows.Forms.Label lblDataEvento;
        private System.Windows.Forms.Label lblLuogo;
        private System.Windows.Forms.RadioButton radioStrade;
        private System.Windows.Forms.RadioButton radioAltro;
        private System.Windows.Forms.Label lblComune;
        private System.Windows.Forms.Label lblDataLavoro;
        private System.Windows.Forms.TextBox txtNoteEvento;
        private System.Windows.Forms.Label lblNoteEvento;
        private System.Windows.Forms.TextBox txtDettaglioEvento;
        private System.Windows.Forms.Label lblDettaglioEvento;
        private System.Windows.Forms.TextBox txtCauseCircostanze;
        private System.Windows.Forms.Label lblCauseCircostanze;
        private System.Windows.Forms.GroupBox groupBoxLesione;
        private System.Windows.Forms.Label lblNaturaComune;
        private System.Windows.Forms.ComboBox cboNaturaComune;
        private System.Windows.Forms.TextBox txtDurataComa;
        private System.Windows.Forms.Label lblDurataComa;
        private System.Windows.Forms.TextBox txtAltreNotizie;
        private System.Windows.Forms.Label lblAltreNotizie;
        private System.Windows.Forms.TextBox txtAccertamenti;
        private System.Windows.Forms.Label lblAccertamenti;
        private System.Windows.Forms.Label lblOraLavoro;
        private System.Windows.Forms.DateTimePicker chkDataLavoro;
        private System.Windows.Forms.Button btnSeleziona;
        private System.Windows.Forms.TextBox txtIndirizzoEvento;
        private System.Windows.Forms.TextBox txtOraLavoro;
        private Inail.Controls.MyDateTimePicker rDtpDataEvento;
        private System.Windows.Forms.TextBox txtCodiceIstat;
        private System.Windows.Forms.Label lblCodiceIstat;
    }
}
