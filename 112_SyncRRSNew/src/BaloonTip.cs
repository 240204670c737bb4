// Written for this build: the message window the sync component shows at the end of a job
// (title in Text, message in richTextBox1), as SyncRRS_New and FormDonwloadPatients use it.
using System.Windows.Forms;

namespace SyncRRS_New
{
    public class BaloonTip : Form
    {
        public RichTextBox richTextBox1 = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };

        public BaloonTip()
        {
            Width = 420;
            Height = 220;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(richTextBox1);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
