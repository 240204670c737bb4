using System.Windows.Forms;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>A message box shown above every other window (the gates ask the doctor from a background process).</summary>
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string text) => Show(text, string.Empty);

        public static DialogResult Show(string text, string caption) => Show(text, caption, MessageBoxButtons.OK);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => Show(text, caption, buttons, MessageBoxIcon.None);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var owner = new Form { TopMost = true })
                return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        /// <summary>The same with a check box (e.g. "don't show again", HealthBook's panelPendenze) starting as <paramref name="isChecked"/>; <paramref name="checkedResult"/> is its state when closed.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, string checkText, bool isChecked, ref bool checkedResult)
        {
            using (var form = new Form { Text = caption, TopMost = true, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
                var check = new CheckBox { Text = checkText, Checked = isChecked, AutoSize = true };
                var yes = buttons == MessageBoxButtons.YesNo;
                var row = new FlowLayoutPanel { AutoSize = true };
                row.Controls.Add(new Button { Text = yes ? "Sì" : "OK", DialogResult = yes ? DialogResult.Yes : DialogResult.OK });
                if (buttons != MessageBoxButtons.OK)
                    row.Controls.Add(new Button { Text = yes ? "No" : "Annulla", DialogResult = yes ? DialogResult.No : DialogResult.Cancel });
                panel.Controls.AddRange(new Control[] { new Label { Text = text, AutoSize = true }, check, row });
                form.Controls.Add(panel);
                var result = form.ShowDialog();
                checkedResult = check.Checked;
                return result;
            }
        }
    }
}
