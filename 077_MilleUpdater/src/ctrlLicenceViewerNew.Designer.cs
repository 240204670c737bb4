namespace MilleUpdater
{
	partial class ctrlLicenceViewerNew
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
			this.lbl_user_name = new System.Windows.Forms.Label();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkLicenzeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listView_projects = new System.Windows.Forms.ListView();
			this.column_project = new System.Windows.Forms.ColumnHeader();
			this.column_exired_date = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbl_user_name
			// 
			this.lbl_user_name.BackColor = System.Drawing.Color.Silver;
			this.lbl_user_name.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_user_name.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbl_user_name.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_user_name.ForeColor = System.Drawing.Color.Black;
			this.lbl_user_name.Location = new System.Drawing.Point(0, 0);
			this.lbl_user_name.Name = "lbl_user_name";
			this.lbl_user_name.Size = new System.Drawing.Size(232, 18);
			this.lbl_user_name.TabIndex = 0;
			this.lbl_user_name.Text = "Cognome Nome";
			this.lbl_user_name.Click += new System.EventHandler(this.lbl_user_name_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.licenseToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(114, 26);
			// 
			// licenseToolStripMenuItem
			// 
			this.licenseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.activateToolStripMenuItem,
			this.disableToolStripMenuItem,
			this.checkLicenzeToolStripMenuItem});
			this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
			this.licenseToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.licenseToolStripMenuItem.Text = "Licenza";
			// 
			// activateToolStripMenuItem
			// 
			this.activateToolStripMenuItem.Enabled = false;
			this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
			this.activateToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.activateToolStripMenuItem.Text = "Attiva";
			this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
			// 
			// disableToolStripMenuItem
			// 
			this.disableToolStripMenuItem.Enabled = false;
			this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
			this.disableToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.disableToolStripMenuItem.Text = "Disable";
			this.disableToolStripMenuItem.Visible = false;
			// 
			// checkLicenzeToolStripMenuItem
			// 
			this.checkLicenzeToolStripMenuItem.Name = "checkLicenzeToolStripMenuItem";
			this.checkLicenzeToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.checkLicenzeToolStripMenuItem.Text = "Check";
			this.checkLicenzeToolStripMenuItem.Click += new System.EventHandler(this.checkLicenzeToolStripMenuItem_Click);
			// 
			// listView_projects
			// 
			this.listView_projects.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView_projects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.column_project,
			this.column_exired_date});
			this.listView_projects.ContextMenuStrip = this.contextMenuStrip1;
			this.listView_projects.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView_projects.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView_projects.ForeColor = System.Drawing.Color.Green;
			this.listView_projects.Location = new System.Drawing.Point(0, 18);
			this.listView_projects.MultiSelect = false;
			this.listView_projects.Name = "listView_projects";
			this.listView_projects.Scrollable = false;
			this.listView_projects.ShowItemToolTips = true;
			this.listView_projects.Size = new System.Drawing.Size(232, 107);
			this.listView_projects.TabIndex = 2;
			this.listView_projects.UseCompatibleStateImageBehavior = false;
			this.listView_projects.View = System.Windows.Forms.View.Details;
			this.listView_projects.SelectedIndexChanged += new System.EventHandler(this.listView_projects_SelectedIndexChanged);
			this.listView_projects.Click += new System.EventHandler(this.listView_projects_Click);
			// 
			// column_project
			// 
			this.column_project.Text = "Nome";
			this.column_project.Width = 163;
			// 
			// column_exired_date
			// 
			this.column_exired_date.Text = "Scadenza";
			this.column_exired_date.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.column_exired_date.Width = 68;
			// 
			// ctrlLicenceViewerNew
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.listView_projects);
			this.Controls.Add(this.lbl_user_name);
			this.Name = "ctrlLicenceViewerNew";
			this.Size = new System.Drawing.Size(232, 125);
			this.SizeChanged += new System.EventHandler(this.ctrlLicenceViewerNew_SizeChanged);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label lbl_user_name;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem licenseToolStripMenuItem;
		private System.Windows.Forms.ListView listView_projects;
		private System.Windows.Forms.ColumnHeader column_project;
		private System.Windows.Forms.ColumnHeader column_exired_date;
		private System.Windows.Forms.ToolStripMenuItem checkLicenzeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
	}
}
