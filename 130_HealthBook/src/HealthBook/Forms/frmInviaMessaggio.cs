/*
 * Sends a text message either to every enrolled patient or to one patient. The mode is set by
 * which constructor is used, through whether `_idPaziente` is empty. On load, the form shows the
 * date window for broadcast, or the patient label and optional attachment button for a single
 * patient. On send, broadcast checks the dates and calls `InsertMessaggioATutti`. Single-patient
 * mode calls `InsertMessaggioAPaziente` with any Base64 attachment set by `btnAttachment_Click`,
 * then writes the same text to the patient's diary through `IMillewin`.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Beans;
using DAO;
using HealthBook.Forms;
using Elvetia.Millewin.Contract;

namespace HealthBook.Forms
{
    public partial class frmInviaMessaggio : System.Windows.Forms.Form
    {
        MMGAuthentication _mmgAuth;
        object _Owner;
        IMillewin _dataManager;
        bool _withAttachment = false;
        private string _idPaziente = string.Empty;
        /// <summary>
        /// Starts as a fresh instance, so it is not null in broadcast mode, where no patient id is
        /// supplied.
        /// </summary>
        private IdMwPatient _idMWPaziente = new IdMwPatient();
        private string _nominativoPaziente = string.Empty;
        private string _attachmentBase64 = string.Empty;
        private string _attachmentFileName = string.Empty;

        /// <summary>
        /// Broadcast mode: `_idPaziente` stays empty, which makes the load and send handlers use
        /// the all-patients path.
        /// </summary>
        public frmInviaMessaggio(MMGAuthentication mmgAuth, object Owner, IMillewin dataManager)
        {
            InitializeComponent();
            _mmgAuth = mmgAuth;
            _Owner = Owner;
            _dataManager = dataManager;
            this.Text = "Messaggio ai Pazienti Arruolati";
        }

        /// <summary>
        /// Single-patient mode. The attachment button can appear only if `withAttachment` is true,
        /// and the configuration also has to allow it.
        /// </summary>
        public frmInviaMessaggio(MMGAuthentication mmgAuth, string idPaziente, IdMwPatient idMWPaziente, string nominativoPaziente, object Owner, IMillewin dataManager, bool withAttachment)
        {
            InitializeComponent();
            _mmgAuth = mmgAuth;
            _Owner = Owner;
            _idPaziente = idPaziente;
            _idMWPaziente = idMWPaziente;
            _nominativoPaziente = nominativoPaziente;
            _dataManager = dataManager;
            _withAttachment = withAttachment;
            this.Text = "Messaggio al paziente";

        }

        private void btnInvia_Click(object sender, EventArgs e)
        {
            // Runs only in broadcast mode: the pickers are hidden and unused in single-patient mode.
            if (string.IsNullOrEmpty(_idPaziente) && DateTime.Compare(dtNotificationDataFine.Value, dtNotificationDataInizio.Value) < 0)
            {
                System.Windows.Forms.MessageBox.Show("Attenzione: la data di fine deve essere successiva alla data di inizio.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // With empty text the click does nothing and the form stays open.
            if (txt_messaggio.Text.Length > 0)
            {
                try
                {
                    MMGCrud mmgManager = new MMGCrud();

                    if (string.IsNullOrEmpty(_idPaziente))
                    {
                        mmgManager.InsertMessaggioATutti(_mmgAuth, txt_messaggio.Text, dtNotificationDataInizio.Value, dtNotificationDataFine.Value);
                    }
                    else
                    {
                        // The file name is sent only when Base64 content exists. A zero-byte file
                        // encodes to an empty string, so it is sent with no name.
                        mmgManager.InsertMessaggioAPaziente(_mmgAuth, txt_messaggio.Text, _idPaziente, string.IsNullOrEmpty(_attachmentBase64)? string.Empty : _attachmentFileName, _attachmentBase64);
                        // The diary write runs only after the insert returns. If the insert
                        // throws, the diary entry is skipped.
                        _dataManager.InserisciDescrizioneInDiario(_idMWPaziente, txt_messaggio.Text);
                    }
                    // Reports "programmato" only in broadcast mode, where the picker is visible,
                    // and only when the start is later than now. For example, a start set to
                    // tomorrow gives "programmato", while single-patient sends always say
                    // "inviato".
                    System.Windows.Forms.MessageBox.Show("Messaggio " + (dtNotificationDataInizio.Visible == true && dtNotificationDataInizio.Value > DateTime.Now ? "programmato" : "inviato") + " correttamente!", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("In questo momento il servizio di invio messaggi non è disponibile." + Environment.NewLine + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // The form closes whether the send succeeded or failed. `DialogResult` is set to
                // OK only on success.
                this.Close();
            }
        }

        private void btnAnnullaInvio_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void txt_messaggio_KeyPress(object sender, KeyPressEventArgs e)
        {
            // `KeyPress` fires before the character is added, so the warning appears on any key,
            // including backspace, pressed while the text already holds 500 characters.
            if (this.txt_messaggio.Text.Length == this.txt_messaggio.MaxLength)
            {
                System.Windows.Forms.MessageBox.Show("Raggiunta lunghezza massima di " + this.txt_messaggio.MaxLength.ToString());
            }
        }

        private void frmInviaMessaggio_Load(object sender, EventArgs e)
        {
            lblDataInizio.Visible = string.IsNullOrEmpty(_idPaziente);
            lblDataFine.Visible = string.IsNullOrEmpty(_idPaziente);
            dtNotificationDataInizio.Visible = string.IsNullOrEmpty(_idPaziente);
            dtNotificationDataFine.Visible = string.IsNullOrEmpty(_idPaziente);
            lblMessaggioAlPaziente.Visible = !string.IsNullOrEmpty(_idPaziente);
            // Appends the name to the designer text "Invia messaggio a ". In broadcast mode the
            // name is empty and the label is hidden.
            lblMessaggioAlPaziente.Text += _nominativoPaziente;
            // Calling `Equals` on the literal "yes" avoids an exception if the configuration
            // lookup returns null; any value other than exactly "yes" hides the button.
            btnAttachment.Visible = this._withAttachment && "yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "pridadex_attiva_invio_allegati_al_paziente"));
        }

        // Event handler for attachment button
        private void btnAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = "Seleziona un file";
                openFileDialog.Filter = "Tutti i file (*.*)|*.*";
                openFileDialog.Multiselect = false;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Leggi il file e codificalo in Base64
                    _attachmentFileName = openFileDialog.FileName;
                    // The file is read through the full path before that path is cut down to the
                    // bare file name. Reversing the order would make the read look in the working
                    // directory.
                    byte[] fileBytes = File.ReadAllBytes(this._attachmentFileName);
                    this._attachmentFileName = Path.GetFileName(_attachmentFileName);
                    lblFileName.Text = _attachmentFileName;
                    _attachmentBase64 = Convert.ToBase64String(fileBytes);
     
                } 
                else
                {
                    System.Windows.Forms.MessageBox.Show("Nessun file selezionato.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore durante la selezione del file: " + Environment.NewLine + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
