namespace ImportVacciniObdalin
{
    partial class frmImport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImport));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_progress_indication = new System.Windows.Forms.Label();
            this.btn_exit = new System.Windows.Forms.Button();
            this.btn_exam = new System.Windows.Forms.Button();
            this.btn_acquisisci_dati = new System.Windows.Forms.Button();
            this.pb_progress = new System.Windows.Forms.ProgressBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lyoGrids = new System.Windows.Forms.TableLayoutPanel();
            this.dgv_report = new System.Windows.Forms.DataGridView();
            this.lblStatusBar = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.showLogButton = new System.Windows.Forms.Button();
            this.pb_printer = new System.Windows.Forms.PictureBox();
            this.pb_ok = new System.Windows.Forms.PictureBox();
            this.pb_error = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.lyoGrids.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_report)).BeginInit();
            this.lblStatusBar.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_printer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_ok)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_error)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblStatusBar, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 76.66666F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.666667F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1278, 590);
            this.tableLayoutPanel1.TabIndex = 72;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1272, 92);
            this.panel4.TabIndex = 69;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tableLayoutPanel3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1272, 92);
            this.panel3.TabIndex = 4;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel3.Controls.Add(this.lbl_progress_indication, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.btn_exit, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.btn_exam, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.btn_acquisisci_dati, 4, 1);
            this.tableLayoutPanel3.Controls.Add(this.pb_progress, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.75F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.87857F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.12141F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1272, 92);
            this.tableLayoutPanel3.TabIndex = 11;
            // 
            // lbl_progress_indication
            // 
            this.lbl_progress_indication.AutoSize = true;
            this.lbl_progress_indication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_progress_indication.Location = new System.Drawing.Point(3, 57);
            this.lbl_progress_indication.Name = "lbl_progress_indication";
            this.lbl_progress_indication.Size = new System.Drawing.Size(14, 35);
            this.lbl_progress_indication.TabIndex = 69;
            // 
            // btn_exit
            // 
            this.btn_exit.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_exit.Location = new System.Drawing.Point(146, 16);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(115, 35);
            this.btn_exit.TabIndex = 66;
            this.btn_exit.Text = "Annulla";
            this.btn_exit.UseVisualStyleBackColor = true;
            this.btn_exit.Click += new System.EventHandler(this.OnBtnExit);
            // 
            // btn_exam
            // 
            this.btn_exam.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_exam.Location = new System.Drawing.Point(285, 16);
            this.btn_exam.Name = "btn_exam";
            this.btn_exam.Size = new System.Drawing.Size(128, 35);
            this.btn_exam.TabIndex = 68;
            this.btn_exam.Text = "Trascodifica";
            this.btn_exam.UseVisualStyleBackColor = true;
            this.btn_exam.Click += new System.EventHandler(this.O_btn_examineClick);
            // 
            // btn_acquisisci_dati
            // 
            this.btn_acquisisci_dati.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_acquisisci_dati.Location = new System.Drawing.Point(1129, 16);
            this.btn_acquisisci_dati.Name = "btn_acquisisci_dati";
            this.btn_acquisisci_dati.Size = new System.Drawing.Size(127, 35);
            this.btn_acquisisci_dati.TabIndex = 65;
            this.btn_acquisisci_dati.Text = "Acquisici Vaccini";
            this.btn_acquisisci_dati.UseVisualStyleBackColor = true;
            this.btn_acquisisci_dati.Click += new System.EventHandler(this.OnBtnAcquisisci);
            // 
            // pb_progress
            // 
            this.tableLayoutPanel3.SetColumnSpan(this.pb_progress, 5);
            this.pb_progress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_progress.Location = new System.Drawing.Point(3, 3);
            this.pb_progress.Name = "pb_progress";
            this.pb_progress.Size = new System.Drawing.Size(1266, 47);
            this.pb_progress.TabIndex = 70;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.lyoGrids);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 101);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1272, 446);
            this.panel2.TabIndex = 70;
            // 
            // lyoGrids
            // 
            this.lyoGrids.ColumnCount = 3;
            this.lyoGrids.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.lyoGrids.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lyoGrids.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.lyoGrids.Controls.Add(this.dgv_report, 1, 2);
            this.lyoGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lyoGrids.Location = new System.Drawing.Point(0, 0);
            this.lyoGrids.Margin = new System.Windows.Forms.Padding(1);
            this.lyoGrids.Name = "lyoGrids";
            this.lyoGrids.RowCount = 4;
            this.lyoGrids.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.lyoGrids.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.lyoGrids.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 95F));
            this.lyoGrids.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.lyoGrids.Size = new System.Drawing.Size(1272, 446);
            this.lyoGrids.TabIndex = 0;
            // 
            // dgv_report
            // 
            this.dgv_report.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.dgv_report.AccessibleName = "dgv_report";
            this.dgv_report.AllowUserToAddRows = false;
            this.dgv_report.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv_report.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_report.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_report.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_report.ColumnHeadersVisible = false;
            this.dgv_report.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_report.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgv_report.GridColor = System.Drawing.SystemColors.ActiveBorder;
            this.dgv_report.Location = new System.Drawing.Point(7, 27);
            this.dgv_report.Margin = new System.Windows.Forms.Padding(10);
            this.dgv_report.Name = "dgv_report";
            this.dgv_report.RowHeadersVisible = false;
            this.dgv_report.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgv_report.Size = new System.Drawing.Size(1255, 406);
            this.dgv_report.TabIndex = 67;
            this.dgv_report.VirtualMode = true;
            // 
            // lblStatusBar
            // 
            this.lblStatusBar.Controls.Add(this.panel1);
            this.lblStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatusBar.Location = new System.Drawing.Point(3, 552);
            this.lblStatusBar.Name = "lblStatusBar";
            this.lblStatusBar.Size = new System.Drawing.Size(1272, 35);
            this.lblStatusBar.TabIndex = 70;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.showLogButton);
            this.panel1.Controls.Add(this.pb_printer);
            this.panel1.Controls.Add(this.pb_ok);
            this.panel1.Controls.Add(this.pb_error);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1272, 35);
            this.panel1.TabIndex = 70;
            // 
            // showLogButton
            // 
            this.showLogButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.showLogButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showLogButton.Location = new System.Drawing.Point(1214, 0);
            this.showLogButton.Name = "showLogButton";
            this.showLogButton.Size = new System.Drawing.Size(54, 33);
            this.showLogButton.TabIndex = 2;
            this.showLogButton.UseVisualStyleBackColor = true;
            this.showLogButton.Click += new System.EventHandler(this.showLogButton_Click);
            // 
            // pb_printer
            // 
            this.pb_printer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_printer.BackgroundImage")));
            this.pb_printer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_printer.Location = new System.Drawing.Point(120, 5);
            this.pb_printer.Name = "pb_printer";
            this.pb_printer.Size = new System.Drawing.Size(20, 20);
            this.pb_printer.TabIndex = 0;
            this.pb_printer.TabStop = false;
            // 
            // pb_ok
            // 
            this.pb_ok.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_ok.BackgroundImage")));
            this.pb_ok.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_ok.Location = new System.Drawing.Point(40, 5);
            this.pb_ok.Name = "pb_ok";
            this.pb_ok.Size = new System.Drawing.Size(20, 20);
            this.pb_ok.TabIndex = 0;
            this.pb_ok.TabStop = false;
            // 
            // pb_error
            // 
            this.pb_error.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_error.BackgroundImage")));
            this.pb_error.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_error.Location = new System.Drawing.Point(80, 5);
            this.pb_error.Name = "pb_error";
            this.pb_error.Size = new System.Drawing.Size(20, 20);
            this.pb_error.TabIndex = 0;
            this.pb_error.TabStop = false;
            // 
            // frmImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1278, 590);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmImport";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Importazione Vaccini Obdalin";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.lyoGrids.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_report)).EndInit();
            this.lblStatusBar.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_printer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_ok)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_error)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label lbl_progress_indication;
        private System.Windows.Forms.Button btn_exit;
        private System.Windows.Forms.Button btn_exam;
        private System.Windows.Forms.Button btn_acquisisci_dati;
        private System.Windows.Forms.ProgressBar pb_progress;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel lyoGrids;
        private System.Windows.Forms.DataGridView dgv_report;
        private System.Windows.Forms.Panel lblStatusBar;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button showLogButton;
        private System.Windows.Forms.PictureBox pb_printer;
        public System.Windows.Forms.PictureBox pb_ok;
        public System.Windows.Forms.PictureBox pb_error;
    }
}
