using System.Drawing;
using System.Windows.Forms;

namespace MilleAuth
{
    /// <summary>
    /// Message and input boxes kept above every other window (the host program may own the
    /// foreground). The input box can offer a link to the regional portal: clicking it closes the
    /// box with LINK_CLICKED in place of a typed text (MwinAuth2F then asks the region for the code).
    /// </summary>
    internal static class TopMostMessageBox
    {
        internal const string LINK_CLICKED = "PLACE_HOLDER_link_clicked";

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var owner = new Form { TopMost = true, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, Size = new Size(1, 1), Opacity = 0 })
            {
                owner.Show();
                return MessageBox.Show(owner, message, title, buttons, icon);
            }
        }

        /// <summary>
        /// Asks for one text under textBoxLabel (at most maxLength characters when above 0).
        /// Returns the text when confirmed, string.Empty when cancelled, LINK_CLICKED when the
        /// link (shown only with withLink) is clicked.
        /// </summary>
        public static string ShowInputBox(string message, string title, MessageBoxButtons buttons, string textBoxText, string textBoxLabel, int maxLength, bool topMost, string linkText, bool withLink)
        {
            using (var form = new Form { Text = title, TopMost = topMost, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                string result = string.Empty;
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Padding = new Padding(10) };
                panel.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(600, 0) });
                if (withLink)
                {
                    var link = new LinkLabel { Text = linkText, AutoSize = true };
                    link.LinkClicked += (s, e) => { result = LINK_CLICKED; form.DialogResult = DialogResult.Retry; };
                    panel.Controls.Add(link);
                }
                panel.Controls.Add(new Label { Text = textBoxLabel, AutoSize = true });
                var box = new TextBox { Width = 260, Text = textBoxText ?? string.Empty };
                if (maxLength > 0) box.MaxLength = maxLength;
                panel.Controls.Add(box);
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel };
                var row = new FlowLayoutPanel { AutoSize = true };
                row.Controls.Add(ok);
                row.Controls.Add(cancel);
                panel.Controls.Add(row);
                form.Controls.Add(panel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                var dialogResult = form.ShowDialog();
                if (result == LINK_CLICKED) return result;
                return dialogResult == DialogResult.OK ? box.Text : string.Empty;
            }
        }
    }
}
