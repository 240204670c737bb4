namespace Elvetia.NORVATEC.ThinChatClient
{
    partial class frmCloudConfig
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
            this.chk_enable_cloud = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupConfig = new System.Windows.Forms.GroupBox();
            this.txt_port = new System.Windows.Forms.TextBox();
            this.btn_set_default = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_url = new System.Windows.Forms.TextBox();
            this.rbHttp = new System.Windows.Forms.RadioButton();
            this.rbHttps = new System.Windows.Forms.RadioButton();
            this.grpb_credential = new System.Windows.Forms.GroupBox();
            this.btn_validate = new System.Windows.Forms.Button();
            this.chk_view_password = new System.Windows.Forms.CheckBox();
            this.chk_change_password = new System.Windows.Forms.CheckBox();
            this.txt_password_new_r = new System.Windows.Forms.TextBox();
            this.lbl_password_new_r = new System.Windows.Forms.Label();
            this.txt_password_new = new System.Windows.Forms.TextBox();
            this.lbl_password_new = new System.Windows.Forms.Label();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.lbl_password = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_user_name = new System.Windows.Forms.TextBox();
            this.btn_close = new System.Windows.Forms.Button();
            this.groupConfig.SuspendLayout();
            this.grpb_credential.SuspendLayout();
            this.SuspendLayout();
            // 
            // chk_enable_cloud
            // 
            this.chk_enable_cloud.AutoSize = true;
            this.chk_enable_cloud.Location = new System.Drawing.Point(24, 14);
            this.chk_enable_cloud.Margin = new System.Windows.Forms.Padding(2);
            this.chk_enable_cloud.Name = "chk_enable_cloud";
            this.chk_enable_cloud.Size = new System.Drawing.Size(84, 17);
            this.chk_enable_cloud.TabIndex = 0;
            this.chk_enable_cloud.Text = "Abilita Cloud";
            this.chk_enable_cloud.UseVisualStyleBackColor = true;
            this.chk_enable_cloud.CheckedChanged += new System.EventHandler(this.chk_enable_cloud_CheckedChanged);
            this.chk_enable_cloud.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chk_enable_cloud_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 18);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Connessione";
            // 
            // groupConfig
            // 
            this.groupConfig.Controls.Add(this.txt_port);
            this.groupConfig.Controls.Add(this.btn_set_default);
            this.groupConfig.Controls.Add(this.label3);
            this.groupConfig.Controls.Add(this.label2);
            this.groupConfig.Controls.Add(this.txt_url);
            this.groupConfig.Controls.Add(this.rbHttp);
            this.groupConfig.Controls.Add(this.rbHttps);
            this.groupConfig.Controls.Add(this.label1);
            this.groupConfig.Location = new System.Drawing.Point(24, 38);
            this.groupConfig.Margin = new System.Windows.Forms.Padding(2);
            this.groupConfig.Name = "groupConfig";
            this.groupConfig.Padding = new System.Windows.Forms.Padding(2);
            this.groupConfig.Size = new System.Drawing.Size(388, 120);
            this.groupConfig.TabIndex = 2;
            this.groupConfig.TabStop = false;
            // 
            // txt_port
            // 
            this.txt_port.Location = new System.Drawing.Point(65, 87);
            this.txt_port.Margin = new System.Windows.Forms.Padding(2);
            this.txt_port.Name = "txt_port";
            this.txt_port.Size = new System.Drawing.Size(82, 20);
            this.txt_port.TabIndex = 7;
            this.txt_port.TextChanged += new System.EventHandler(this.txt_port_TextChanged);
            this.txt_port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_port_KeyPress);
            // 
            // btn_set_default
            // 
            this.btn_set_default.Location = new System.Drawing.Point(276, 82);
            this.btn_set_default.Margin = new System.Windows.Forms.Padding(2);
            this.btn_set_default.Name = "btn_set_default";
            this.btn_set_default.Size = new System.Drawing.Size(97, 28);
            this.btn_set_default.TabIndex = 4;
            this.btn_set_default.Text = "Ripristina Default";
            this.btn_set_default.UseVisualStyleBackColor = true;
            this.btn_set_default.Click += new System.EventHandler(this.btn_set_default_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 87);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Porta";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 50);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Servizio";
            // 
            // txt_url
            // 
            this.txt_url.Location = new System.Drawing.Point(65, 50);
            this.txt_url.Margin = new System.Windows.Forms.Padding(2);
            this.txt_url.Name = "txt_url";
            this.txt_url.Size = new System.Drawing.Size(308, 20);
            this.txt_url.TabIndex = 4;
            this.txt_url.TextChanged += new System.EventHandler(this.txt_url_TextChanged);
            // 
            // rbHttp
            // 
            this.rbHttp.AutoSize = true;
            this.rbHttp.Location = new System.Drawing.Point(178, 18);
            this.rbHttp.Margin = new System.Windows.Forms.Padding(2);
            this.rbHttp.Name = "rbHttp";
            this.rbHttp.Size = new System.Drawing.Size(54, 17);
            this.rbHttp.TabIndex = 3;
            this.rbHttp.TabStop = true;
            this.rbHttp.Text = "HTTP";
            this.rbHttp.UseVisualStyleBackColor = true;
            // 
            // rbHttps
            // 
            this.rbHttps.AutoSize = true;
            this.rbHttps.Location = new System.Drawing.Point(92, 18);
            this.rbHttps.Margin = new System.Windows.Forms.Padding(2);
            this.rbHttps.Name = "rbHttps";
            this.rbHttps.Size = new System.Drawing.Size(61, 17);
            this.rbHttps.TabIndex = 2;
            this.rbHttps.TabStop = true;
            this.rbHttps.Text = "HTTPS";
            this.rbHttps.UseVisualStyleBackColor = true;
            this.rbHttps.CheckedChanged += new System.EventHandler(this.rbHttps_CheckedChanged);
            // 
            // grpb_credential
            // 
            this.grpb_credential.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpb_credential.Controls.Add(this.btn_validate);
            this.grpb_credential.Controls.Add(this.chk_view_password);
            this.grpb_credential.Controls.Add(this.chk_change_password);
            this.grpb_credential.Controls.Add(this.txt_password_new_r);
            this.grpb_credential.Controls.Add(this.lbl_password_new_r);
            this.grpb_credential.Controls.Add(this.txt_password_new);
            this.grpb_credential.Controls.Add(this.lbl_password_new);
            this.grpb_credential.Controls.Add(this.txt_password);
            this.grpb_credential.Controls.Add(this.lbl_password);
            this.grpb_credential.Controls.Add(this.label5);
            this.grpb_credential.Controls.Add(this.txt_user_name);
            this.grpb_credential.Enabled = false;
            this.grpb_credential.Location = new System.Drawing.Point(23, 165);
            this.grpb_credential.Margin = new System.Windows.Forms.Padding(2);
            this.grpb_credential.Name = "grpb_credential";
            this.grpb_credential.Padding = new System.Windows.Forms.Padding(2);
            this.grpb_credential.Size = new System.Drawing.Size(389, 180);
            this.grpb_credential.TabIndex = 5;
            this.grpb_credential.TabStop = false;
            this.grpb_credential.Text = "Credenziali";
            // 
            // btn_validate
            // 
            this.btn_validate.Location = new System.Drawing.Point(264, 13);
            this.btn_validate.Margin = new System.Windows.Forms.Padding(2);
            this.btn_validate.Name = "btn_validate";
            this.btn_validate.Size = new System.Drawing.Size(94, 35);
            this.btn_validate.TabIndex = 14;
            this.btn_validate.Text = "Valida Credenziali";
            this.btn_validate.UseVisualStyleBackColor = true;
            this.btn_validate.Click += new System.EventHandler(this.btn_validate_Click);
            // 
            // chk_view_password
            // 
            this.chk_view_password.AutoSize = true;
            this.chk_view_password.Location = new System.Drawing.Point(135, 31);
            this.chk_view_password.Name = "chk_view_password";
            this.chk_view_password.Size = new System.Drawing.Size(120, 17);
            this.chk_view_password.TabIndex = 13;
            this.chk_view_password.Text = "Visualizza password";
            this.chk_view_password.UseVisualStyleBackColor = true;
            this.chk_view_password.CheckedChanged += new System.EventHandler(this.chk_view_password_CheckedChanged);
            // 
            // chk_change_password
            // 
            this.chk_change_password.AutoSize = true;
            this.chk_change_password.Location = new System.Drawing.Point(135, 13);
            this.chk_change_password.Name = "chk_change_password";
            this.chk_change_password.Size = new System.Drawing.Size(109, 17);
            this.chk_change_password.TabIndex = 12;
            this.chk_change_password.Text = "Cambia password";
            this.chk_change_password.UseVisualStyleBackColor = true;
            this.chk_change_password.CheckedChanged += new System.EventHandler(this.chk_change_password_CheckedChanged);
            // 
            // txt_password_new_r
            // 
            this.txt_password_new_r.Location = new System.Drawing.Point(135, 144);
            this.txt_password_new_r.Margin = new System.Windows.Forms.Padding(2);
            this.txt_password_new_r.Name = "txt_password_new_r";
            this.txt_password_new_r.PasswordChar = '*';
            this.txt_password_new_r.Size = new System.Drawing.Size(230, 20);
            this.txt_password_new_r.TabIndex = 11;
            this.txt_password_new_r.TextChanged += new System.EventHandler(this.txt_password_new_r_TextChanged);
            // 
            // lbl_password_new_r
            // 
            this.lbl_password_new_r.AutoSize = true;
            this.lbl_password_new_r.Location = new System.Drawing.Point(16, 144);
            this.lbl_password_new_r.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_password_new_r.Name = "lbl_password_new_r";
            this.lbl_password_new_r.Size = new System.Drawing.Size(115, 13);
            this.lbl_password_new_r.TabIndex = 10;
            this.lbl_password_new_r.Text = "Ripeti nuova password";
            // 
            // txt_password_new
            // 
            this.txt_password_new.Location = new System.Drawing.Point(135, 113);
            this.txt_password_new.Margin = new System.Windows.Forms.Padding(2);
            this.txt_password_new.Name = "txt_password_new";
            this.txt_password_new.PasswordChar = '*';
            this.txt_password_new.Size = new System.Drawing.Size(230, 20);
            this.txt_password_new.TabIndex = 9;
            this.txt_password_new.TextChanged += new System.EventHandler(this.txt_password_new_TextChanged);
            // 
            // lbl_password_new
            // 
            this.lbl_password_new.AutoSize = true;
            this.lbl_password_new.Location = new System.Drawing.Point(16, 113);
            this.lbl_password_new.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_password_new.Name = "lbl_password_new";
            this.lbl_password_new.Size = new System.Drawing.Size(87, 13);
            this.lbl_password_new.TabIndex = 8;
            this.lbl_password_new.Text = "Nuova password";
            // 
            // txt_password
            // 
            this.txt_password.Location = new System.Drawing.Point(135, 83);
            this.txt_password.Margin = new System.Windows.Forms.Padding(2);
            this.txt_password.Name = "txt_password";
            this.txt_password.PasswordChar = '*';
            this.txt_password.Size = new System.Drawing.Size(230, 20);
            this.txt_password.TabIndex = 7;
            this.txt_password.TextChanged += new System.EventHandler(this.txt_password_TextChanged);
            // 
            // lbl_password
            // 
            this.lbl_password.AutoSize = true;
            this.lbl_password.Location = new System.Drawing.Point(16, 83);
            this.lbl_password.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_password.Name = "lbl_password";
            this.lbl_password.Size = new System.Drawing.Size(53, 13);
            this.lbl_password.TabIndex = 6;
            this.lbl_password.Text = "Password";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 54);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Utente";
            // 
            // txt_user_name
            // 
            this.txt_user_name.Location = new System.Drawing.Point(135, 54);
            this.txt_user_name.Margin = new System.Windows.Forms.Padding(2);
            this.txt_user_name.Name = "txt_user_name";
            this.txt_user_name.Size = new System.Drawing.Size(230, 20);
            this.txt_user_name.TabIndex = 4;
            this.txt_user_name.TextChanged += new System.EventHandler(this.txt_user_name_TextChanged);
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.Location = new System.Drawing.Point(318, 352);
            this.btn_close.Margin = new System.Windows.Forms.Padding(2);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(94, 29);
            this.btn_close.TabIndex = 6;
            this.btn_close.Text = "Salva";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmCloudConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 392);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.grpb_credential);
            this.Controls.Add(this.groupConfig);
            this.Controls.Add(this.chk_enable_cloud);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCloudConfig";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configurazione Cloud";
            this.Load += new System.EventHandler(this.frmCloudConfig_Load);
            this.Shown += new System.EventHandler(this.frmCloudConfig_Shown);
            this.groupConfig.ResumeLayout(false);
            this.groupConfig.PerformLayout();
            this.grpb_credential.ResumeLayout(false);
            this.grpb_credential.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox chk_enable_cloud;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupConfig;
        private System.Windows.Forms.TextBox txt_port;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_url;
        private System.Windows.Forms.RadioButton rbHttp;
        private System.Windows.Forms.RadioButton rbHttps;
        private System.Windows.Forms.Button btn_set_default;
        private System.Windows.Forms.GroupBox grpb_credential;
        private System.Windows.Forms.TextBox txt_password;
        private System.Windows.Forms.Label lbl_password;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txt_user_name;
        private System.Windows.Forms.TextBox txt_password_new_r;
        private System.Windows.Forms.Label lbl_password_new_r;
        private System.Windows.Forms.TextBox txt_password_new;
        private System.Windows.Forms.Label lbl_password_new;
        private System.Windows.Forms.CheckBox chk_view_password;
        private System.Windows.Forms.CheckBox chk_change_password;
        private System.Windows.Forms.Button btn_validate;
        private System.Windows.Forms.Button btn_close;
    }
}
