using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ControlManager
{
    /// <summary>Name and version of the control centre (menu "?", Informazioni).</summary>
    public class frmAbout : Form
    {
        public frmAbout()
        {
            Text = "Informazioni";
            ClientSize = new Size(320, 90);
            var name = Assembly.GetExecutingAssembly().GetName();
            Controls.Add(new Label { Text = "Centrale di Controllo" + "\r\nVersione " + name.Version, Location = new Point(12, 12), AutoSize = true });
            var ok = new Button { Text = "OK", Location = new Point(233, 55) };
            ok.Click += (s, e) => Close();
            Controls.Add(ok);
        }
    }
}
