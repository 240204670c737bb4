using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Beans;
using IntegrazioneFENRATRA.Strutture;
using log4net;

namespace IntegrazioneFENRATRA
{
    /// <summary>
    /// The main window: the doctor signs in (frmLogin), the chronic patients the regional service
    /// lists for the doctor are shown, and the selected ones are imported (frmImportazione).
    /// </summary>
    public class frmPrinelin : Form
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(frmPrinelin));
        private readonly DataGridView dgvPazienti = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private IUser medico;
        private LogicPrinelin manager;
        private ClientPrinelin client;

        public frmPrinelin()
        {
            Text = "Integrazione FENRATRA";
            Width = 800;
            Height = 500;
            var btnImporta = new Button { Text = "Importa selezionati", Dock = DockStyle.Bottom, Height = 35 };
            btnImporta.Click += btnImporta_Click;
            Controls.Add(dgvPazienti);
            Controls.Add(btnImporta);
            Shown += frmPrinelin_Shown;
        }

        private void frmPrinelin_Shown(object sender, EventArgs e)
        {
            using (var login = new frmLogin())
            {
                if (login.ShowDialog(this) != DialogResult.OK)
                {
                    Close();
                    return;
                }
                medico = login.medicoMw;
            }
            manager = new LogicPrinelin();
            var credenziali = manager.GetCredenziali(medico.IdMw);
            client = new ClientPrinelin(credenziali.Key, credenziali.Value, manager.GetSectionID(medico.IdMw));
            try
            {
                dgvPazienti.DataSource = manager.GetPazienti(medico.IdMw, client.GetPazientiCronici());
                foreach (var name in new[] { "PazienteMW", "PazientePrinelin", "PazienteRegistro" })
                    dgvPazienti.Columns[name].Visible = false;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                MessageBox.Show("Elenco dei pazienti cronici non disponibile: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnImporta_Click(object sender, EventArgs e)
        {
            List<CroniciMw> selezionati = dgvPazienti.SelectedRows.Cast<DataGridViewRow>().Select(r => (CroniciMw)r.DataBoundItem).Where(c => c.PazienteMW != null).ToList();
            if (selezionati.Count == 0)
                return;
            using (var import = new frmImportazione(medico, manager, client))
            {
                import.ImportazionePazienti(selezionati, null, false, false);
                import.SetNumeroPazienti(selezionati.Count);
                import.ShowDialog(this);
            }
        }
    }
}
