// Written for this build: the tray menu's "Info" window: the component's name (Text, set by the
// caller) and its version.
using System.Reflection;
using System.Windows.Forms;

namespace SyncRRS_New
{
    public class InfoBox : Form
    {
        public InfoBox()
        {
            Width = 360;
            Height = 140;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = "Versione " + Assembly.GetExecutingAssembly().GetName().Version
            });
        }
    }
}
