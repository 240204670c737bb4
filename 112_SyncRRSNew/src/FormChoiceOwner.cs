// Written for this build: asks which owner doctor a downloaded patient goes to, when the
// workstation has more than one; result is the chosen key, empty when the window is closed.
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyncRRS_New
{
    public class FormChoiceOwner : Form
    {
        public string result = string.Empty;

        public FormChoiceOwner(List<string> owners)
        {
            Text = "Scelta del medico titolare";
            Width = 320;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(owners.ToArray());
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                result = list.SelectedItem as string ?? string.Empty;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(list);
            Controls.Add(ok);
        }
    }
}
