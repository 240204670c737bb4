using System.Drawing;
using System.Windows.Forms;
using MilleBridge.Queue;
using Utility;

namespace QueueMonitor
{
    /// <summary>
    /// The responses a queue entry received over time (its response_history rows).
    /// </summary>
    public class ResponseHistory : Form
    {
        private readonly DataGridView dgv_History = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        };

        public ResponseHistory(DBConnectionParams dbCnnParam, string id)
        {
            Text = "Storico risposte [" + id + "]";
            ClientSize = new Size(760, 320);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(dgv_History);
            using (QueueConsumerDao dao = new QueueConsumerDao(dbCnnParam))
            {
                dgv_History.DataSource = dao.GetRHEntry(id);
            }
        }
    }
}
