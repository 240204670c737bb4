using System;
using System.Windows.Forms;
using Utility;

namespace MilleACN
{
    public partial class frmSalvaNuovoIndirizzo : Form
    {
        private Beans.Paziente _paziente; 
        private Beans.User _user;        
        private DBConnectionParams _cnnPostgresql;        
        private bool _isCivicResidenzaRicalcolato;
        private bool _isCivicReperibilitaRicalcolato; 

        /// <summary>
        /// The two flags decide which address groups are shown and which parts of the patient are
        /// updated. The patient passed in is changed in place by btnOk_Click.
        /// </summary>
        public frmSalvaNuovoIndirizzo(DBConnectionParams cnnPostgresql, bool isCivicResidenzaRicalcolato, bool isCivicReperibilitaRicalcolato, Beans.Paziente paziente, Beans.User user)
        {
            InitializeComponent();
            this._cnnPostgresql = cnnPostgresql;
            this._isCivicResidenzaRicalcolato = isCivicResidenzaRicalcolato;
            this._isCivicReperibilitaRicalcolato = isCivicReperibilitaRicalcolato;
            this._paziente = paziente;
            this._user = user;
        }

        private void frmSalvaNuovoIndirizzo_Load(object sender, EventArgs e)
        {

            grbReperibilita.Visible = this._isCivicReperibilitaRicalcolato; // si attiva solo se il comune di reperibilita è italiano
            grbResidenza.Visible = this._isCivicResidenzaRicalcolato; // si attiva solo se il comune di residenza è italiano

            //
            // si attiva solo se il comune di residezna o di reperibilita è italiano
            //
            if (!this._isCivicResidenzaRicalcolato || !this._isCivicReperibilitaRicalcolato)
            {
                // Runs when either group is hidden, and removes one group's height even if both
                // are hidden. With grbResidenza at 56 the form loses 66 pixels and the option
                // buttons move up 76, from 182 to 106.
                this.Height = this.Height - grbResidenza.Height - 10;
                optSalva.Top = optSalva.Top - grbResidenza.Height - 20;
                optNonSalvare.Top = optNonSalvare.Top - grbResidenza.Height - 20;
            }

            //
            // si attiva solo se il comune di residezna è italiano
            //
            if (!this._isCivicResidenzaRicalcolato)
            {
                // With residence hidden, the contact group takes its slot, moving from 122 to 44,
                // so no gap is left above it.
                grbReperibilita.Top = grbResidenza.Top;
            }

            //
            // SISS: nonostante tutto non si fa vedere il brutto form di con salvo - non salvo
            // non salvo comunque nulla perchè ci sono aree di testo sole in locale
            //
            if (frmMain.SissActive)
            {
                // optSalva is checked by default. Checking optNonSalvare clears it, because both
                // buttons sit in the same container. With the buttons hidden, btnOk then never
                // writes to the database in SISS mode.
                optNonSalvare.Checked = true;
                optNonSalvare.Visible = false;
                optSalva.Visible = false;
            }

            // Filled after layout and SISS setup, and before the form is shown.
            LoadData();

        }

        private void LoadData()
        {
           
            // Only groups that will be shown are filled. Text boxes of hidden groups stay empty
            // and are never read in btnOk_Click.
            if (this._isCivicResidenzaRicalcolato)
            {
                txtResidenzaVia.Text = this._paziente.Residenza.Via;
                txtResidenzaCivico.Text = this._paziente.Residenza.Numero;
            }

            if (this._isCivicReperibilitaRicalcolato)
            {
                txtReperibilitaVia.Text = this._paziente.Domicilio.Via;
                txtReperibilitaCivico.Text = this._paziente.Domicilio.Numero;
            }

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
           
            // --------------------------------------------
            // 1. AGGIORNO LA RESIDENZA SOLO SE E' ITALIAN
            // --------------------------------------------
            if (this._isCivicResidenzaRicalcolato)
            {
                try
                {
                    if (optSalva.Checked)
                    {
                        //
                        // prova a salvare l'indirizzo solo se l'applicazione non e' SISS - se lo fosse, non si salverebbe nulla.
                        // nel frattempo però, viene aggiornato l'oggetto paziente, utilizzando questo oggetto per le estetere
                        // ovvero come se si fosse salvato.
                        //
                        MilleBridge.Adapter.PazienteAdapter patientAdapter = new MilleBridge.Adapter.PazienteAdapter(this._cnnPostgresql);
                        // The record is reloaded from the database rather than storing _paziente,
                        // so only street and number are changed in what gets written.
                        var patient = patientAdapter.GetPatientFromId(this._paziente.IdMw.IdStr);
                        patient.Residenza.Via = txtResidenzaVia.Text;
                        patient.Residenza.Numero = txtResidenzaCivico.Text;
                        patientAdapter.StorePatient(patient, false, false);
                    }
                    // Runs whether or not the record was saved, so the certificate uses the edited
                    // values either way. If loading or storing throws, these lines are skipped and
                    // _paziente keeps its old residence.
                    this._paziente.Residenza.Via = txtResidenzaVia.Text;
                    this._paziente.Residenza.Numero = txtResidenzaCivico.Text;

                }
                catch (Exception ex)
                {
                    // The error is shown but does not stop the flow. The contact address is still
                    // processed and the dialog still closes.
                    MessageBox.Show("Attenzione: Indirizzo di residenza non impostato : " + Environment.NewLine + ex.Message, "Avviso", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); //don't block
                    logger.Error(ex.StackTrace);
                }
            }


            // ---------------------------------------------------
            // 2. AGGIORNO LA REPERIBILITA' SOLO SE E' ITALIANA 
            // ---------------------------------------------------
            if (this._isCivicReperibilitaRicalcolato)
            {
                try
                {
                    if (optSalva.Checked)
                    {
                        //
                        // prova a salvare l'indirizzo solo se l'applicazione non e' SISS - se lo fosse, non si salverebbe nulla.
                        // nel frattempo però, viene aggiornato l'oggetto paziente, utilizzando questo oggetto per le estetere
                        // ovvero come se si fosse salvato.
                        //
                        MilleBridge.Adapter.PazienteAdapter patientAdapter = new MilleBridge.Adapter.PazienteAdapter(this._cnnPostgresql);
                        // A second, separate load and store. A residence saved above is already in
                        // the database before this reload, so it is not overwritten.
                        var patient = patientAdapter.GetPatientFromId(this._paziente.IdMw.IdStr);
                        patient.Domicilio.Via = txtReperibilitaVia.Text;
                        patient.Domicilio.Numero = txtReperibilitaCivico.Text;
                        patientAdapter.StorePatient(patient, false, false);
                    }
                    // Same rule as the residence: the in-memory contact address changes only if no
                    // exception came first.
                    this._paziente.Domicilio.Via = txtReperibilitaVia.Text;
                    this._paziente.Domicilio.Numero = txtReperibilitaCivico.Text;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Attenzione: Indirizzo di reperibilità non impostato : " + Environment.NewLine + ex.Message, "Avviso", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); //don't block
                    logger.Error(ex.StackTrace);
                }

            }


            //
            // IN OGNI CASO: procedo con la stampa del certificato ... in SISS non si salva NESSUN indirizzo, e viene passato
            // in modo estemporaneo ad email o per la stampa.
            //
            this.Close();

        }

        private static log4net.ILog logger = log4net.LogManager.GetLogger("AcnDialog", "AcnDialog");

    }
}
