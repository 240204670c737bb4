namespace QueueMonitor
{
    partial class QueueActivity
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueueActivity));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txt_send = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txt_receive = new System.Windows.Forms.TextBox();
            this.btn_ResponseHistoty_Show = new System.Windows.Forms.Button();
            this.chk_update_queue = new System.Windows.Forms.CheckBox();
            this.grpb_SendType = new System.Windows.Forms.GroupBox();
            this.chk_MELSARIX = new System.Windows.Forms.CheckBox();
            this.chk_INPS = new System.Windows.Forms.CheckBox();
            this.grpb_SendStatus = new System.Windows.Forms.GroupBox();
            this.chk_Send_All = new System.Windows.Forms.CheckBox();
            this.chk_Send_Error = new System.Windows.Forms.CheckBox();
            this.chk_Send_Warning = new System.Windows.Forms.CheckBox();
            this.chk_Send_Sended = new System.Windows.Forms.CheckBox();
            this.chk_Send_New = new System.Windows.Forms.CheckBox();
            this.dgv_Queue = new System.Windows.Forms.DataGridView();
            this.queueEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.idDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.responseDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mailAddressDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mobileNumberDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateUpdDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.certificateNameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateSendDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.protocolDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recordTypeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subtypeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.useridDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prescriptionIdDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateInsDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataSendDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.projectNameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpb_SendType.SuspendLayout();
            this.grpb_SendStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Queue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.queueEntryBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 712);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1016, 22);
            this.statusStrip1.TabIndex = 9;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dgv_Queue);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 712);
            this.splitContainer1.SplitterDistance = 356;
            this.splitContainer1.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1016, 352);
            this.panel1.TabIndex = 2;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2.Controls.Add(this.btn_ResponseHistoty_Show);
            this.splitContainer2.Panel2.Controls.Add(this.chk_update_queue);
            this.splitContainer2.Panel2.Controls.Add(this.grpb_SendType);
            this.splitContainer2.Panel2.Controls.Add(this.grpb_SendStatus);
            this.splitContainer2.Panel2MinSize = 135;
            this.splitContainer2.Size = new System.Drawing.Size(1016, 352);
            this.splitContainer2.SplitterDistance = 877;
            this.splitContainer2.TabIndex = 8;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer3.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer3.Size = new System.Drawing.Size(877, 352);
            this.splitContainer3.SplitterDistance = 231;
            this.splitContainer3.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txt_send);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(877, 231);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Invio";
            // 
            // txt_send
            // 
            this.txt_send.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.queueEntryBindingSource, "Data", true));
            this.txt_send.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_send.Location = new System.Drawing.Point(3, 16);
            this.txt_send.Multiline = true;
            this.txt_send.Name = "txt_send";
            this.txt_send.ReadOnly = true;
            this.txt_send.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_send.Size = new System.Drawing.Size(871, 212);
            this.txt_send.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txt_receive);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(877, 117);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Risposta";
            // 
            // txt_receive
            // 
            this.txt_receive.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.queueEntryBindingSource, "Response", true));
            this.txt_receive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_receive.Location = new System.Drawing.Point(3, 16);
            this.txt_receive.Multiline = true;
            this.txt_receive.Name = "txt_receive";
            this.txt_receive.ReadOnly = true;
            this.txt_receive.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_receive.Size = new System.Drawing.Size(871, 98);
            this.txt_receive.TabIndex = 1;
            // 
            // btn_ResponseHistoty_Show
            // 
            this.btn_ResponseHistoty_Show.Location = new System.Drawing.Point(21, 31);
            this.btn_ResponseHistoty_Show.Name = "btn_ResponseHistoty_Show";
            this.btn_ResponseHistoty_Show.Size = new System.Drawing.Size(102, 25);
            this.btn_ResponseHistoty_Show.TabIndex = 9;
            this.btn_ResponseHistoty_Show.Text = "Response Hisory";
            this.btn_ResponseHistoty_Show.UseVisualStyleBackColor = true;
            this.btn_ResponseHistoty_Show.Click += new System.EventHandler(this.btn_ResponseHistoty_Show_Click);
            // 
            // chk_update_queue
            // 
            this.chk_update_queue.AutoSize = true;
            this.chk_update_queue.Checked = true;
            this.chk_update_queue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_update_queue.Location = new System.Drawing.Point(20, 6);
            this.chk_update_queue.Name = "chk_update_queue";
            this.chk_update_queue.Size = new System.Drawing.Size(95, 17);
            this.chk_update_queue.TabIndex = 8;
            this.chk_update_queue.Text = "Aggiorna coda";
            this.chk_update_queue.UseVisualStyleBackColor = true;
            this.chk_update_queue.CheckedChanged += new System.EventHandler(this.chk_update_queue_CheckedChanged);
            // 
            // grpb_SendType
            // 
            this.grpb_SendType.Controls.Add(this.chk_MELSARIX);
            this.grpb_SendType.Controls.Add(this.chk_INPS);
            this.grpb_SendType.Location = new System.Drawing.Point(4, 66);
            this.grpb_SendType.Name = "grpb_SendType";
            this.grpb_SendType.Size = new System.Drawing.Size(127, 86);
            this.grpb_SendType.TabIndex = 3;
            this.grpb_SendType.TabStop = false;
            this.grpb_SendType.Text = "Tipo Invio";
            // 
            // chk_MELSARIX
            // 
            this.chk_MELSARIX.AutoSize = true;
            this.chk_MELSARIX.Checked = true;
            this.chk_MELSARIX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_MELSARIX.Location = new System.Drawing.Point(17, 59);
            this.chk_MELSARIX.Name = "chk_MELSARIX";
            this.chk_MELSARIX.Size = new System.Drawing.Size(79, 17);
            this.chk_MELSARIX.TabIndex = 2;
            this.chk_MELSARIX.Text = "Prescrizioni";
            this.chk_MELSARIX.UseVisualStyleBackColor = true;
            this.chk_MELSARIX.CheckedChanged += new System.EventHandler(this.chk_MELSARIX_CheckedChanged);
            // 
            // chk_INPS
            // 
            this.chk_INPS.AutoSize = true;
            this.chk_INPS.Checked = true;
            this.chk_INPS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_INPS.Location = new System.Drawing.Point(17, 29);
            this.chk_INPS.Name = "chk_INPS";
            this.chk_INPS.Size = new System.Drawing.Size(109, 17);
            this.chk_INPS.TabIndex = 1;
            this.chk_INPS.Text = "Certificati Malattia";
            this.chk_INPS.UseVisualStyleBackColor = true;
            this.chk_INPS.CheckedChanged += new System.EventHandler(this.chk_INPS_CheckedChanged);
            // 
            // grpb_SendStatus
            // 
            this.grpb_SendStatus.Controls.Add(this.chk_Send_All);
            this.grpb_SendStatus.Controls.Add(this.chk_Send_Error);
            this.grpb_SendStatus.Controls.Add(this.chk_Send_Warning);
            this.grpb_SendStatus.Controls.Add(this.chk_Send_Sended);
            this.grpb_SendStatus.Controls.Add(this.chk_Send_New);
            this.grpb_SendStatus.Location = new System.Drawing.Point(2, 157);
            this.grpb_SendStatus.Name = "grpb_SendStatus";
            this.grpb_SendStatus.Size = new System.Drawing.Size(130, 183);
            this.grpb_SendStatus.TabIndex = 2;
            this.grpb_SendStatus.TabStop = false;
            this.grpb_SendStatus.Text = "Stato Invio";
            // 
            // chk_Send_All
            // 
            this.chk_Send_All.AutoSize = true;
            this.chk_Send_All.Checked = true;
            this.chk_Send_All.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_Send_All.Location = new System.Drawing.Point(17, 160);
            this.chk_Send_All.Name = "chk_Send_All";
            this.chk_Send_All.Size = new System.Drawing.Size(47, 17);
            this.chk_Send_All.TabIndex = 6;
            this.chk_Send_All.Text = "Tutti";
            this.chk_Send_All.UseVisualStyleBackColor = true;
            this.chk_Send_All.CheckedChanged += new System.EventHandler(this.chk_Send_All_CheckedChanged);
            // 
            // chk_Send_Error
            // 
            this.chk_Send_Error.AutoSize = true;
            this.chk_Send_Error.Location = new System.Drawing.Point(17, 128);
            this.chk_Send_Error.Name = "chk_Send_Error";
            this.chk_Send_Error.Size = new System.Drawing.Size(50, 17);
            this.chk_Send_Error.TabIndex = 5;
            this.chk_Send_Error.Text = "Errori";
            this.chk_Send_Error.UseVisualStyleBackColor = true;
            this.chk_Send_Error.CheckedChanged += new System.EventHandler(this.chk_Send_Error_CheckedChanged);
            // 
            // chk_Send_Warning
            // 
            this.chk_Send_Warning.AutoSize = true;
            this.chk_Send_Warning.Location = new System.Drawing.Point(17, 94);
            this.chk_Send_Warning.Name = "chk_Send_Warning";
            this.chk_Send_Warning.Size = new System.Drawing.Size(66, 17);
            this.chk_Send_Warning.TabIndex = 4;
            this.chk_Send_Warning.Text = "Warning";
            this.chk_Send_Warning.UseVisualStyleBackColor = true;
            this.chk_Send_Warning.CheckedChanged += new System.EventHandler(this.chk_Send_Warning_CheckedChanged);
            // 
            // chk_Send_Sended
            // 
            this.chk_Send_Sended.AutoSize = true;
            this.chk_Send_Sended.Location = new System.Drawing.Point(17, 59);
            this.chk_Send_Sended.Name = "chk_Send_Sended";
            this.chk_Send_Sended.Size = new System.Drawing.Size(54, 17);
            this.chk_Send_Sended.TabIndex = 3;
            this.chk_Send_Sended.Text = "Inviati";
            this.chk_Send_Sended.UseVisualStyleBackColor = true;
            this.chk_Send_Sended.CheckedChanged += new System.EventHandler(this.chk_Send_Sended_CheckedChanged);
            // 
            // chk_Send_New
            // 
            this.chk_Send_New.AutoSize = true;
            this.chk_Send_New.Location = new System.Drawing.Point(17, 24);
            this.chk_Send_New.Name = "chk_Send_New";
            this.chk_Send_New.Size = new System.Drawing.Size(54, 17);
            this.chk_Send_New.TabIndex = 2;
            this.chk_Send_New.Text = "Nuovi";
            this.chk_Send_New.UseVisualStyleBackColor = true;
            this.chk_Send_New.CheckedChanged += new System.EventHandler(this.chk_Send_New_CheckedChanged);
            // 
            // dgv_Queue
            // 
            this.dgv_Queue.AllowUserToAddRows = false;
            this.dgv_Queue.AllowUserToDeleteRows = false;
            this.dgv_Queue.AllowUserToResizeRows = false;
            this.dgv_Queue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_Queue.AutoGenerateColumns = false;
            this.dgv_Queue.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Queue.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idDataGridViewTextBoxColumn1,
            this.dataDataGridViewTextBoxColumn1,
            this.responseDataGridViewTextBoxColumn1,
            this.mailAddressDataGridViewTextBoxColumn1,
            this.mobileNumberDataGridViewTextBoxColumn1,
            this.statusDataGridViewTextBoxColumn1,
            this.dateUpdDataGridViewTextBoxColumn1,
            this.certificateNameDataGridViewTextBoxColumn1,
            this.dateSendDataGridViewTextBoxColumn1,
            this.protocolDataGridViewTextBoxColumn1,
            this.recordTypeDataGridViewTextBoxColumn1,
            this.subtypeDataGridViewTextBoxColumn1,
            this.useridDataGridViewTextBoxColumn1,
            this.prescriptionIdDataGridViewTextBoxColumn1,
            this.dateInsDataGridViewTextBoxColumn1,
            this.dataSendDataGridViewTextBoxColumn1,
            this.projectNameDataGridViewTextBoxColumn1});
            this.dgv_Queue.DataSource = this.queueEntryBindingSource;
            this.dgv_Queue.Location = new System.Drawing.Point(3, 3);
            this.dgv_Queue.Name = "dgv_Queue";
            this.dgv_Queue.Size = new System.Drawing.Size(1010, 350);
            this.dgv_Queue.TabIndex = 2;
            // 
            // queueEntryBindingSource
            // 
            this.queueEntryBindingSource.DataSource = typeof(Beans.Commons.QueueEntry);
            // 
            // idDataGridViewTextBoxColumn1
            // 
            this.idDataGridViewTextBoxColumn1.DataPropertyName = "Id";
            this.idDataGridViewTextBoxColumn1.HeaderText = "Id";
            this.idDataGridViewTextBoxColumn1.Name = "idDataGridViewTextBoxColumn1";
            // 
            // dataDataGridViewTextBoxColumn1
            // 
            this.dataDataGridViewTextBoxColumn1.DataPropertyName = "Data";
            this.dataDataGridViewTextBoxColumn1.HeaderText = "Data";
            this.dataDataGridViewTextBoxColumn1.Name = "dataDataGridViewTextBoxColumn1";
            // 
            // responseDataGridViewTextBoxColumn1
            // 
            this.responseDataGridViewTextBoxColumn1.DataPropertyName = "Response";
            this.responseDataGridViewTextBoxColumn1.HeaderText = "Response";
            this.responseDataGridViewTextBoxColumn1.Name = "responseDataGridViewTextBoxColumn1";
            // 
            // mailAddressDataGridViewTextBoxColumn1
            // 
            this.mailAddressDataGridViewTextBoxColumn1.DataPropertyName = "MailAddress";
            this.mailAddressDataGridViewTextBoxColumn1.HeaderText = "MailAddress";
            this.mailAddressDataGridViewTextBoxColumn1.Name = "mailAddressDataGridViewTextBoxColumn1";
            // 
            // mobileNumberDataGridViewTextBoxColumn1
            // 
            this.mobileNumberDataGridViewTextBoxColumn1.DataPropertyName = "MobileNumber";
            this.mobileNumberDataGridViewTextBoxColumn1.HeaderText = "MobileNumber";
            this.mobileNumberDataGridViewTextBoxColumn1.Name = "mobileNumberDataGridViewTextBoxColumn1";
            // 
            // statusDataGridViewTextBoxColumn1
            // 
            this.statusDataGridViewTextBoxColumn1.DataPropertyName = "Status";
            this.statusDataGridViewTextBoxColumn1.HeaderText = "Status";
            this.statusDataGridViewTextBoxColumn1.Name = "statusDataGridViewTextBoxColumn1";
            // 
            // dateUpdDataGridViewTextBoxColumn1
            // 
            this.dateUpdDataGridViewTextBoxColumn1.DataPropertyName = "DateUpd";
            this.dateUpdDataGridViewTextBoxColumn1.HeaderText = "DateUpd";
            this.dateUpdDataGridViewTextBoxColumn1.Name = "dateUpdDataGridViewTextBoxColumn1";
            // 
            // certificateNameDataGridViewTextBoxColumn1
            // 
            this.certificateNameDataGridViewTextBoxColumn1.DataPropertyName = "CertificateName";
            this.certificateNameDataGridViewTextBoxColumn1.HeaderText = "CertificateName";
            this.certificateNameDataGridViewTextBoxColumn1.Name = "certificateNameDataGridViewTextBoxColumn1";
            // 
            // dateSendDataGridViewTextBoxColumn1
            // 
            this.dateSendDataGridViewTextBoxColumn1.DataPropertyName = "DateSend";
            this.dateSendDataGridViewTextBoxColumn1.HeaderText = "DateSend";
            this.dateSendDataGridViewTextBoxColumn1.Name = "dateSendDataGridViewTextBoxColumn1";
            // 
            // protocolDataGridViewTextBoxColumn1
            // 
            this.protocolDataGridViewTextBoxColumn1.DataPropertyName = "Protocol";
            this.protocolDataGridViewTextBoxColumn1.HeaderText = "Protocol";
            this.protocolDataGridViewTextBoxColumn1.Name = "protocolDataGridViewTextBoxColumn1";
            // 
            // recordTypeDataGridViewTextBoxColumn1
            // 
            this.recordTypeDataGridViewTextBoxColumn1.DataPropertyName = "RecordType";
            this.recordTypeDataGridViewTextBoxColumn1.HeaderText = "RecordType";
            this.recordTypeDataGridViewTextBoxColumn1.Name = "recordTypeDataGridViewTextBoxColumn1";
            // 
            // subtypeDataGridViewTextBoxColumn1
            // 
            this.subtypeDataGridViewTextBoxColumn1.DataPropertyName = "Subtype";
            this.subtypeDataGridViewTextBoxColumn1.HeaderText = "Subtype";
            this.subtypeDataGridViewTextBoxColumn1.Name = "subtypeDataGridViewTextBoxColumn1";
            // 
            // useridDataGridViewTextBoxColumn1
            // 
            this.useridDataGridViewTextBoxColumn1.DataPropertyName = "Userid";
            this.useridDataGridViewTextBoxColumn1.HeaderText = "Userid";
            this.useridDataGridViewTextBoxColumn1.Name = "useridDataGridViewTextBoxColumn1";
            // 
            // prescriptionIdDataGridViewTextBoxColumn1
            // 
            this.prescriptionIdDataGridViewTextBoxColumn1.DataPropertyName = "PrescriptionId";
            this.prescriptionIdDataGridViewTextBoxColumn1.HeaderText = "PrescriptionId";
            this.prescriptionIdDataGridViewTextBoxColumn1.Name = "prescriptionIdDataGridViewTextBoxColumn1";
            // 
            // dateInsDataGridViewTextBoxColumn1
            // 
            this.dateInsDataGridViewTextBoxColumn1.DataPropertyName = "DateIns";
            this.dateInsDataGridViewTextBoxColumn1.HeaderText = "DateIns";
            this.dateInsDataGridViewTextBoxColumn1.Name = "dateInsDataGridViewTextBoxColumn1";
            // 
            // dataSendDataGridViewTextBoxColumn1
            // 
            this.dataSendDataGridViewTextBoxColumn1.DataPropertyName = "DataSend";
            this.dataSendDataGridViewTextBoxColumn1.HeaderText = "DataSend";
            this.dataSendDataGridViewTextBoxColumn1.Name = "dataSendDataGridViewTextBoxColumn1";
            // 
            // projectNameDataGridViewTextBoxColumn1
            // 
            this.projectNameDataGridViewTextBoxColumn1.DataPropertyName = "ProjectName";
            this.projectNameDataGridViewTextBoxColumn1.HeaderText = "ProjectName";
            this.projectNameDataGridViewTextBoxColumn1.Name = "projectNameDataGridViewTextBoxColumn1";
            // 
            // QueueActivity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QueueActivity";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QueueActivity";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QueueActivity_FormClosing);
            this.Load += new System.EventHandler(this.QueueActivity_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpb_SendType.ResumeLayout(false);
            this.grpb_SendType.PerformLayout();
            this.grpb_SendStatus.ResumeLayout(false);
            this.grpb_SendStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Queue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.queueEntryBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.BindingSource queueEntryBindingSource;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.CheckBox chk_update_queue;
        private System.Windows.Forms.GroupBox grpb_SendType;
        private System.Windows.Forms.CheckBox chk_MELSARIX;
        private System.Windows.Forms.CheckBox chk_INPS;
        private System.Windows.Forms.GroupBox grpb_SendStatus;
        private System.Windows.Forms.CheckBox chk_Send_All;
        private System.Windows.Forms.CheckBox chk_Send_Error;
        private System.Windows.Forms.CheckBox chk_Send_Warning;
        private System.Windows.Forms.CheckBox chk_Send_Sended;
        private System.Windows.Forms.CheckBox chk_Send_New;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txt_send;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txt_receive;
        private System.Windows.Forms.Button btn_ResponseHistoty_Show;
        private System.Windows.Forms.DataGridView dgv_Queue;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn responseDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn mailAddressDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn mobileNumberDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateUpdDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn certificateNameDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateSendDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn protocolDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn recordTypeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn subtypeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn useridDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn prescriptionIdDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateInsDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataSendDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn projectNameDataGridViewTextBoxColumn1;
    }
}
