namespace MilleUpdater
{
    partial class WSettings
    {
        private System.Windows.Forms.GroupBox grpb_proxy;
        private System.Windows.Forms.TextBox txt_proxy_server;
        private System.Windows.Forms.Label lbl_proxy_server;
        private System.Windows.Forms.CheckBox chk_enable_proxy;
        private System.Windows.Forms.TextBox txt_proxy_user_password;
        private System.Windows.Forms.Label lbl_proxy_user_password;
        private System.Windows.Forms.TextBox txt_proxy_user_name;
        private System.Windows.Forms.Label lbl_proxy_user_name;
        private System.Windows.Forms.GroupBox grpb_update;
        private System.Windows.Forms.CheckBox chk_enable_automatic_update;
        private System.Windows.Forms.Label lbl_verify_minutes;
        private System.Windows.Forms.Label lbl_verify_every;
        private System.Windows.Forms.NumericUpDown nupd_verify_minutes;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.GroupBox grpb_notify_by_mail;
        private System.Windows.Forms.CheckBox chk_notify_licenze_rinnovate;
        private System.Windows.Forms.CheckBox chk_notify_licenze_scadute;
        private System.Windows.Forms.CheckBox chk_notify_licenze_in_scadenza;
        private System.Windows.Forms.CheckBox chk_notify_update;
        private System.Windows.Forms.TextBox txt_mail_address;
        private System.Windows.Forms.Label lbl_mail;
        private System.Windows.Forms.CheckBox chk_notifi_by_mail;
        private System.Windows.Forms.CheckBox chk_notify_always;
        private System.Windows.Forms.CheckBox chk_verfy_at_startup;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WSettings));
            this.grpb_proxy = new System.Windows.Forms.GroupBox();
            this.txt_proxy_user_password = new System.Windows.Forms.TextBox();
            this.lbl_proxy_user_password = new System.Windows.Forms.Label();
            this.txt_proxy_user_name = new System.Windows.Forms.TextBox();
            this.lbl_proxy_user_name = new System.Windows.Forms.Label();
            this.txt_proxy_server = new System.Windows.Forms.TextBox();
            this.lbl_proxy_server = new System.Windows.Forms.Label();
            this.chk_enable_proxy = new System.Windows.Forms.CheckBox();
            this.grpb_update = new System.Windows.Forms.GroupBox();
            this.chk_verfy_at_startup = new System.Windows.Forms.CheckBox();
            this.lbl_verify_minutes = new System.Windows.Forms.Label();
            this.lbl_verify_every = new System.Windows.Forms.Label();
            this.nupd_verify_minutes = new System.Windows.Forms.NumericUpDown();
            this.chk_enable_automatic_update = new System.Windows.Forms.CheckBox();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.grpb_notify_by_mail = new System.Windows.Forms.GroupBox();
            this.chk_notify_always = new System.Windows.Forms.CheckBox();
            this.chk_notify_licenze_rinnovate = new System.Windows.Forms.CheckBox();
            this.chk_notify_licenze_scadute = new System.Windows.Forms.CheckBox();
            this.chk_notify_licenze_in_scadenza = new System.Windows.Forms.CheckBox();
            this.chk_notify_update = new System.Windows.Forms.CheckBox();
            this.txt_mail_address = new System.Windows.Forms.TextBox();
            this.lbl_mail = new System.Windows.Forms.Label();
            this.chk_notifi_by_mail = new System.Windows.Forms.CheckBox();
            this.grpb_proxy.SuspendLayout();
            this.grpb_update.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupd_verify_minutes)).BeginInit();
            this.grpb_notify_by_mail.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpb_proxy
            // 
            this.grpb_proxy.Controls.Add(this.txt_proxy_user_password);
            this.grpb_proxy.Controls.Add(this.lbl_proxy_user_password);
            this.grpb_proxy.Controls.Add(this.txt_proxy_user_name);
            this.grpb_proxy.Controls.Add(this.lbl_proxy_user_name);
            this.grpb_proxy.Controls.Add(this.txt_proxy_server);
            this.grpb_proxy.Controls.Add(this.lbl_proxy_server);
            this.grpb_proxy.Controls.Add(this.chk_enable_proxy);
            this.grpb_proxy.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpb_proxy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grpb_proxy.Location = new System.Drawing.Point(0, 0);
            this.grpb_proxy.Name = "grpb_proxy";
            this.grpb_proxy.Size = new System.Drawing.Size(314, 126);
            this.grpb_proxy.TabIndex = 0;
            this.grpb_proxy.TabStop = false;
            this.grpb_proxy.Text = "Proxy";
            // 
            // txt_proxy_user_password
            // 
            this.txt_proxy_user_password.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_proxy_user_password.Enabled = false;
            this.txt_proxy_user_password.Location = new System.Drawing.Point(79, 91);
            this.txt_proxy_user_password.Name = "txt_proxy_user_password";
            this.txt_proxy_user_password.PasswordChar = '*';
            this.txt_proxy_user_password.Size = new System.Drawing.Size(229, 15);
            this.txt_proxy_user_password.TabIndex = 5;
            // 
            // lbl_proxy_user_password
            // 
            this.lbl_proxy_user_password.AutoSize = true;
            this.lbl_proxy_user_password.Location = new System.Drawing.Point(6, 94);
            this.lbl_proxy_user_password.Name = "lbl_proxy_user_password";
            this.lbl_proxy_user_password.Size = new System.Drawing.Size(57, 13);
            this.lbl_proxy_user_password.TabIndex = 6;
            this.lbl_proxy_user_password.Text = "password";
            // 
            // txt_proxy_user_name
            // 
            this.txt_proxy_user_name.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_proxy_user_name.Enabled = false;
            this.txt_proxy_user_name.Location = new System.Drawing.Point(79, 65);
            this.txt_proxy_user_name.Name = "txt_proxy_user_name";
            this.txt_proxy_user_name.Size = new System.Drawing.Size(229, 15);
            this.txt_proxy_user_name.TabIndex = 3;
            // 
            // lbl_proxy_user_name
            // 
            this.lbl_proxy_user_name.AutoSize = true;
            this.lbl_proxy_user_name.Location = new System.Drawing.Point(6, 68);
            this.lbl_proxy_user_name.Name = "lbl_proxy_user_name";
            this.lbl_proxy_user_name.Size = new System.Drawing.Size(60, 13);
            this.lbl_proxy_user_name.TabIndex = 4;
            this.lbl_proxy_user_name.Text = "user name";
            // 
            // txt_proxy_server
            // 
            this.txt_proxy_server.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_proxy_server.Enabled = false;
            this.txt_proxy_server.Location = new System.Drawing.Point(79, 39);
            this.txt_proxy_server.Name = "txt_proxy_server";
            this.txt_proxy_server.Size = new System.Drawing.Size(229, 15);
            this.txt_proxy_server.TabIndex = 1;
            this.txt_proxy_server.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // lbl_proxy_server
            // 
            this.lbl_proxy_server.AutoSize = true;
            this.lbl_proxy_server.Location = new System.Drawing.Point(6, 42);
            this.lbl_proxy_server.Name = "lbl_proxy_server";
            this.lbl_proxy_server.Size = new System.Drawing.Size(68, 13);
            this.lbl_proxy_server.TabIndex = 2;
            this.lbl_proxy_server.Text = "Proxy Server";
            this.lbl_proxy_server.Click += new System.EventHandler(this.lbl_proxy_server_Click);
            // 
            // chk_enable_proxy
            // 
            this.chk_enable_proxy.AutoSize = true;
            this.chk_enable_proxy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_enable_proxy.Location = new System.Drawing.Point(225, 15);
            this.chk_enable_proxy.Name = "chk_enable_proxy";
            this.chk_enable_proxy.Size = new System.Drawing.Size(67, 17);
            this.chk_enable_proxy.TabIndex = 1;
            this.chk_enable_proxy.Text = "Abilitato";
            this.chk_enable_proxy.UseVisualStyleBackColor = true;
            this.chk_enable_proxy.CheckedChanged += new System.EventHandler(this.chk_enable_proxy_CheckedChanged);
            // 
            // grpb_update
            // 
            this.grpb_update.Controls.Add(this.chk_verfy_at_startup);
            this.grpb_update.Controls.Add(this.lbl_verify_minutes);
            this.grpb_update.Controls.Add(this.lbl_verify_every);
            this.grpb_update.Controls.Add(this.nupd_verify_minutes);
            this.grpb_update.Controls.Add(this.chk_enable_automatic_update);
            this.grpb_update.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpb_update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grpb_update.Location = new System.Drawing.Point(0, 126);
            this.grpb_update.Name = "grpb_update";
            this.grpb_update.Size = new System.Drawing.Size(314, 67);
            this.grpb_update.TabIndex = 1;
            this.grpb_update.TabStop = false;
            this.grpb_update.Text = "Verifica automatica  Aggiornamenti";
            this.grpb_update.Enter += new System.EventHandler(this.grpb_update_Enter);
            // 
            // chk_verfy_at_startup
            // 
            this.chk_verfy_at_startup.AutoSize = true;
            this.chk_verfy_at_startup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_verfy_at_startup.Location = new System.Drawing.Point(23, 42);
            this.chk_verfy_at_startup.Name = "chk_verfy_at_startup";
            this.chk_verfy_at_startup.Size = new System.Drawing.Size(141, 17);
            this.chk_verfy_at_startup.TabIndex = 7;
            this.chk_verfy_at_startup.Text = "Verifica subito all\'avvio";
            this.chk_verfy_at_startup.UseVisualStyleBackColor = true;
            this.chk_verfy_at_startup.CheckedChanged += new System.EventHandler(this.chk_verfy_at_startup_CheckedChanged);
            // 
            // lbl_verify_minutes
            // 
            this.lbl_verify_minutes.AutoSize = true;
            this.lbl_verify_minutes.Location = new System.Drawing.Point(204, 22);
            this.lbl_verify_minutes.Name = "lbl_verify_minutes";
            this.lbl_verify_minutes.Size = new System.Drawing.Size(24, 13);
            this.lbl_verify_minutes.TabIndex = 6;
            this.lbl_verify_minutes.Text = "ore";
            // 
            // lbl_verify_every
            // 
            this.lbl_verify_every.AutoSize = true;
            this.lbl_verify_every.Location = new System.Drawing.Point(108, 19);
            this.lbl_verify_every.Name = "lbl_verify_every";
            this.lbl_verify_every.Size = new System.Drawing.Size(0, 13);
            this.lbl_verify_every.TabIndex = 5;
            // 
            // nupd_verify_minutes
            // 
            this.nupd_verify_minutes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.nupd_verify_minutes.Enabled = false;
            this.nupd_verify_minutes.Location = new System.Drawing.Point(147, 20);
            this.nupd_verify_minutes.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.nupd_verify_minutes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupd_verify_minutes.Name = "nupd_verify_minutes";
            this.nupd_verify_minutes.Size = new System.Drawing.Size(49, 18);
            this.nupd_verify_minutes.TabIndex = 3;
            this.nupd_verify_minutes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chk_enable_automatic_update
            // 
            this.chk_enable_automatic_update.AutoSize = true;
            this.chk_enable_automatic_update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_enable_automatic_update.Location = new System.Drawing.Point(23, 19);
            this.chk_enable_automatic_update.Name = "chk_enable_automatic_update";
            this.chk_enable_automatic_update.Size = new System.Drawing.Size(122, 17);
            this.chk_enable_automatic_update.TabIndex = 2;
            this.chk_enable_automatic_update.Text = "Abilita verifica ogni";
            this.chk_enable_automatic_update.UseVisualStyleBackColor = true;
            this.chk_enable_automatic_update.CheckedChanged += new System.EventHandler(this.chk_enable_automatic_update_CheckedChanged);
            // 
            // btn_save
            // 
            this.btn_save.BackColor = System.Drawing.Color.Silver;
            this.btn_save.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_save.Location = new System.Drawing.Point(156, 341);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 2;
            this.btn_save.Text = "Salva";
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.Silver;
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Location = new System.Drawing.Point(237, 341);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "Annulla";
            this.btn_cancel.UseVisualStyleBackColor = false;
            // 
            // grpb_notify_by_mail
            // 
            this.grpb_notify_by_mail.Controls.Add(this.chk_notify_always);
            this.grpb_notify_by_mail.Controls.Add(this.chk_notify_licenze_rinnovate);
            this.grpb_notify_by_mail.Controls.Add(this.chk_notify_licenze_scadute);
            this.grpb_notify_by_mail.Controls.Add(this.chk_notify_licenze_in_scadenza);
            this.grpb_notify_by_mail.Controls.Add(this.chk_notify_update);
            this.grpb_notify_by_mail.Controls.Add(this.txt_mail_address);
            this.grpb_notify_by_mail.Controls.Add(this.lbl_mail);
            this.grpb_notify_by_mail.Controls.Add(this.chk_notifi_by_mail);
            this.grpb_notify_by_mail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grpb_notify_by_mail.Location = new System.Drawing.Point(0, 199);
            this.grpb_notify_by_mail.Name = "grpb_notify_by_mail";
            this.grpb_notify_by_mail.Size = new System.Drawing.Size(312, 128);
            this.grpb_notify_by_mail.TabIndex = 4;
            this.grpb_notify_by_mail.TabStop = false;
            this.grpb_notify_by_mail.Text = "Notifiche di aggiornamento disponibile tramite mail";
            // 
            // chk_notify_always
            // 
            this.chk_notify_always.AutoSize = true;
            this.chk_notify_always.Enabled = false;
            this.chk_notify_always.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_notify_always.Location = new System.Drawing.Point(127, 19);
            this.chk_notify_always.Name = "chk_notify_always";
            this.chk_notify_always.Size = new System.Drawing.Size(171, 17);
            this.chk_notify_always.TabIndex = 12;
            this.chk_notify_always.Text = "Invia notifica ad ogni verifica";
            this.chk_notify_always.UseVisualStyleBackColor = true;
            // 
            // chk_notify_licenze_rinnovate
            // 
            this.chk_notify_licenze_rinnovate.AutoSize = true;
            this.chk_notify_licenze_rinnovate.Enabled = false;
            this.chk_notify_licenze_rinnovate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_notify_licenze_rinnovate.Location = new System.Drawing.Point(12, 100);
            this.chk_notify_licenze_rinnovate.Name = "chk_notify_licenze_rinnovate";
            this.chk_notify_licenze_rinnovate.Size = new System.Drawing.Size(112, 17);
            this.chk_notify_licenze_rinnovate.TabIndex = 11;
            this.chk_notify_licenze_rinnovate.Text = "Licenze rinnovate";
            this.chk_notify_licenze_rinnovate.UseVisualStyleBackColor = true;
            this.chk_notify_licenze_rinnovate.CheckedChanged += new System.EventHandler(this.chk_notify_licenze_rinnovate_CheckedChanged);
            // 
            // chk_notify_licenze_scadute
            // 
            this.chk_notify_licenze_scadute.AutoSize = true;
            this.chk_notify_licenze_scadute.Enabled = false;
            this.chk_notify_licenze_scadute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_notify_licenze_scadute.Location = new System.Drawing.Point(182, 85);
            this.chk_notify_licenze_scadute.Name = "chk_notify_licenze_scadute";
            this.chk_notify_licenze_scadute.Size = new System.Drawing.Size(103, 17);
            this.chk_notify_licenze_scadute.TabIndex = 10;
            this.chk_notify_licenze_scadute.Text = "Licenze scadute";
            this.chk_notify_licenze_scadute.UseVisualStyleBackColor = true;
            this.chk_notify_licenze_scadute.Visible = false;
            // 
            // chk_notify_licenze_in_scadenza
            // 
            this.chk_notify_licenze_in_scadenza.AutoSize = true;
            this.chk_notify_licenze_in_scadenza.Enabled = false;
            this.chk_notify_licenze_in_scadenza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_notify_licenze_in_scadenza.Location = new System.Drawing.Point(182, 100);
            this.chk_notify_licenze_in_scadenza.Name = "chk_notify_licenze_in_scadenza";
            this.chk_notify_licenze_in_scadenza.Size = new System.Drawing.Size(123, 17);
            this.chk_notify_licenze_in_scadenza.TabIndex = 10;
            this.chk_notify_licenze_in_scadenza.Text = "Licenze in scadenza";
            this.chk_notify_licenze_in_scadenza.UseVisualStyleBackColor = true;
            this.chk_notify_licenze_in_scadenza.Visible = false;
            // 
            // chk_notify_update
            // 
            this.chk_notify_update.AutoSize = true;
            this.chk_notify_update.Enabled = false;
            this.chk_notify_update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_notify_update.Location = new System.Drawing.Point(12, 85);
            this.chk_notify_update.Name = "chk_notify_update";
            this.chk_notify_update.Size = new System.Drawing.Size(171, 17);
            this.chk_notify_update.TabIndex = 9;
            this.chk_notify_update.Text = "Disponibilità  aggiornamenti";
            this.chk_notify_update.UseVisualStyleBackColor = true;
            this.chk_notify_update.CheckedChanged += new System.EventHandler(this.chk_notify_update_CheckedChanged);
            // 
            // txt_mail_address
            // 
            this.txt_mail_address.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_mail_address.Enabled = false;
            this.txt_mail_address.Location = new System.Drawing.Point(12, 60);
            this.txt_mail_address.Name = "txt_mail_address";
            this.txt_mail_address.Size = new System.Drawing.Size(290, 15);
            this.txt_mail_address.TabIndex = 7;
            // 
            // lbl_mail
            // 
            this.lbl_mail.AutoSize = true;
            this.lbl_mail.Location = new System.Drawing.Point(9, 42);
            this.lbl_mail.Name = "lbl_mail";
            this.lbl_mail.Size = new System.Drawing.Size(234, 13);
            this.lbl_mail.TabIndex = 8;
            this.lbl_mail.Text = "mail (mail multiple devono essere divise da ;)";
            // 
            // chk_notifi_by_mail
            // 
            this.chk_notifi_by_mail.AutoSize = true;
            this.chk_notifi_by_mail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_notifi_by_mail.Location = new System.Drawing.Point(11, 19);
            this.chk_notifi_by_mail.Name = "chk_notifi_by_mail";
            this.chk_notifi_by_mail.Size = new System.Drawing.Size(67, 17);
            this.chk_notifi_by_mail.TabIndex = 3;
            this.chk_notifi_by_mail.Text = "Abilitato";
            this.chk_notifi_by_mail.UseVisualStyleBackColor = true;
            this.chk_notifi_by_mail.CheckedChanged += new System.EventHandler(this.chk_notifi_by_mail_CheckedChanged);
            // 
            // WSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(314, 374);
            this.ControlBox = false;
            this.Controls.Add(this.grpb_notify_by_mail);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.grpb_update);
            this.Controls.Add(this.grpb_proxy);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Opzioni";
            this.Load += new System.EventHandler(this.WSettings_Load);
            this.grpb_proxy.ResumeLayout(false);
            this.grpb_proxy.PerformLayout();
            this.grpb_update.ResumeLayout(false);
            this.grpb_update.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupd_verify_minutes)).EndInit();
            this.grpb_notify_by_mail.ResumeLayout(false);
            this.grpb_notify_by_mail.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
