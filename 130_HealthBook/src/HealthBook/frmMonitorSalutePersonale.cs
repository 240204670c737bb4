using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using HealthBook.Forms;
using MyHealthBook.Web.Api.Dto;

namespace HealthBook
{
    /// <summary>
    /// The pending-items monitor window that owns panelPendenze / panelMedico and is handed to
    /// SalutePersonale.SegnalaPendenzeEX: its doctors, their portal data and managed patients, the
    /// pending totals, the patients tree and the ping timer. Only the members its callers use.
    /// </summary>
    public class frmMonitorSalutePersonale : Form
    {
        public List<User> medici = new List<User>();
        public Dictionary<string, DoctorDto2> _datiMedicoList = new Dictionary<string, DoctorDto2>();
        public string user_id_mb = string.Empty;
        public string nome_utente_mb = string.Empty;
        public bool nonMostrareRichiestaOperazioniSuAllegati;
        public int PendenzeTotali;
        public bool EnableMsgToCollabs;
        public bool EnableCollabsToAddPatients;

        /// <summary>Managed patients by doctor's fiscal code.</summary>
        public Dictionary<string, List<PazienteGestito>> PazientiPerMedico = new Dictionary<string, List<PazienteGestito>>();

        private readonly IMillewin _dataManager;
        private readonly Timer _pingTimer = new Timer { Interval = 60000 };
        private readonly TreeView tvPazienti = new TreeView { Name = "tvPazienti", Dock = DockStyle.Left, Width = 250 };

        public event EventHandler Ping;

        public frmMonitorSalutePersonale(IMillewin dataManager)
        {
            _dataManager = dataManager;
            Text = SalutePersonale.programName;
            Controls.Add(tvPazienti);
            _pingTimer.Tick += (s, e) => Ping?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Stops the ping while a panel works on the server, restarts it after.</summary>
        public void PingTimerActivity(bool attiva)
        {
            _pingTimer.Enabled = attiva;
        }

        public PazienteGestito GetPazienteGestito(string idPaziente, string idMedico)
        {
            List<PazienteGestito> pazienti;
            return PazientiPerMedico.TryGetValue(idMedico ?? string.Empty, out pazienti) ? pazienti.FirstOrDefault(p => p.Paziente == idPaziente) : null;
        }

        /// <summary>Open pending items (messages, prescriptions, appointments, measures) of the doctor's patients.</summary>
        public int PendenzeTotaliPerMedico(string cfMedico)
        {
            List<PazienteGestito> pazienti;
            if (!PazientiPerMedico.TryGetValue(cfMedico ?? string.Empty, out pazienti))
                return 0;
            return pazienti.Where(p => p.SummaryPendenzePaziente != null)
                .Sum(p => p.SummaryPendenzePaziente.Messaggi + p.SummaryPendenzePaziente.Prescrizioni + p.SummaryPendenzePaziente.Appuntamenti + p.SummaryPendenzePaziente.Misure);
        }

        /// <summary>Asks the doctor the collaborators' permissions (frmPermessiUtente) and keeps the choice.</summary>
        public void SavePractitionerSettings()
        {
            using (var frm = new frmPermessiUtente(_dataManager, EnableMsgToCollabs, EnableCollabsToAddPatients))
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;
                EnableMsgToCollabs = frm.EnableMsgToCollabs;
                EnableCollabsToAddPatients = frm.EnableCollabsToAddPatients;
            }
        }
    }
}
