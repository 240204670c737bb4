using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace ControlManager
{
    /// <summary>
    /// The databases this workstation reaches: the host program's DSN and the portable (laptop)
    /// DSNs, with their server and database; opened from the admin menu (remote access) or
    /// from portable mode.
    /// </summary>
    public class frmAccessoRemoto : Form
    {
        public frmAccessoRemoto(bool amministrazione = false)
        {
            Text = amministrazione ? "Accesso remoto" : "Modalità portatile";
            ClientSize = new Size(480, 220);
            var list = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            list.Columns.Add("DSN", 140);
            list.Columns.Add("Server", 160);
            list.Columns.Add("Database", 160);
            var main = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            if (main != null)
                list.Items.Add(new ListViewItem(new[] { GenericUtils.MilleDbCnnString() + " (principale)", main.HostName, main.DataBaseName }));
            foreach (var dsn in GenericUtils._load_laptop_dsn_cnn())
                list.Items.Add(new ListViewItem(new[] { dsn.GetDSNName(), dsn.GetDSNServerName(), dsn.GetDSNDatabaseName() }));
            Controls.Add(list);
        }
    }
}
