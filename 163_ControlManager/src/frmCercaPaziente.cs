/*
 * Looks up patients linked to the current user and lets the operator pick one, returning it
 * through Paziente with a DialogResult. The constructor sets up logging, splits the typed name
 * into surname and first name, and runs the search before the form is shown. A single match is
 * stored at once, and Activated closes the form with OK. Several matches fill the grid, and a
 * double-click picks one; the X button cancels.
 */
using Beans;
using log4net;
using log4net.Config;
using MilleBridge;
using MilleBridge.DBModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace ControlManager
{
    public partial class frmCercaPaziente : Form
    {
        private pazienti_nos02 paziente;
        public pazienti_nos02 Paziente { get { return paziente; } set { paziente = value; } }

        string _nome;
        string _cognome;

        int _x, _y;

        DBConnectionParams _connParams;

        static log4net.ILog Logger;

        public frmCercaPaziente(string nominativo, User currentUser, int x, int y, DBConnectionParams connParams)
        {
            // ImpostaLog must run before _patient_find, because its catch block writes to the
            // static Logger.
            InitializeComponent();
            ImpostaLog();

            _connParams = connParams;

            // For "Rossi Ma", _cognome is "Rossi" and _nome is "Ma". A single word leaves _nome
            // empty, and an empty prefix matches every first name.
            string[] c = nominativo.Split(new[] { ' ', '\t' });
            _cognome = c[0];
            _nome = (c.Length > 1) ? c[1] : string.Empty;

            // On no match or an error, the result is Abort.
            if (!_patient_find(currentUser))
            {
                DialogResult = DialogResult.Abort;
                Close();
            }

            _x = x;
            _y = y;
        }

        void ImpostaLog()
        {
            FileInfo logPath = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "SyncClient_log.xml"));
            XmlConfigurator.Configure(logPath);
            Logger = LogManager.GetLogger("Forza_Scarico_Pazienti");
        }

        bool _patient_find(User currentUser)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                using (MilleDbStorage _millebridge = new MilleDbStorage(_connParams))
                {
                    List<string> _phi_list = new List<string>();
                    _phi_list.Add(currentUser.IdMw.IdStr);

                    var _list = _millebridge.LoadPatientsFromPaMedi(_phi_list);
                    // Matching is a case-insensitive prefix test on both parts of the name, so
                    // "ROSSI MARIO" matches "rossi ma". Records with an empty nome or cognome are
                    // skipped.
                    var _list2 = _list.FindAll(x => (!string.IsNullOrEmpty(x.nome) && !string.IsNullOrEmpty(x.cognome) && x.nome.ToLower().StartsWith(_nome.ToLower()) && x.cognome.ToLower().StartsWith(_cognome.ToLower())));

                    if (_list2.Count == 0)
                    {
                        MessageBox.Show("Nessun paziente individuato.", "No Patients", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }

                    // Storing the only match lets frmCercaPaziente_Activated close with OK without
                    // asking the operator.
                    if (_list2.Count == 1)
                    {
                        Paziente = _list2[0];
                    }

                    pazienteBindingSource.DataSource = _list2;

                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Logger.Error(ex);
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void frmArruolaPaziente_Shown(object sender, EventArgs e)
        {
            dgv_pazienti.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // This runs after the form is shown, so the given coordinates override the
            // CenterParent start position.
            this.Left = _x;
            this.Top = _y;
        }

        private void dgv_pazienti_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (pazienteBindingSource.Current != null)
            {
                // The binding source's current row is the one double-clicked, since MultiSelect is
                // off.
                Paziente = (pazienti_nos02)pazienteBindingSource.Current;

                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("Selezionare un paziente.", "Select Patient", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Clearing Paziente means a cancelled dialog hands the caller null.
            Paziente = null;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmCercaPaziente_Activated(object sender, EventArgs e)
        {
            if (paziente != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
