namespace Elvetia.Selrivo
{
    partial class frmReport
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

        #region Componenti generati da Progettazione Windows Form

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkADI = new System.Windows.Forms.CheckBox();
            this.chkADP = new System.Windows.Forms.CheckBox();
            this.chkPPIP = new System.Windows.Forms.CheckBox();
            this.chkVaccini = new System.Windows.Forms.CheckBox();
            this.chkRicoveri = new System.Windows.Forms.CheckBox();
            this.chkDomiciliari = new System.Windows.Forms.CheckBox();
            this.chkAccessi = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.chkAccessi);
            this.groupBox1.Controls.Add(this.chkDomiciliari);
            this.groupBox1.Controls.Add(this.chkRicoveri);
            this.groupBox1.Controls.Add(this.chkVaccini);
            this.groupBox1.Controls.Add(this.chkPPIP);
            this.groupBox1.Controls.Add(this.chkADP);
            this.groupBox1.Controls.Add(this.chkADI);
            this.groupBox1.Location = new System.Drawing.Point(3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(337, 69);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filtri";
            //
            // chkADI
            //
            this.chkADI.AutoSize = true;
            this.chkADI.Checked = true;
            this.chkADI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkADI.Location = new System.Drawing.Point(19, 19);
            this.chkADI.Name = "chkADI";
            this.chkADI.Size = new System.Drawing.Size(44, 17);
            this.chkADI.TabIndex = 0;
            this.chkADI.Text = "ADI";
            this.chkADI.UseVisualStyleBackColor = true;
            //
            // chkADP
            //
            this.chkADP.AutoSize = true;
            this.chkADP.Checked = true;
            this.chkADP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkADP.Location = new System.Drawing.Point(90, 19);
            this.chkADP.Name = "chkADP";
            this.chkADP.Size = new System.Drawing.Size(48, 17);
            this.chkADP.TabIndex = 1;
            this.chkADP.Text = "ADP";
            this.chkADP.UseVisualStyleBackColor = true;
            //
            // chkPPIP
            //
            this.chkPPIP.AutoSize = true;
            this.chkPPIP.Checked = true;
            this.chkPPIP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPPIP.Location = new System.Drawing.Point(187, 19);
            this.chkPPIP.Name = "chkPPIP";
            this.chkPPIP.Size = new System.Drawing.Size(50, 17);
            this.chkPPIP.TabIndex = 2;
            this.chkPPIP.Text = "PPIP";
            this.chkPPIP.UseVisualStyleBackColor = true;
            //
            // chkVaccini
            //
            this.chkVaccini.AutoSize = true;
            this.chkVaccini.Checked = true;
            this.chkVaccini.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVaccini.Location = new System.Drawing.Point(261, 19);
            this.chkVaccini.Name = "chkVaccini";
            this.chkVaccini.Size = new System.Drawing.Size(61, 17);
            this.chkVaccini.TabIndex = 3;
            this.chkVaccini.Text = "Vaccini";
            this.chkVaccini.UseVisualStyleBackColor = true;
            //
            // chkRicoveri
            //
            this.chkRicoveri.AutoSize = true;
            this.chkRicoveri.Checked = true;
            this.chkRicoveri.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRicoveri.Location = new System.Drawing.Point(19, 42);
            this.chkRicoveri.Name = "chkRicoveri";
            this.chkRicoveri.Size = new System.Drawing.Size(65, 17);
            this.chkRicoveri.TabIndex = 4;
            this.chkRicoveri.Text = "Ricoveri";
            this.chkRicoveri.UseVisualStyleBackColor = true;
            //
            // chkDomiciliari
            //
            this.chkDomiciliari.AutoSize = true;
            this.chkDomiciliari.Checked = true;
            this.chkDomiciliari.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDomiciliari.Location = new System.Drawing.Point(90, 42);
            this.chkDomiciliari.Name = "chkDomiciliari";
            this.chkDomiciliari.Size = new System.Drawing.Size(91, 17);
            this.chkDomiciliari.TabIndex = 5;
            this.chkDomiciliari.Text = "Vis. domiciliari";
            this.chkDomiciliari.UseVisualStyleBackColor = true;
            //
            // chkAccessi
            //
            this.chkAccessi.AutoSize = true;
            this.chkAccessi.Checked = true;
            this.chkAccessi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAccessi.Location = new System.Drawing.Point(187, 42);
            this.chkAccessi.Name = "chkAccessi";
            this.chkAccessi.Size = new System.Drawing.Size(63, 17);
            this.chkAccessi.TabIndex = 6;
            this.chkAccessi.Text = "Accessi";
            this.chkAccessi.UseVisualStyleBackColor = true;
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(3, 78);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(337, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Genera riepilogo";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // frmReport
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 105);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmReport";
            this.Text = "Filtri Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkAccessi;
        private System.Windows.Forms.CheckBox chkDomiciliari;
        private System.Windows.Forms.CheckBox chkRicoveri;
        private System.Windows.Forms.CheckBox chkVaccini;
        private System.Windows.Forms.CheckBox chkPPIP;
        private System.Windows.Forms.CheckBox chkADP;
        private System.Windows.Forms.CheckBox chkADI;
        private System.Windows.Forms.Button button1;
    }
}
