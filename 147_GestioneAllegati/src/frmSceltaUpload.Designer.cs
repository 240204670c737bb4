namespace GestioneAllegati
{
    partial class frmSceltaUpload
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSceltaUpload));
            this.labelTop = new System.Windows.Forms.Label();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.groupBoxTime = new System.Windows.Forms.GroupBox();
            this.labelA = new System.Windows.Forms.Label();
            this.labelDa = new System.Windows.Forms.Label();
            this.dateTimePickerA = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerDa = new System.Windows.Forms.DateTimePicker();
            this.radioButtonIntervallo = new System.Windows.Forms.RadioButton();
            this.radioButtonTutti = new System.Windows.Forms.RadioButton();
            this.groupBoxTotale = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.textBoxInviabili = new System.Windows.Forms.TextBox();
            this.groupBoxTime.SuspendLayout();
            this.groupBoxTotale.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTop
            // 
            this.labelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTop.Location = new System.Drawing.Point(0, 0);
            this.labelTop.Margin = new System.Windows.Forms.Padding(5);
            this.labelTop.Name = "labelTop";
            this.labelTop.Padding = new System.Windows.Forms.Padding(8);
            this.labelTop.Size = new System.Drawing.Size(573, 138);
            this.labelTop.TabIndex = 0;
            this.labelTop.Text = resources.GetString("labelTop.Text");
            // 
            // buttonYes
            // 
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYes.Enabled = false;
            this.buttonYes.Location = new System.Drawing.Point(481, 290);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(80, 38);
            this.buttonYes.TabIndex = 1;
            this.buttonYes.Text = "Continua";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Location = new System.Drawing.Point(375, 290);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(80, 38);
            this.buttonNo.TabIndex = 2;
            this.buttonNo.Text = "Annulla";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // groupBoxTime
            // 
            this.groupBoxTime.Controls.Add(this.labelA);
            this.groupBoxTime.Controls.Add(this.labelDa);
            this.groupBoxTime.Controls.Add(this.dateTimePickerA);
            this.groupBoxTime.Controls.Add(this.dateTimePickerDa);
            this.groupBoxTime.Controls.Add(this.radioButtonIntervallo);
            this.groupBoxTime.Controls.Add(this.radioButtonTutti);
            this.groupBoxTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxTime.Location = new System.Drawing.Point(0, 138);
            this.groupBoxTime.Name = "groupBoxTime";
            this.groupBoxTime.Size = new System.Drawing.Size(573, 81);
            this.groupBoxTime.TabIndex = 3;
            this.groupBoxTime.TabStop = false;
            this.groupBoxTime.Text = "Tipo di invio";
            // 
            // labelA
            // 
            this.labelA.AutoSize = true;
            this.labelA.Location = new System.Drawing.Point(384, 49);
            this.labelA.Name = "labelA";
            this.labelA.Size = new System.Drawing.Size(20, 16);
            this.labelA.TabIndex = 5;
            this.labelA.Text = "A:";
            // 
            // labelDa
            // 
            this.labelDa.AutoSize = true;
            this.labelDa.Location = new System.Drawing.Point(240, 49);
            this.labelDa.Name = "labelDa";
            this.labelDa.Size = new System.Drawing.Size(29, 16);
            this.labelDa.TabIndex = 4;
            this.labelDa.Text = "Da:";
            // 
            // dateTimePickerA
            // 
            this.dateTimePickerA.Enabled = false;
            this.dateTimePickerA.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerA.Location = new System.Drawing.Point(410, 47);
            this.dateTimePickerA.Name = "dateTimePickerA";
            this.dateTimePickerA.Size = new System.Drawing.Size(95, 22);
            this.dateTimePickerA.TabIndex = 3;
            // 
            // dateTimePickerDa
            // 
            this.dateTimePickerDa.Enabled = false;
            this.dateTimePickerDa.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDa.Location = new System.Drawing.Point(274, 47);
            this.dateTimePickerDa.Name = "dateTimePickerDa";
            this.dateTimePickerDa.Size = new System.Drawing.Size(101, 22);
            this.dateTimePickerDa.TabIndex = 2;
            // 
            // radioButtonIntervallo
            // 
            this.radioButtonIntervallo.AutoSize = true;
            this.radioButtonIntervallo.Location = new System.Drawing.Point(32, 47);
            this.radioButtonIntervallo.Name = "radioButtonIntervallo";
            this.radioButtonIntervallo.Size = new System.Drawing.Size(192, 20);
            this.radioButtonIntervallo.TabIndex = 1;
            this.radioButtonIntervallo.Text = "Allegati inseriti nell'intervallo";
            this.radioButtonIntervallo.UseVisualStyleBackColor = true;
            this.radioButtonIntervallo.CheckedChanged += new System.EventHandler(this.radioButtonIntervallo_CheckedChanged);
            // 
            // radioButtonTutti
            // 
            this.radioButtonTutti.AutoSize = true;
            this.radioButtonTutti.Checked = true;
            this.radioButtonTutti.Location = new System.Drawing.Point(32, 21);
            this.radioButtonTutti.Name = "radioButtonTutti";
            this.radioButtonTutti.Size = new System.Drawing.Size(190, 20);
            this.radioButtonTutti.TabIndex = 0;
            this.radioButtonTutti.TabStop = true;
            this.radioButtonTutti.Text = "Allegati degli ultimi due anni";
            this.radioButtonTutti.UseVisualStyleBackColor = true;
            // 
            // groupBoxTotale
            // 
            this.groupBoxTotale.Controls.Add(this.label1);
            this.groupBoxTotale.Controls.Add(this.buttonFilter);
            this.groupBoxTotale.Controls.Add(this.textBoxInviabili);
            this.groupBoxTotale.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxTotale.Location = new System.Drawing.Point(0, 219);
            this.groupBoxTotale.Name = "groupBoxTotale";
            this.groupBoxTotale.Size = new System.Drawing.Size(573, 65);
            this.groupBoxTotale.TabIndex = 4;
            this.groupBoxTotale.TabStop = false;
            this.groupBoxTotale.Text = "Allegati da inviare";
            this.groupBoxTotale.Enter += new System.EventHandler(this.groupBoxTotale_Enter);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(330, 43);
            this.label1.TabIndex = 7;
            this.label1.Text = "Numero indicativo: i controlli su codice fiscale, privacy verranno effettuati successivamente";
            // 
            // buttonFilter
            // 
            this.buttonFilter.Location = new System.Drawing.Point(348, 16);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(70, 33);
            this.buttonFilter.TabIndex = 6;
            this.buttonFilter.Text = "Trova";
            this.buttonFilter.UseVisualStyleBackColor = true;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // textBoxInviabili
            // 
            this.textBoxInviabili.Location = new System.Drawing.Point(442, 21);
            this.textBoxInviabili.Name = "textBoxInviabili";
            this.textBoxInviabili.ReadOnly = true;
            this.textBoxInviabili.Size = new System.Drawing.Size(119, 22);
            this.textBoxInviabili.TabIndex = 0;
            // 
            // frmSceltaUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 334);
            this.Controls.Add(this.groupBoxTotale);
            this.Controls.Add(this.groupBoxTime);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.labelTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSceltaUpload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Allegati cloud";
            this.groupBoxTime.ResumeLayout(false);
            this.groupBoxTime.PerformLayout();
            this.groupBoxTotale.ResumeLayout(false);
            this.groupBoxTotale.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Button buttonYes;
        private System.Windows.Forms.Button buttonNo;
        private System.Windows.Forms.GroupBox groupBoxTime;
        private System.Windows.Forms.Label labelA;
        private System.Windows.Forms.Label labelDa;
        private System.Windows.Forms.DateTimePicker dateTimePickerA;
        private System.Windows.Forms.DateTimePicker dateTimePickerDa;
        private System.Windows.Forms.RadioButton radioButtonIntervallo;
        private System.Windows.Forms.RadioButton radioButtonTutti;
        private System.Windows.Forms.GroupBox groupBoxTotale;
        private System.Windows.Forms.TextBox textBoxInviabili;
        private System.Windows.Forms.Button buttonFilter;
        private System.Windows.Forms.Label label1;
    }
}
