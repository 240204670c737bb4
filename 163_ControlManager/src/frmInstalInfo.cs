using System;
using System.Drawing;
using System.Windows.Forms;
using MilleBridge;
using Utility;

namespace ControlManager
{
    /// <summary>Installation facts: the host database (DSN, server, database, schema version), PostgreSQL and the program folders.</summary>
    public class frmInstalInfo : Form
    {
        public frmInstalInfo()
        {
            Text = "Informazioni installazione";
            ClientSize = new Size(480, 200);
            string dsn = GenericUtils.MilleDbCnnString();
            var db = GenericUtils.GetParamsFromMillePs_dsn(dsn);
            string schema;
            try { using (var storage = new MilleDbStorage(db)) schema = storage.GetSchemaVersion(); }
            catch (Exception ex) { schema = "non disponibile (" + ex.Message + ")"; }
            Controls.Add(new TextBox
            {
                Multiline = true, ReadOnly = true, Dock = DockStyle.Fill,
                Text = "DSN: " + dsn + "\r\nServer: " + db?.HostName + ":" + db?.PortNumber + "\r\nDatabase: " + db?.DataBaseName +
                       "\r\nVersione schema: " + schema + "\r\nServizio PostgreSQL: " + GenericUtils.GetPostgresqlServiceName() +
                       "\r\nCartella PostgreSQL: " + GenericUtils.GetPostresqlFolderFromRegistry() + "\r\nCartella programma: " + AppDomain.CurrentDomain.BaseDirectory,
            });
        }
    }
}
