/*
 * Dialog that edits a doctor's list of Permesso codes. The caller passes the list and a new-user
 * flag, and on Load both the embedded grbPermessi control and the pending-check options are filled
 * from that list. Change handlers are attached only after the filling, so for an existing user
 * Confirm turns on only after a later edit, and only if the logged-in user is a Medico. On Confirm
 * the list is rebuilt from grbPermessi.GetSettings plus codes for the extra options, and the form
 * closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Eu.Teltaza.MilleCommons.Beans;
using HealthBook.Utility;
using Elvetia.Millewin.Contract;
using MyHealthBook.Web.Api.Dto;

namespace HealthBook.Forms
{
    public partial class frmPermessiUtente : Form
    {
        /// <summary>
        /// Becomes true only through OngrbPermessiControlChanged, and only for a Medico. Edits in
        /// the pending-checks group leave it unchanged, so those edits never trigger the warning in
        /// btnConferma_Click.
        /// </summary>
        private bool _modificaPermessiPazienti;
        /// <summary>
        /// The caller must set this before the form loads, because Load reads it. The setter stores
        /// the caller's reference, so the Clear in btnConferma_Click empties that same list object
        /// before the field is pointed at a new one.
        /// </summary>
        private List<Permesso> _permessiMedico;
        private bool _nuovoUtente;
        private IMillewin _dataManager;

        public bool ModificaPermessiPazienti { get { return _modificaPermessiPazienti; } }
        public List<Permesso> PermessiMedico
        {
            get
            {
                return _permessiMedico;
            }
            set
            {
                _permessiMedico = value;
            }
        }
        /// <summary>
        /// The caller must set this before Load. When true, Load replaces PermessiMedico with a
        /// default list and removes the Cancel option.
        /// </summary>
        public bool NuovoUtente
        {
            set
            {
                _nuovoUtente = value;
            }
            get
            {
                return _nuovoUtente;
            }
        }

        /// <summary>
        /// Unlike the enrolment option, this setting is never written into the permission list. The
        /// caller has to read it from this property.
        /// </summary>
        public bool EnableMsgToCollabs { get; set; }
        public bool EnableCollabsToAddPatients { get; set; }
        /// <summary>
        /// The flags are copied into the properties and the checkboxes before Load runs. Setting
        /// chkAbilitaMsg.Checked fires its designer-wired handler, which writes back the same
        /// value.
        /// </summary>
        public frmPermessiUtente(IMillewin dataManager, bool chkEnableMsgToCollabs, bool chkEnableCollabsToAddPatients)
        {
            InitializeComponent();
            _dataManager = dataManager;

            EnableMsgToCollabs = chkEnableMsgToCollabs;
            chkAbilitaMsg.Checked = EnableMsgToCollabs;

            EnableCollabsToAddPatients = chkEnableCollabsToAddPatients;
            chkAbilitaCollaboratoriAdArruolare.Checked = EnableCollabsToAddPatients;
        }
        /// <summary>
        /// Only CheckBox, RadioButton, NumericUpDown and ComboBox get a handler, and only the
        /// controls passed in are hooked. Load passes the direct children of the pending-checks
        /// group, so any other control type, and any nested control, is ignored.
        /// </summary>
        private void _set_changed_event(Control c)
        {
            if (c is CheckBox)
                ((CheckBox)c).CheckedChanged += new EventHandler(this.c_ControlChanged);
            if (c is RadioButton)
                ((RadioButton)c).CheckedChanged += new EventHandler(this.c_ControlChanged);
            if (c is NumericUpDown)
                ((NumericUpDown)c).ValueChanged += new EventHandler(this.c_ControlChanged);

            if (c is ComboBox)
                ((ComboBox)c).SelectedIndexChanged += new EventHandler(this.c_ControlChanged);

        }
        private void c_ControlChanged(object sender, EventArgs e)
        {

            // A change never enables Confirm for a non-Medico. If Confirm was enabled, the change
            // sets it back to false.
            btnConferma.Enabled = _dataManager.User.Tipo == TipoUtente.Medico;
        }

        private void OngrbPermessiControlChanged(object sender, EventArgs e)
        {
            btnConferma.Enabled = _dataManager.User.Tipo == TipoUtente.Medico;
            // Confirm being enabled is what records that grbPermessi was edited. That in turn
            // makes btnConferma_Click ask for confirmation before saving.
            _modificaPermessiPazienti = btnConferma.Enabled;
        }

        void SetUserSettings()
        {
            chk_pendenze_controllo_avvio.Checked = GenericUtility.PermessoConcesso(_permessiMedico, "AVVIO");
            // Cyclic checking counts as on if any one of the six CICLO codes is granted.
            chk_pendenze_controllo_ciclico.Checked =
                GenericUtility.PermessoConcesso(_permessiMedico, "CICLO30") ||
                GenericUtility.PermessoConcesso(_permessiMedico, "CICLO60") ||
                GenericUtility.PermessoConcesso(_permessiMedico, "CICLO300") ||
                GenericUtility.PermessoConcesso(_permessiMedico, "CICLO600") ||
                GenericUtility.PermessoConcesso(_permessiMedico, "CICLO900") ||
                GenericUtility.PermessoConcesso(_permessiMedico, "CICLO1200");

            chk_singolo_paziente.Checked = GenericUtility.PermessoConcesso(_permessiMedico, "SINGOLOPAZIENTE");

            // Each key is the combo's ValueMember and each text its DisplayMember.
            // btnConferma_Click maps the selected key back to a code.
            Dictionary<int, string> ds = new Dictionary<int, string>();
            ds.Add(120, "10 minuti");
            ds.Add(180, "15 minuti");
            ds.Add(240, "20 minuti");
            combo_numero_ripetizioni_ciclo.DataSource = new BindingSource(ds, null);
            combo_numero_ripetizioni_ciclo.DisplayMember = "Value";
            combo_numero_ripetizioni_ciclo.ValueMember = "Key";
            // With no cycle permission, the "15 minuti" entry stays selected, but the combo is
            // disabled.
            int key = 180; //default value
            // KeyValuePair is a struct compared by field values, so a new pair with the same key
            // and text matches the bound item.
            combo_numero_ripetizioni_ciclo.SelectedItem = new KeyValuePair<int, string>(key, ds[key]);
            combo_numero_ripetizioni_ciclo.Enabled = chk_pendenze_controllo_ciclico.Checked;
            if (chk_pendenze_controllo_ciclico.Checked)
            {
                // The first granted code wins. For example, CICLO30, CICLO60, CICLO300 and
                // CICLO600 all select key 120 ("10 minuti"), and CICLO1200 alone selects key 240.
                if (GenericUtility.PermessoConcesso(_permessiMedico, "CICLO30"))
                    key = 120;
                else if (GenericUtility.PermessoConcesso(_permessiMedico, "CICLO60"))
                    key = 120;
                else if (GenericUtility.PermessoConcesso(_permessiMedico, "CICLO300"))
                    key = 120;
                else if (GenericUtility.PermessoConcesso(_permessiMedico, "CICLO600"))
                    key = 120;
                else if (GenericUtility.PermessoConcesso(_permessiMedico, "CICLO900"))
                    key = 180;
                else if (GenericUtility.PermessoConcesso(_permessiMedico, "CICLO1200"))
                    key = 240;
                combo_numero_ripetizioni_ciclo.SelectedItem = new KeyValuePair<int, string>(key, ds[key]);
            }
        }
        private void btnConferma_Click(object sender, EventArgs e)
        {
            // Answering No returns with the form still open and the list untouched.
            if (_modificaPermessiPazienti && MessageBox.Show("Attenzione!" + Environment.NewLine +
                "Il permesso aggiunto o eliminato sarà applicato anche ai pazienti già arruolati ed eventuali permessi personalizzati sui\u00A0singoli\u00A0assistiti verranno persi." + Environment.NewLine +
                "Scegliere SI per confermare la scelta.",
                SalutePersonale.programName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
                // This runs whenever the warning is skipped or answered Yes, and the list is then
                // replaced by the user control's settings.
                _permessiMedico.Clear();
            _permessiMedico = grbPermessiNuovoUtente.GetSettings();
            // The count is checked before the option codes below are added, so those options alone
            // do not pass. On failure the field already holds the new list and the dialog stays
            // open.
            if (_permessiMedico.Count == 0)
            {
                MessageBox.Show("Selezionare almeno un permesso.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (chk_pendenze_controllo_avvio.Checked)
            {
                _permessiMedico.Add(new Permesso("AVVIO"));
            }
            if (chk_singolo_paziente.Checked)
            {
                _permessiMedico.Add(new Permesso("SINGOLOPAZIENTE"));
            }
            if (chk_pendenze_controllo_ciclico.Checked)
            {
                // The key selects the code. Key 120 adds CICLO600, 180 adds CICLO900 and 240 adds
                // CICLO1200, so "20 minuti" is saved as CICLO1200.
                if (((KeyValuePair<int, string>)combo_numero_ripetizioni_ciclo.SelectedItem).Key == 6)
                {
                    _permessiMedico.Add(new Permesso("CICLO30"));
                }
                else if (((KeyValuePair<int, string>)combo_numero_ripetizioni_ciclo.SelectedItem).Key == 12)
                {
                    _permessiMedico.Add(new Permesso("CICLO60"));
                }
                else if (((KeyValuePair<int, string>)combo_numero_ripetizioni_ciclo.SelectedItem).Key == 60)
                {
                    _permessiMedico.Add(new Permesso("CICLO300"));
                }
                else if (((KeyValuePair<int, string>)combo_numero_ripetizioni_ciclo.SelectedItem).Key == 120)
                {
                    _permessiMedico.Add(new Permesso("CICLO600"));
                }
                else if (((KeyValuePair<int, string>)combo_numero_ripetizioni_ciclo.SelectedItem).Key == 180)
                {
                    _permessiMedico.Add(new Permesso("CICLO900"));
                }
                else if (((KeyValuePair<int, string>)combo_numero_ripetizioni_ciclo.SelectedItem).Key == 240)
                {
                    _permessiMedico.Add(new Permesso("CICLO1200"));
                }
            }

            if (chkAbilitaCollaboratoriAdArruolare.Checked == true)
            {
                // The collaborator-enrolment option is saved as a custom permission code inside
                // the list.
                _permessiMedico.Add(new Permesso(MMGCrud.PermessoCustomCode(MMGCrud.PermessiCustom.AllowCollabsToInvitePatients)));
            }

            // Setting DialogResult before Close tells the caller to read PermessiMedico,
            // ModificaPermessiPazienti and the two Enable properties.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnConferma_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(btnConferma, "Conferma");
        }

        private void btnAnnulla_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(btnAnnulla, "Annulla");
        }

        private void chk_pendenze_controllo_ciclico_CheckedChanged(object sender, EventArgs e)
        {
            combo_numero_ripetizioni_ciclo.Enabled = chk_pendenze_controllo_ciclico.Checked;
        }

        private void frmPermessiUtente_Load(object sender, EventArgs e)
        {
            if (_nuovoUtente)
            {
                // These defaults match what SetUserSettings shows as start-up on, cyclic on with
                // "15 minuti", and single-patient on.
                _permessiMedico = new List<Permesso>(
                    new[] { new Permesso("AVVIO"),
                            new Permesso("CICLO900"),
                            new Permesso("SINGOLOPAZIENTE") });
                btnConferma.Enabled = true;
                btnAnnulla.Visible = false;
                // With Cancel hidden, Confirm moves into its position at the right edge.
                btnConferma.Left = btnAnnulla.Left;
            }
            else
            {
                // An existing user starts with nothing to save. The controls in the options group
                // never enable Confirm, because no change handler is attached to them.
                btnConferma.Enabled = false;
            }

            // The user control and the pending-checks group are filled before the handlers below
            // are attached, so loading the settings does not count as a change.
            grbPermessiNuovoUtente.SetDefaultSettings(PermessiMedico, String.Empty);
            SetUserSettings();
            foreach (Control c in grpb_controllo_pendenze.Controls)
            {
                _set_changed_event(c);
            }

            //Aggiungo controllo per cambiamento impostazioni user control 
            grbPermessiNuovoUtente.OnUserControl_ControlChanged += new grbPermessi.ControlChangedEventHandler(OngrbPermessiControlChanged);

            //Se utente loggato non è medico, non si abilitano i controlli
            if (_dataManager.User.Tipo == TipoUtente.Miller1 || _dataManager.User.Tipo == TipoUtente.Utente)
            {
                // Each editing group is disabled here. Confirm stays as set above, so a new user
                // can still confirm the defaults.
                grbPermessiNuovoUtente.Enabled = false;
                grpb_controllo_pendenze.Enabled = false;
                grpbNotifiche.Enabled = false;
                chkAbilitaCollaboratoriAdArruolare.Enabled = false;
            }
        }

        private void chkAbilitaMsg_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the property in step with the checkbox, so the caller sees the latest value
            // after the dialog closes.
            EnableMsgToCollabs = chkAbilitaMsg.Checked;
        }

        private void chkAbilitaCollaboratoriAdArruolare_CheckedChanged(object sender, EventArgs e)
        {
            EnableCollabsToAddPatients = chkAbilitaCollaboratoriAdArruolare.Checked;
        }

        private void chkAbilitaCollaboratoriAdArruolare_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip = new ToolTip();
            // A new ToolTip is attached on each hover to show the option's description.
            toolTip.SetToolTip(chkAbilitaCollaboratoriAdArruolare, "Attivando questo permesso consentirai ai tuoi collaboratori associati di arruolare i tuoi pazienti");
        }
    }
}
