using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Elvetia.Security
{
    // The choice dialog DAO's DaoTools shows to pick or type a contact.
    public static partial class TopMostMessageBox
    {
        /// <summary>
        /// Shows the message with one radio button per option; an option whose textBoxLengths entry
        /// is above 0 also has a text box of that length (filled with textBoxDefault). The buttons
        /// are OK/Cancel (or Yes/No) labelled with buttonTexts. selectedIndex is the checked option
        /// (-1 for none, starting from selectedOption) and typedText the text of the checked
        /// option's box. helpText, when given, is shown under the options.
        /// </summary>
        public static DialogResult Show(string message, string title, string[] options, int[] textBoxLengths, out int selectedIndex, out string typedText,
            MessageBoxButtons buttons, string[] buttonTexts, int selectedOption, string textBoxDefault, string helpText)
        {
            using (var form = new Form { Text = title, TopMost = true, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
                panel.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(600, 0) });

                var radios = new RadioButton[options.Length];
                var boxes = new TextBox[options.Length];
                for (int i = 0; i < options.Length; i++)
                {
                    var row = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, AutoSize = true };
                    radios[i] = new RadioButton { Text = options[i], AutoSize = true, Checked = i == selectedOption };
                    row.Controls.Add(radios[i]);
                    if (textBoxLengths != null && i < textBoxLengths.Length && textBoxLengths[i] > 0)
                    {
                        boxes[i] = new TextBox { MaxLength = textBoxLengths[i], Width = 250, Text = textBoxDefault ?? string.Empty };
                        int index = i;
                        boxes[i].TextChanged += (s, e) => radios[index].Checked = true;
                        row.Controls.Add(boxes[i]);
                    }
                    panel.Controls.Add(row);
                }
                if (!string.IsNullOrEmpty(helpText))
                {
                    panel.Controls.Add(new Label { Text = helpText, AutoSize = true, MaximumSize = new Size(600, 0) });
                }

                DialogResult okResult = buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                DialogResult cancelResult = buttons == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.Cancel;
                var buttonRow = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, AutoSize = true };
                var ok = new Button { Text = buttonTexts != null && buttonTexts.Length > 0 ? buttonTexts[0] : "OK", DialogResult = okResult, AutoSize = true };
                buttonRow.Controls.Add(ok);
                form.AcceptButton = ok;
                if (buttons != MessageBoxButtons.OK)
                {
                    var cancel = new Button { Text = buttonTexts != null && buttonTexts.Length > 1 ? buttonTexts[1] : "Annulla", DialogResult = cancelResult, AutoSize = true };
                    buttonRow.Controls.Add(cancel);
                    form.CancelButton = cancel;
                }
                panel.Controls.Add(buttonRow);
                form.Controls.Add(panel);

                DialogResult result = form.ShowDialog();
                selectedIndex = Array.FindIndex(radios, r => r.Checked);
                typedText = selectedIndex >= 0 && boxes[selectedIndex] != null ? boxes[selectedIndex].Text : string.Empty;
                return result;
            }
        }
            /// <summary>
        /// Asks for one text (e.g. the control code of a password change): the box starts with
        /// textBoxText, holds at most maxLength characters when above 0, accepts only validChars when
        /// given, hides what is typed when password is set, and shows helpText under it. Returns the
        /// text when confirmed, string.Empty when cancelled.
        /// </summary>
        public static string ShowInputBox(string message, string title, MessageBoxButtons buttons, string textBoxText, string helpText, int maxLength, bool topMost, string validChars, bool password)
        {
            using (var form = new Form { Text = title, TopMost = topMost, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
                panel.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(600, 0) });
                var box = new TextBox { Width = 260, Text = textBoxText ?? string.Empty, UseSystemPasswordChar = password };
                if (maxLength > 0)
                {
                    box.MaxLength = maxLength;
                }
                if (!string.IsNullOrEmpty(validChars))
                {
                    box.KeyPress += (s, e) => e.Handled = !char.IsControl(e.KeyChar) && validChars.IndexOf(e.KeyChar) < 0;
                }
                panel.Controls.Add(box);
                if (!string.IsNullOrEmpty(helpText))
                {
                    panel.Controls.Add(new Label { Text = helpText, AutoSize = true, MaximumSize = new Size(600, 0) });
                }
                DialogResult okResult = buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                var buttonRow = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, AutoSize = true };
                var ok = new Button { Text = okResult == DialogResult.Yes ? "Sì" : "OK", DialogResult = okResult, AutoSize = true };
                buttonRow.Controls.Add(ok);
                form.AcceptButton = ok;
                if (buttons != MessageBoxButtons.OK)
                {
                    var cancel = new Button { Text = buttons == MessageBoxButtons.YesNo ? "No" : "Annulla", DialogResult = DialogResult.Cancel, AutoSize = true };
                    buttonRow.Controls.Add(cancel);
                    form.CancelButton = cancel;
                }
                panel.Controls.Add(buttonRow);
                form.Controls.Add(panel);
                return form.ShowDialog() == okResult ? box.Text : string.Empty;
            }
        }
    }
}
