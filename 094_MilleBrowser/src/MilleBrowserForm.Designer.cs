namespace MilleBrowser
{
    partial class MilleBrowserForm
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MilleBrowserForm));
            webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            txtAddressBar = new System.Windows.Forms.TextBox();
            btnGo = new System.Windows.Forms.Button();
            pnlAddressBar = new System.Windows.Forms.Panel();
            pnlButtons = new System.Windows.Forms.Panel();
            btnViewInExternalViewer = new System.Windows.Forms.Button();
            btnPrint = new System.Windows.Forms.Button();
            pnlCustomButtons = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)webView).BeginInit();
            pnlAddressBar.SuspendLayout();
            pnlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // webView
            // 
            webView.AccessibleName = "webView";
            webView.AllowExternalDrop = true;
            webView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            webView.CreationProperties = null;
            webView.DefaultBackgroundColor = System.Drawing.Color.White;
            webView.Location = new System.Drawing.Point(2, 62);
            webView.Margin = new System.Windows.Forms.Padding(6);
            webView.Name = "webView";
            webView.Size = new System.Drawing.Size(1702, 881);
            webView.Source = new System.Uri("https://careplan.example/care-plan/?module=dcp&patient=PATIENT0001", System.UriKind.Absolute);
            webView.TabIndex = 0;
            webView.ZoomFactor = 1D;
            webView.NavigationStarting += webView_NavigationStarting;
            webView.ContentLoading += webView_ContentLoading;
            // 
            // txtAddressBar
            // 
            txtAddressBar.AccessibleName = "addressBar";
            txtAddressBar.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtAddressBar.Location = new System.Drawing.Point(6, 12);
            txtAddressBar.Margin = new System.Windows.Forms.Padding(6);
            txtAddressBar.Name = "addressBar";
            txtAddressBar.Size = new System.Drawing.Size(1608, 31);
            txtAddressBar.TabIndex = 1;
            txtAddressBar.Visible = false;
            txtAddressBar.WordWrap = false;
            // 
            // btnGo
            // 
            btnGo.AccessibleName = "btnGo";
            btnGo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            btnGo.Location = new System.Drawing.Point(1624, 10);
            btnGo.Margin = new System.Windows.Forms.Padding(6);
            btnGo.Name = "btnGo";
            btnGo.Size = new System.Drawing.Size(80, 40);
            btnGo.TabIndex = 2;
            btnGo.Text = "Vai";
            btnGo.UseVisualStyleBackColor = true;
            btnGo.Visible = false;
            btnGo.Click += btnGo_Click;
            // 
            // pnlAddressBar
            // 
            pnlAddressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnlAddressBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            pnlAddressBar.Controls.Add(btnGo);
            pnlAddressBar.Controls.Add(txtAddressBar);
            pnlAddressBar.Location = new System.Drawing.Point(0, 0);
            pnlAddressBar.Margin = new System.Windows.Forms.Padding(4);
            pnlAddressBar.Name = "pnlAddressBar";
            pnlAddressBar.Size = new System.Drawing.Size(1708, 58);
            pnlAddressBar.TabIndex = 5;
            pnlAddressBar.Visible = false;
            // 
            // pnlButtons
            // 
            pnlButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnlButtons.Controls.Add(btnViewInExternalViewer);
            pnlButtons.Controls.Add(btnPrint);
            pnlButtons.Controls.Add(pnlCustomButtons);
            pnlButtons.Location = new System.Drawing.Point(0, 946);
            pnlButtons.Margin = new System.Windows.Forms.Padding(4);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new System.Drawing.Size(1708, 71);
            pnlButtons.TabIndex = 6;
            pnlButtons.Visible = false;
            // 
            // btnViewInExternalViewer
            // 
            btnViewInExternalViewer.AutoSize = true;
            btnViewInExternalViewer.Location = new System.Drawing.Point(179, 15);
            btnViewInExternalViewer.Margin = new System.Windows.Forms.Padding(4);
            btnViewInExternalViewer.Name = "btnViewInExternalViewer";
            btnViewInExternalViewer.Size = new System.Drawing.Size(210, 40);
            btnViewInExternalViewer.TabIndex = 2;
            btnViewInExternalViewer.Text = "PDF viewer esterno";
            btnViewInExternalViewer.UseVisualStyleBackColor = true;
            btnViewInExternalViewer.Click += btnViewInExternalViewer_Click;
            // 
            // btnPrint
            // 
            btnPrint.Location = new System.Drawing.Point(16, 15);
            btnPrint.Margin = new System.Windows.Forms.Padding(4);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(132, 40);
            btnPrint.TabIndex = 1;
            btnPrint.Text = "Stampa";
            btnPrint.UseVisualStyleBackColor = true;
            btnPrint.Click += btnPrint_Click;
            // 
            // pnlCustomButtons
            // 
            pnlCustomButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            pnlCustomButtons.AutoSize = true;
            pnlCustomButtons.BackColor = System.Drawing.SystemColors.Control;
            pnlCustomButtons.Location = new System.Drawing.Point(416, 8);
            pnlCustomButtons.Margin = new System.Windows.Forms.Padding(4);
            pnlCustomButtons.Name = "pnlCustomButtons";
            pnlCustomButtons.Size = new System.Drawing.Size(1280, 58);
            pnlCustomButtons.TabIndex = 0;
            pnlCustomButtons.Visible = false;
            // 
            // MilleBrowserForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1708, 1019);
            Controls.Add(pnlButtons);
            Controls.Add(pnlAddressBar);
            Controls.Add(webView);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(6);
            MinimumSize = new System.Drawing.Size(26, 71);
            Name = "MilleBrowserForm";
            Text = "Form1";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosed += Form_FormClosed;
            Load += Form_Load;
            ((System.ComponentModel.ISupportInitialize)webView).EndInit();
            pnlAddressBar.ResumeLayout(false);
            pnlAddressBar.PerformLayout();
            pnlButtons.ResumeLayout(false);
            pnlButtons.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Microsoft.Web.WebView2.WinForms.WebView2 webView;
        private System.Windows.Forms.TextBox txtAddressBar;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.Panel pnlAddressBar;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Panel pnlCustomButtons;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnViewInExternalViewer;
    }
}
