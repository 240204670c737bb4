using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ControlManager
{
    /// <summary>The log files of the programs beside the control centre (errore.log and the Log folder): open or delete them.</summary>
    public class frmLogManager : Form
    {
        private readonly ListBox files = new ListBox { Dock = DockStyle.Fill };

        public frmLogManager()
        {
            Text = "Gestione log";
            ClientSize = new Size(480, 260);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            var open = new Button { Text = "Apri" };
            var delete = new Button { Text = "Elimina" };
            open.Click += (s, e) => { if (files.SelectedItem != null) Process.Start("notepad.exe", (string)files.SelectedItem); };
            delete.Click += (s, e) =>
            {
                if (files.SelectedItem == null) return;
                try { File.Delete((string)files.SelectedItem); }
                catch (Exception ex) { MessageBox.Show(ex.Message, Text); }
                Fill();
            };
            buttons.Controls.AddRange(new Control[] { open, delete });
            Controls.AddRange(new Control[] { files, buttons });
            Fill();
        }

        private void Fill()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            files.Items.Clear();
            files.Items.AddRange(Directory.GetFiles(dir, "*.log")
                .Concat(Directory.Exists(Path.Combine(dir, "Log")) ? Directory.GetFiles(Path.Combine(dir, "Log")) : new string[0]).Cast<object>().ToArray());
        }
    }
}
