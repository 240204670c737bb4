namespace MilleUpdater
{
    partial class WMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.list_components = new System.Windows.Forms.ListView();
            this.column_component = new System.Windows.Forms.ColumnHeader();
            this.column_version = new System.Windows.Forms.ColumnHeader();
            this.list_feed = new System.Windows.Forms.ListView();
            this.column_date = new System.Windows.Forms.ColumnHeader();
            this.column_title = new System.Windows.Forms.ColumnHeader();
            this.column_message = new System.Windows.Forms.ColumnHeader();
            this.pnl_licenses = new System.Windows.Forms.FlowLayoutPanel();
            this.pnl_buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_check = new System.Windows.Forms.Button();
            this.btn_update = new System.Windows.Forms.Button();
            this.btn_settings = new System.Windows.Forms.Button();
            this.lbl_status = new System.Windows.Forms.Label();
            this.notify_icon = new System.Windows.Forms.NotifyIcon(this.components);
            this.timer_update = new System.Windows.Forms.Timer(this.components);
            this.pnl_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // list_components
            // 
            this.list_components.CheckBoxes = true;
            this.list_components.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.column_component, this.column_version });
            this.list_components.Dock = System.Windows.Forms.DockStyle.Top;
            this.list_components.Height = 150;
            this.list_components.View = System.Windows.Forms.View.Details;
            this.column_component.Text = "Componente";
            this.column_component.Width = 250;
            this.column_version.Text = "Versione";
            this.column_version.Width = 110;
            // 
            // list_feed
            // 
            this.list_feed.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.column_date, this.column_title, this.column_message });
            this.list_feed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_feed.View = System.Windows.Forms.View.Details;
            this.column_date.Text = "Data";
            this.column_date.Width = 70;
            this.column_title.Text = "Avviso";
            this.column_title.Width = 150;
            this.column_message.Text = "Messaggio";
            this.column_message.Width = 250;
            // 
            // pnl_licenses
            // 
            this.pnl_licenses.AutoScroll = true;
            this.pnl_licenses.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_licenses.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnl_licenses.WrapContents = false;
            this.pnl_licenses.Width = 280;
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Controls.AddRange(new System.Windows.Forms.Control[] { this.btn_check, this.btn_update, this.btn_settings });
            this.pnl_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_buttons.Height = 34;
            this.btn_check.Text = "Verifica";
            this.btn_check.Click += new System.EventHandler(this.btn_check_Click);
            this.btn_update.Text = "Aggiorna";
            this.btn_update.Click += new System.EventHandler(this.btn_update_Click);
            this.btn_settings.Text = "Opzioni";
            this.btn_settings.Click += new System.EventHandler(this.btn_settings_Click);
            // 
            // lbl_status
            // 
            this.lbl_status.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_status.Height = 22;
            // 
            // notify_icon
            // 
            this.notify_icon.Icon = System.Drawing.SystemIcons.Application;
            this.notify_icon.Text = "Mille Live Update";
            this.notify_icon.Visible = true;
            this.notify_icon.DoubleClick += new System.EventHandler(this.notify_icon_DoubleClick);
            // 
            // timer_update
            // 
            this.timer_update.Tick += new System.EventHandler(this.timer_update_Tick);
            // 
            // WMain
            // 
            this.ClientSize = new System.Drawing.Size(780, 440);
            this.Controls.Add(this.list_feed);
            this.Controls.Add(this.list_components);
            this.Controls.Add(this.pnl_licenses);
            this.Controls.Add(this.lbl_status);
            this.Controls.Add(this.pnl_buttons);
            this.Text = "Mille Live Update";
            this.Load += new System.EventHandler(this.WMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WMain_FormClosed);
            this.pnl_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView list_components;
        private System.Windows.Forms.ColumnHeader column_component;
        private System.Windows.Forms.ColumnHeader column_version;
        private System.Windows.Forms.ListView list_feed;
        private System.Windows.Forms.ColumnHeader column_date;
        private System.Windows.Forms.ColumnHeader column_title;
        private System.Windows.Forms.ColumnHeader column_message;
        private System.Windows.Forms.FlowLayoutPanel pnl_licenses;
        private System.Windows.Forms.FlowLayoutPanel pnl_buttons;
        private System.Windows.Forms.Button btn_check;
        private System.Windows.Forms.Button btn_update;
        private System.Windows.Forms.Button btn_settings;
        private System.Windows.Forms.Label lbl_status;
        private System.Windows.Forms.NotifyIcon notify_icon;
        private System.Windows.Forms.Timer timer_update;
    }
}
