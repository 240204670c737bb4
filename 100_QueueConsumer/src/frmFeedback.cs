using System.Drawing;
using System.Windows.Forms;

namespace QueueConsumer
{
    /// <summary>
    /// Shows a plugin's (or the queue's) feedback text under the plugin's name, version, author
    /// and description.
    /// </summary>
    public class frmFeedback : Form
    {
        private readonly Label lblName = new Label { Dock = DockStyle.Top, Height = 20, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label lblVersion = new Label { Dock = DockStyle.Top, Height = 18 };
        private readonly Label lblAuthor = new Label { Dock = DockStyle.Top, Height = 18 };
        private readonly Label lblDesc = new Label { Dock = DockStyle.Top, Height = 36 };
        private readonly TextBox txtFeedback = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };

        public frmFeedback()
        {
            Text = "Feedback";
            ClientSize = new Size(400, 260);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(txtFeedback);
            Controls.Add(btnOk);
            Controls.Add(lblDesc);
            Controls.Add(lblAuthor);
            Controls.Add(lblVersion);
            Controls.Add(lblName);
            AcceptButton = btnOk;
        }

        public string PluginName { get { return lblName.Text; } set { lblName.Text = value; } }
        public string PluginVersion { get { return lblVersion.Text; } set { lblVersion.Text = value; } }
        public string PluginAuthor { get { return lblAuthor.Text; } set { lblAuthor.Text = value; } }
        public string PluginDesc { get { return lblDesc.Text; } set { lblDesc.Text = value; } }
        public string Feedback { get { return txtFeedback.Text; } set { txtFeedback.Text = value; } }
    }
}
