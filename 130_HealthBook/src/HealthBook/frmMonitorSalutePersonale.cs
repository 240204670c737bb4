using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using HealthBook.Forms;
using HealthBook.Utility;
using MilleBridge.Adapter;
using MyHealthBook.Web.Api.Dto;

namespace HealthBook
{
    /// <summary>
    /// The pending-items monitor window that owns panelPendenze / panelMedico and is handed to
    /// SalutePersonale.SegnalaPendenzeEX: its doctors, their portal data and managed patients, the
    /// pending totals, the patients tree and the ping timer. Only the members its callers use. On
    /// load it lists each doctor, his patients with open items and their kinds; a doctor shows in
    /// panelMedico, a kind of item of a patient in panelPendenze, each with this window as Owner.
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
        private readonly TreeView tvPazienti = new TreeView { Name = "tvPazienti", Dock = DockStyle.Left, Width = 250, HideSelection = false };
        private readonly Panel pnlDettaglio = new Panel { Dock = DockStyle.Fill };
        private readonly Dictionary<string, List<NotificationDto2>> _msgPerMedico = new Dictionary<string, List<NotificationDto2>>();
        private readonly Dictionary<string, bool> _msgSoloAttivi = new Dictionary<string, bool>();
        private SalutePersonale _salute;

        /// <summary>Kinds of pending item as panelPendenze names them, with their tree labels.</summary>
        private static readonly string[][] TipiPendenza = { new[] { "MESSAGGIO", "Messaggi" }, new[] { "RICHIESTA", "Richieste prescrizioni" }, new[] { "APPUNTAMENTO", "Richieste appuntamenti" }, new[] { "MISURAZIONE", "Misurazioni" } };

        public event EventHandler Ping;

        public frmMonitorSalutePersonale(IMillewin dataManager)
        {
            _dataManager = dataManager;
            Text = SalutePersonale.programName;
            Width = 1200;
            Height = 700;
            Controls.Add(tvPazienti);
            Controls.Add(pnlDettaglio);
            pnlDettaglio.BringToFront();
            tvPazienti.AfterSelect += (s, e) => MostraDettaglio(e.Node);
            _pingTimer.Tick += (s, e) => Ping?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Carica(new SalutePersonale(_dataManager.BackEnd, _dataManager));
            _pingTimer.Start();
        }

        /// <summary>The logged doctor, or for an assistant or nurse the doctors he works for; each with his patients that have open items.</summary>
        private void Carica(SalutePersonale salute)
        {
            _salute = salute;
            User utente = (User)_dataManager.User;
            if (medici.Count == 0)
                using (var ua = new UserAdapter(_dataManager.BackEnd))
                    medici.AddRange(utente.Tipo == TipoUtente.ASSISTENTE || utente.Tipo == TipoUtente.INFERMIERE ? utente.TitolariAssociati.Select(cf => (User)ua.GetUserFromCF(cf)) : new[] { utente });
            foreach (User medico in medici)
            {
                MMGAuthentication auth = salute.GetMMGAuthenticationByAzureAccount(medico.IdMw.IdStr);
                if (auth == null)
                    continue;
                _datiMedicoList[medico.CodiceFiscale] = salute.GetDoctor(medico.IdMw.IdStr, auth);
                var check = new MMGCheck();
                var anagrafiche = check.GetListaPazienti(auth);
                PazientiPerMedico[medico.CodiceFiscale] = check.CheckPendingRequests(auth).Select(r => new PazienteGestito
                {
                    Paziente = r.Paziente, SummaryPendenzePaziente = r, PendenzePaziente = check.GetPendingRequests(auth, r.Paziente),
                    DatiPaziente = anagrafiche.FirstOrDefault(a => a.CodiceFiscale == r.Paziente),
                }).ToList();
                TreeNode nodoMedico = tvPazienti.Nodes.Add(medico.Cognome + " " + medico.Nome + " (" + PendenzeTotaliPerMedico(medico.CodiceFiscale) + ")");
                nodoMedico.Tag = medico;
                foreach (PazienteGestito paziente in PazientiPerMedico[medico.CodiceFiscale])
                {
                    paziente.Nominativo = paziente.DatiPaziente == null ? paziente.Paziente : paziente.DatiPaziente.Cognome + " " + paziente.DatiPaziente.Nome;
                    PendingRequestSummaryDto r = paziente.SummaryPendenzePaziente;
                    int[] conteggi = { r.Messaggi, r.Prescrizioni, r.Appuntamenti, r.Misure };
                    TreeNode nodoPaziente = nodoMedico.Nodes.Add(paziente.Nominativo + " (" + conteggi.Sum() + ")");
                    for (int i = 0; i < TipiPendenza.Length; i++)
                        if (conteggi[i] > 0)
                            nodoPaziente.Nodes.Add(new TreeNode(TipiPendenza[i][1] + " (" + conteggi[i] + ")") { Tag = new[] { paziente.Paziente, medico.CodiceFiscale, TipiPendenza[i][0] } });
                }
                PendenzeTotali += PendenzeTotaliPerMedico(medico.CodiceFiscale);
            }
            tvPazienti.ExpandAll();
        }

        /// <summary>A doctor's node opens panelMedico; a kind of item of a patient opens panelPendenze on it.</summary>
        private void MostraDettaglio(TreeNode nodo)
        {
            User medico = nodo.Tag as User;
            string[] pendenza = nodo.Tag as string[];
            if (medico == null && pendenza != null)
                medico = medici.First(m => m.CodiceFiscale == pendenza[1]);
            if (medico == null)
                return;
            MMGAuthentication auth = _salute.GetMMGAuthenticationByAzureAccount(medico.IdMw.IdStr);
            Control pannello;
            if (pendenza == null)
                pannello = new panelMedico(medico, auth, _datiMedicoList[medico.CodiceFiscale], Ambulatori(medico, auth), _dataManager, _dataManager.BackEnd, _msgPerMedico, _msgSoloAttivi) { Owner = this };
            else
                pannello = new panelPendenze(pendenza[0], pendenza[1], pendenza[2], GetPazienteGestito(pendenza[0], pendenza[1]).PendenzePaziente, auth, _salute.SiteUrl, _dataManager, medico, _dataManager.BackEnd) { Owner = this };
            pannello.Dock = DockStyle.Fill;
            foreach (Control vecchio in pnlDettaglio.Controls.Cast<Control>().ToList())
                vecchio.Dispose();
            pnlDettaglio.Controls.Add(pannello);
        }

        /// <summary>The doctor's surgeries on the calendar service; none when it cannot be reached.</summary>
        private List<MilleLocation> Ambulatori(User medico, MMGAuthentication auth)
        {
            try
            {
                return new MMGCalendarInfo(GenericUtility.GetCalendarUrl(), auth.Timeout, auth.Proxy).LocationList(_salute.GetFHIRIDFromUserID(medico.IdMw.IdStr, medico.IdMw.IdStr), auth.JwtToken);
            }
            catch (Exception)
            {
                return new List<MilleLocation>();
            }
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
