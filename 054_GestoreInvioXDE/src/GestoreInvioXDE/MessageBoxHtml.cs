/*
 * Modal error dialog that shows caller-supplied HTML in a WebBrowser that fills the form.
 */
using System.Windows.Forms;

namespace GestoreInvioXDE {
    public class MessageBoxHtml : System.Windows.Forms.Form {

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.WebBrowser webBrowser1;

        public MessageBoxHtml() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Loads the HTML, error icon and title before the dialog opens, then returns the base
        /// modal result.
        /// </summary>
        public DialogResult ShowDialog(string htmltext) {
            this.webBrowser1.DocumentText = htmltext;
            this.Icon = System.Drawing.SystemIcons.Error;
            this.Text = StringLookup.Entries.Get(1982);
            return base.ShowDialog();
        }

        protected override void Dispose(bool disposing) {
            if (((disposing == true) 
                        && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = StringLookup.Entries.Get(7532);
            this.webBrowser1.Size = new System.Drawing.Size(389, 328);
            this.webBrowser1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(389, 328);
            this.Controls.Add(this.webBrowser1);
            this.Name = StringLookup.Entries.Get(7558);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StringLookup.Entries.Get(1982);
            this.ResumeLayout(false);
        }
    }
}
