/*
 * Shows one doctor's profile (name, username, phone and e-mail), their ambulatori and their
 * messages for patients, and lets an MMG user edit the contacts, add or delete ambulatori and add
 * or delete messages. The constructor stores the services and shared state, gates editing on the
 * current user's type and then calls LoadValue, which binds both grids before configuring their
 * columns. Two dictionaries passed in by the caller cache, per codice fiscale, the message list
 * and the "solo attivi" flag, so this control both reads and refills them. Ambulatorio changes go
 * through the calendar service and are shown again through setDgvAmbulatoriDatasource. Message
 * changes go through RefreshMessaggi, which re-applies the checkbox filter. Owner must be set to a
 * frmMonitorSalutePersonale before the save or settings buttons are used, because both cast it to
 * that type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using MyHealthBook.Web.Api.Dto;
using System.Reflection;

using HealthBook.Utility;
using HealthBook.Forms;
using Utility;
using MilleBridge;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace HealthBook
{
    public partial class panelMedico : UserControl
    {

        /// <summary>
        /// Static logger shared by every instance of this panel.
        /// </summary>
        private static log4net.ILog Logger = log4net.LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");
    

        private DoctorDto2 _utenteHealthBook;
        /// <summary>
        /// Bound directly to dgvAmbulatori and changed in place: names are merged with addresses,
        /// and locations are added or removed as the calendar service confirms each change.
        /// </summary>
        public List<MilleLocation> _ambulatori;
        private MMGAuthentication _mmgAuth;
        private Beans.User _utente;
        private DBConnectionParams _connectionParams;
        /// <summary>
        /// Set only through the write-only Owner property and cast to frmMonitorSalutePersonale
        /// when saving contacts or opening settings.
        /// </summary>
        private Object _Owner;
        private IMillewin _dataManager;
        /// <summary>
        /// Owned by the caller and changed here, so another panel built with the same dictionary
        /// reuses the messages already downloaded for a codice fiscale.
        /// </summary>
        private Dictionary<string, List<NotificationDto2>> _usrMsgForPatientsList;
        /// <summary>
        /// Filled together with the message cache. The checkbox handler indexes it directly, so
        /// every key present in the message cache must also be present here.
        /// </summary>
        private Dictionary<string, bool> _usrMsgForPatientsSoloAttivi;

        public object Owner { set { _Owner = value; } }

        /// <summary>
        /// InitializeComponent must run first because every later line touches controls.
        /// _dataManager must be assigned before the user-type checks, and the connection parameters
        /// and dictionaries must be assigned before LoadValue reads them.
        /// </summary>
        public panelMedico(Beans.User utente, MMGAuthentication mmgAuth, DoctorDto2 utenteHealthBook, List<MilleLocation> ambulatori, IMillewin dataManager, DBConnectionParams connectionParams, Dictionary<string, List<NotificationDto2>> usrMsgForPatientsList, Dictionary<string, bool> usrMsgForPatientsSoloAttivi)
        {
            InitializeComponent();
           
            _utenteHealthBook = utenteHealthBook;
            _mmgAuth = mmgAuth;
            _utente = utente;
            _dataManager = dataManager;
            _ambulatori = ambulatori;

            // Saving starts disabled. LoadValue then fills the text boxes, and their TextChanged
            // handlers can enable it again for MMG users when a phone number or e-mail is already
            // stored.
            btnSalvaRecapiti.Enabled = false;
            
            // Only an MMG user may add ambulatori or messages or edit the contacts. Any other type
            // gets read-only boxes and disabled buttons.
            btnAggiungiAmbulatorio.Enabled = _dataManager.User.Tipo == TipoUtente.MMG;
            btnAggiungiMessaggio.Enabled = _dataManager.User.Tipo == TipoUtente.MMG;
            txtCellulare.ReadOnly = !(_dataManager.User.Tipo == TipoUtente.MMG);
            txtEMail.ReadOnly = !(_dataManager.User.Tipo == TipoUtente.MMG);
            _connectionParams = connectionParams;
            _usrMsgForPatientsList = usrMsgForPatientsList;
            _usrMsgForPatientsSoloAttivi = usrMsgForPatientsSoloAttivi;
            LoadValue();
        }

        /// <summary>
        /// Caricamento variabili
        /// </summary>
        private void LoadValue()
        {

            // Appends the surname and first name to the designer text, so this must run once per
            // label.
            lblMedico.Text = lblMedico.Text + " " + _utente.Cognome + " " + _utente.Nome;
            // The username is resolved from the connection parameters and the user's IdMw, not
            // from the HealthBook DTO.
            txtUtente.Text = GenericUtility.GetAzureUsername(_connectionParams, _utente.IdMw);
            // A null or empty value leaves the box blank instead of showing placeholder text.
            if (!string.IsNullOrEmpty(_utenteHealthBook.Cellulare))
            {
                txtCellulare.Text = _utenteHealthBook.Cellulare;
            }
            if (!string.IsNullOrEmpty(_utenteHealthBook.EMAIL))
            {
                txtEMail.Text = _utenteHealthBook.EMAIL;
            }

            //VISIBILITA' ALERT ASSENZA AMBULATORI
            lblAlertAssenzaAmbulatori.Visible = _ambulatori.Count == 0 && _utenteHealthBook.Permessi.PermessoConcesso("APPUNTAMENTI");
            
            //INTERCETTA MODIFICA GRIGLIA AMBULATORI
            setDgvAmbulatoriDatasource();

            dgvAmbulatori.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // This row auto-resize handler is attached here in code rather than in the designer.
            this.dgvAmbulatori.RowPrePaint += new DataGridViewRowPrePaintEventHandler(dgvAmbulatori_RowPrePaint);
            dgvAmbulatori.RowHeadersVisible = false;
            GestioneColonneDgvAmbulatori();


            // Initialize and refresh DataGridView.
            dgvAmbulatori.Refresh();


            //MESSAGGI
            List<NotificationDto2> messaggi;
            // On a cache hit, both the service call and the option lookup are skipped. On a miss,
            // the messages are fetched and both dictionaries get an entry for this codice fiscale.
            if (_usrMsgForPatientsList.ContainsKey(_utenteHealthBook.CodiceFiscale))
            {
                messaggi = _usrMsgForPatientsList[_utenteHealthBook.CodiceFiscale];
            }
            else
            {
                MMGCrud crud = new MMGCrud();
                messaggi = crud.GetNotifications(_mmgAuth, false);
                _usrMsgForPatientsList.Add(_utenteHealthBook.CodiceFiscale, messaggi);

                // The stored option string is turned into a bool with StringToLogic and becomes
                // the initial state of the "solo messaggi attivi" checkbox.
                var cod = _dataManager.GetOpzionePerAssociante(_utenteHealthBook.CodiceFiscale, "pridadex_solo_msg_attivi");
                _usrMsgForPatientsSoloAttivi.Add(_utenteHealthBook.CodiceFiscale, cod.StringToLogic());
            }

            // ToList gives the grid a new, newest-first list, so sorting does not reorder the
            // cached list.
            dgvMessaggiMedico.DataSource = messaggi.OrderByDescending(m=>m.StartDate).ToList<NotificationDto2>();
            dgvMessaggiMedico.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvMessaggiMedico.RowPrePaint += new DataGridViewRowPrePaintEventHandler(dgvMessaggiMedico_RowPrePaint);
            dgvMessaggiMedico.RowHeadersVisible = false;

            //CHECKBOX
            chkNotificheAttive.Checked = _usrMsgForPatientsSoloAttivi[_utenteHealthBook.CodiceFiscale];


            // Columns can only be configured after binding, because they are found by the property
            // names of NotificationDto2.
            GestioneColonneDgvMessaggi();


            // Initialize and refresh DataGridView.
            dgvMessaggiMedico.Refresh();
            // Processes pending window messages so the freshly bound grids paint before the
            // constructor returns.
            Application.DoEvents();

        }

        /// <summary>
        /// Appends the address to the name and then clears the address. For example, name "Studio
        /// A" with address "Via Roma 1" becomes "Studio A Via Roma 1" with an empty address, and an
        /// empty name with address "Via Roma 1" becomes "Via Roma 1" after TrimStart. Because the
        /// address is cleared, calling this again does not repeat it.
        /// </summary>
        private void setDgvAmbulatoriDatasource() {
            _ambulatori.ForEach(a => a.name = (a.name + " " + a.address).TrimStart());
            _ambulatori.ForEach(a => a.address = string.Empty);

            // The list itself is bound. Because List<T> raises no change events, callers that add
            // or remove items set DataSource to null and call this again.
            dgvAmbulatori.DataSource = _ambulatori;
        }

        /// <summary>
        /// Gestione del ridimensionamento delle righe dinamicamente (messaggi)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvMessaggiMedico_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Resizes each row just before it paints, so long multi-line messages get enough
            // height.
            dgvMessaggiMedico.AutoResizeRow(e.RowIndex);
        }

        /// <summary>
        ///  Gestione del ridimensionamento delle righe dinamicamente (ambulatori)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dgvAmbulatori_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // A failure while resizing is reported to the user rather than stopping the paint.
            try
            {
                dgvAmbulatori.AutoResizeRow(e.RowIndex);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Gestione delle grafiche delle colonne dinamicamente.
        /// </summary>
        private void GestioneColonneDgvMessaggi()
        {
            try
            {
                //DISABILITAZIONE MENU
                dgvMessaggiMedico.ContextMenuStrip = null;

                // Turning off auto-generation keeps the current columns, including the added
                // button column and date formats, when DataSource is later reassigned by
                // RefreshMessaggi or the checkbox.
                dgvMessaggiMedico.AutoGenerateColumns = false;
                // Codice fiscale and Id stay bound but hidden. Id is still read from the row item
                // when a message is deleted.
                dgvMessaggiMedico.Columns[GenericUtility.GetColIndex("CodiceFiscale", dgvMessaggiMedico.Columns)].Visible = false;
                dgvMessaggiMedico.Columns[GenericUtility.GetColIndex("Id", dgvMessaggiMedico.Columns)].Visible = false;

                int i = -1;
                i = GenericUtility.GetColIndex("Message", dgvMessaggiMedico.Columns);
                dgvMessaggiMedico.Columns[i].Visible = true;
                dgvMessaggiMedico.Columns[i].Width = 290;
                dgvMessaggiMedico.Columns[i].HeaderText = "Messaggio";
                dgvMessaggiMedico.Columns[i].ReadOnly = true;
                dgvMessaggiMedico.Columns[i].DisplayIndex = 0;

                i = GenericUtility.GetColIndex("StartDate", dgvMessaggiMedico.Columns);
                dgvMessaggiMedico.Columns[i].Visible = true;
                dgvMessaggiMedico.Columns[i].DefaultCellStyle = new DataGridViewCellStyle();
                // The quoted slashes are written as literal '/' whatever date separator the
                // current culture uses.
                dgvMessaggiMedico.Columns[i].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                dgvMessaggiMedico.Columns[i].Width = 80;
                dgvMessaggiMedico.Columns[i].HeaderText = "Dal";
                dgvMessaggiMedico.Columns[i].ReadOnly = true;
                dgvMessaggiMedico.Columns[i].DisplayIndex = 1;

                i = GenericUtility.GetColIndex("EndDate", dgvMessaggiMedico.Columns);
                dgvMessaggiMedico.Columns[i].Visible = true;
                dgvMessaggiMedico.Columns[i].DefaultCellStyle = new DataGridViewCellStyle();
                dgvMessaggiMedico.Columns[i].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                dgvMessaggiMedico.Columns[i].Width = 80;
                dgvMessaggiMedico.Columns[i].HeaderText = "Al";
                dgvMessaggiMedico.Columns[i].ReadOnly = true;
                dgvMessaggiMedico.Columns[i].DisplayIndex = 2;

                // The delete column exists only for MMG users. CellContentClick recognises it by
                // its type, DataGridViewButtonColumn, not by its name.
                if (_dataManager.User.Tipo == TipoUtente.MMG)
                {
                    DataGridViewButtonColumn btnElimina = new DataGridViewButtonColumn();
                    btnElimina.Name = "BtnElimina";
                    btnElimina.HeaderText = "";
                    btnElimina.Width = 20;
                    btnElimina.DisplayIndex = 3;
                    dgvMessaggiMedico.Columns.Add(btnElimina);
                }

            }
            catch (Exception ex)
            {
                // Any failure in column setup is logged and shown, and the grid keeps whatever
                // columns were already configured.
                Logger.Error(ex + " metodo: GestioneColonneDgv");

                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        /// <summary>
        /// Gestione delle grafiche delle colonne dinamicamente.
        /// </summary>
        private void GestioneColonneDgvAmbulatori()
        {
            try
            {
                //DISABILITAZIONE MENU
                this.dgvAmbulatori.ContextMenuStrip = null;

                // Prevents columns being regenerated when setDgvAmbulatoriDatasource rebinds after
                // an add or delete.
                dgvAmbulatori.AutoGenerateColumns = false;
                dgvAmbulatori.Columns[GenericUtility.GetColIndex("id", dgvAmbulatori.Columns)].Visible = false;
                dgvAmbulatori.Columns[GenericUtility.GetColIndex("practitionerId", dgvAmbulatori.Columns)].Visible = false;
                dgvAmbulatori.Columns[GenericUtility.GetColIndex("organizationId", dgvAmbulatori.Columns)].Visible = false;
                dgvAmbulatori.Columns[GenericUtility.GetColIndex("organizationName", dgvAmbulatori.Columns)].Visible = false;
                // Address is hidden because setDgvAmbulatoriDatasource has already moved its text
                // into name.
                dgvAmbulatori.Columns[GenericUtility.GetColIndex("address", dgvAmbulatori.Columns)].Visible = false;

                int i = -1;

                // Shows the merged name and address text under the header "Studio".
                i = GenericUtility.GetColIndex("name", dgvAmbulatori.Columns);
                dgvAmbulatori.Columns[i].Visible = true;
                dgvAmbulatori.Columns[i].Width = 250;
                dgvAmbulatori.Columns[i].HeaderText = "Studio";
                dgvAmbulatori.Columns[i].ReadOnly = true;
                dgvAmbulatori.Columns[i].DisplayIndex = 0;

                i = GenericUtility.GetColIndex("description", dgvAmbulatori.Columns);
                dgvAmbulatori.Columns[i].Visible = true;
                dgvAmbulatori.Columns[i].Width = 90;
                dgvAmbulatori.Columns[i].HeaderText = "Orario";
                dgvAmbulatori.Columns[i].ReadOnly = true;
                dgvAmbulatori.Columns[i].DisplayIndex = 1;

                i = GenericUtility.GetColIndex("telephone", dgvAmbulatori.Columns);
                dgvAmbulatori.Columns[i].Visible = true;
                dgvAmbulatori.Columns[i].Width = 60;
                dgvAmbulatori.Columns[i].HeaderText = "Telefono";
                dgvAmbulatori.Columns[i].ReadOnly = true;
                dgvAmbulatori.Columns[i].DisplayIndex = 2;

                i = GenericUtility.GetColIndex("fax", dgvAmbulatori.Columns);
                dgvAmbulatori.Columns[i].Visible = true;
                dgvAmbulatori.Columns[i].Width = 60;
                dgvAmbulatori.Columns[i].HeaderText = "Fax";
                dgvAmbulatori.Columns[i].ReadOnly = true;
                dgvAmbulatori.Columns[i].DisplayIndex = 3;

                // The delete column follows the four visible data columns. Only MMG users can
                // delete.
                if (_dataManager.User.Tipo == TipoUtente.MMG)
                {
                    DataGridViewButtonColumn btnElimina = new DataGridViewButtonColumn();
                    btnElimina.Name = "BtnElimina";
                    btnElimina.HeaderText = "";
                    btnElimina.Width = 20;
                    btnElimina.DisplayIndex = 4;
                    dgvAmbulatori.Columns.Add(btnElimina);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex + " metodo: GestioneColonneDgv");
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        /// <summary>
        /// Salva i dati del medico.
        /// </summary>
        /// <returns>Booleano che indica se sono stati salvati</returns>
        private bool SalvaDatiMedico()
        {
            // The outer catch covers errors while copying fields. The inner catch covers the
            // storage, the remote save and the owner cache update.
            try
            {
                Logger.Debug("salva dati medico");
                // The DTO is changed in place before the remote call, so it keeps the edited
                // values even if the save then fails.
                _utenteHealthBook.CodiceFiscale = _utente.CodiceFiscale;
                _utenteHealthBook.Cellulare = txtCellulare.Text;
                _utenteHealthBook.EMAIL = txtEMail.Text;

                try
                {
                    MMGCrud serviceUser = new MMGCrud();

                    //Cablo codice azienda dal database dati sanitari
                    using (MilleDbStorage storage = new MilleDbStorage(_connectionParams))
                    {
                        // The organization code comes from the local health-data database and
                        // replaces any previous list with a single entry.
                        string orgId = storage.getOrganization();
                        _utenteHealthBook.OrganizationId = new List<string>() { orgId };
                    }

                    // Sends the updated contacts to the service with the authenticated MMG
                    // session.
                    serviceUser.setDatiMedico(_mmgAuth, _utenteHealthBook);

                    //Aggiornamento lista dei medici 
                    GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner)._datiMedicoList.Remove(_utente.CodiceFiscale);
                    GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner)._datiMedicoList.Add(_utente.CodiceFiscale, _utenteHealthBook);
                }
                catch (Exception err)
                {
                    MessageBox.Show("La modifica dei dati non è andata a buon fine.\r\n" + "Errore: " + err.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Dati utente non modificati per errore imprevisto!" + "\r\n" + "(" + ex.Message + ")", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // True only when the DTO update, the organization lookup, the remote save and the
            // owner cache update have all completed.
            return true;

        }

        void btnOk_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnSalvaRecapiti, "Salva Dati Medico");
        }

        void btnImpostazioni_MouseHover(object sender, EventArgs e)
        {
            // Attaches the tooltip text to the settings button when the mouse hovers over it.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnImpostazioni, "Modifica Impostazioni");
        }

        private void btnImpostazioni_Click(object sender, EventArgs e)
        {
            // Settings are saved by the owner form, so Owner must already be set.
            GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).SavePractitionerSettings();
        }

        private void dgvMessaggiMedico_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to the delete button column, and only on data rows; the header row has
            // index -1.
            if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
                e.RowIndex >= 0)
            {
                try
                {
                    //prendo la riga corrente (quella da eliminare)
                    NotificationDto2 msg = (NotificationDto2)dgvMessaggiMedico.CurrentRow.DataBoundItem;


                    // This message text gets an extra confirmation, and answering No cancels the
                    // deletion. The code here only deletes the message.
                    if (msg.Message.Contains("AVVISO: il tuo medico ha attivato la condivisione dei messaggi e delle automisurazioni con i sostituti")) {
                        if (MessageBox.Show("Attenzione: rimuovendo questo messaggio verrà disattivata l'opzione che consente al sostituto di gestire le automisurazioni e i messaggi inviati dai pazienti." + "\r\n" + "Confermi l'eliminazione del messaggio?", SalutePersonale.programName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    MMGCrud s = new MMGCrud();
                    // Deletes by the message Id and then reloads the whole list from the service
                    // instead of removing the row locally.
                    s.DeleteMessaggioATutti(_mmgAuth, msg.Id);

                    RefreshMessaggi();

                    MessageBox.Show("Messaggio eliminato correttamente.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore durante eliminazione messaggio: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Error(ex);
                }
            }

        }

        private void dgvMessaggiMedico_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //Non pui cancellare 
            if (_dataManager.User.Tipo == TipoUtente.Comune || _dataManager.User.Tipo == TipoUtente.Sostituto)
            {
                return;
            }


            if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
                e.RowIndex >= 0)
            {

                // The icon is drawn only on rows with non-empty message text. Otherwise a
                // 100-pixel left padding pushes the button's content out of the narrow cell.
                if (dgvMessaggiMedico.Rows[e.RowIndex].Cells["Message"].Value != null && 
                    !string.IsNullOrEmpty(dgvMessaggiMedico.Rows[e.RowIndex].Cells["Message"].Value.ToString()))
                {
                    e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                    // Paints the normal cell first, then the embedded icon at 18x18 pixels, 1
                    // pixel in from the top-left corner. Setting Handled keeps the default
                    // painting from drawing over it.
                    using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("HealthBook.Images.annulla.png"))
                    {
                        e.Graphics.DrawImage(Image.FromStream(stream), e.CellBounds.Left + 1, e.CellBounds.Top + 1, 18, 18);
                    }
                    e.Handled = true;
                }
                else
                {
                    dgvMessaggiMedico.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = new DataGridViewCellStyle() { Padding = new Padding(100, 0, 0, 0) };
                }

            }
        }

        private void btnAgiungiMessaggio_Click(object sender, EventArgs e)
        {
            // The dialog is modal and receives this panel. The list is refreshed after it closes,
            // whatever the dialog result.
            frmInviaMessaggio frm = new frmInviaMessaggio(_mmgAuth, this, _dataManager);
            frm.ShowDialog();

            RefreshMessaggi();
        }

        /// <summary>
        /// Fetches the messages again, replaces the cache entry, and then lets the checkbox handler
        /// rebind the grid with the current filter and newest-first order.
        /// </summary>
        public void RefreshMessaggi()
        {

            MMGCrud crud = new MMGCrud();
            var messaggi = crud.GetNotifications(_mmgAuth, false);
            dgvMessaggiMedico.DataSource = messaggi;
            // Remove then Add replaces the entry for the logged-in MMG's codice fiscale.
            _usrMsgForPatientsList.Remove(_mmgAuth.MMGUser.CodiceFiscale);
            _usrMsgForPatientsList.Add(_mmgAuth.MMGUser.CodiceFiscale, messaggi);

            // Called directly to re-apply the filter. The flag has not changed, so no option is
            // written.
            chkNotificheAttive_CheckedChanged(this, new EventArgs());
        }

        private void dgvAmbulatori_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
               e.RowIndex >= 0)
            {
                try
                {                    
                    // The finally block restores the cursor on every exit, including the early
                    // return when the user answers No.
                    this.Cursor = Cursors.WaitCursor;

                    //CHIEDO CONFERMA ELIMINAZIONE AMBULATORIO
                    if (MessageBox.Show("Attenzione: Confermi l'eliminazione dello studio selezionato?", SalutePersonale.programName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        return;
                    }


                    // The location is taken from the current row's bound item.
                    MilleLocation l = (MilleLocation)dgvAmbulatori.CurrentRow.DataBoundItem;
                    MMGCalendarInfo s = new MMGCalendarInfo(GenericUtility.GetCalendarUrl(), _mmgAuth.Timeout, _mmgAuth.Proxy);
                    // Only a true result from the calendar service changes the local list. False
                    // shows an error and leaves the grid as it was.
                    if (s.LocationDelete(l.id, _mmgAuth.JwtToken))
                    {
                        // Unbinding first makes the grid notice the changed list when it is bound
                        // again.
                        dgvAmbulatori.DataSource = null;
                        _ambulatori.Remove(l);
                        setDgvAmbulatoriDatasource();
                        
                        //VISIBILITA' ALERT ASSENZA AMBULATORI
                        lblAlertAssenzaAmbulatori.Visible = _ambulatori.Count == 0 && _utenteHealthBook.Permessi.PermessoConcesso("APPUNTAMENTI");
                        
                    }
                    else
                    {
                        MessageBox.Show("Errore durante l'eliminazione dell'ambulatorio.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {

                    MessageBox.Show("Errore durante eliminazione ambulatorio: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Error(ex);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private void btnAggiungiAmbulatorio_Click(object sender, EventArgs e)
        {
            // The dialog is disposed when the block ends, and nothing happens unless it closes
            // with OK.
            using (var frm = new frmAggiungiAmbulatorio())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    try
                    {

                    MilleLocation l = frm.Ambulatorio;
                    // The practitioner id comes from the JWT, and the organization from the local
                    // database, before the location is sent.
                    l.practitionerId = GenericUtility.GetDoctorIdFromToken(_mmgAuth.JwtToken);

                    //Cablo codice azienda dal database dati sanitari
                    using (MilleDbStorage storage = new MilleDbStorage(_connectionParams)) {
                        l.organizationId = storage.getOrganization();
                    }

                    MMGCalendarInfo s = new MMGCalendarInfo(GenericUtility.GetCalendarUrl(), _mmgAuth.Timeout, _mmgAuth.Proxy);

                    // The location returned by the service replaces the local one, so the grid
                    // shows what the server stored.
                    l = s.LocationCreate(l, _mmgAuth.JwtToken);
                    // A null result adds nothing and shows no message. The cursor is reset in
                    // either case.
                    if (l != null)
                    {
                        // Same unbind, change and rebind sequence as the deletion, for the same
                        // reason.
                        dgvAmbulatori.DataSource = null;
                        _ambulatori.Add(l);
                        setDgvAmbulatoriDatasource();

                        dgvAmbulatori.Refresh();
                        
                        //VISIBILITA' ALERT ASSENZA AMBULATORI
                        lblAlertAssenzaAmbulatori.Visible = _ambulatori.Count == 0 && _utenteHealthBook.Permessi.PermessoConcesso("APPUNTAMENTI");
                
                    }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Errore durante l'aggiunta dell'ambulatorio: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.Error(ex);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }

                }
            }
        }

        private void txtEMail_TextChanged(object sender, EventArgs e)
        {
            // Any edit enables saving, but only for MMG users.
            btnSalvaRecapiti.Enabled = _dataManager.User.Tipo == TipoUtente.MMG;
        }

        private void txtCellulare_TextChanged(object sender, EventArgs e)
        {
            btnSalvaRecapiti.Enabled = _dataManager.User.Tipo == TipoUtente.MMG;
        }

        private void dgvAmbulatori_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //Non pui cancellare 
            if (_dataManager.User.Tipo == TipoUtente.Comune || _dataManager.User.Tipo == TipoUtente.Sostituto)
            {
                return;
            }

            try
            {
                // Same rule as in the message grid: the delete icon appears on data rows that have
                // a non-empty name, and other rows get padding that pushes the button content out
                // of the cell.
                if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
                    e.RowIndex >= 0)
                {
                    if (dgvAmbulatori.Rows[e.RowIndex].Cells["name"].Value != null && !string.IsNullOrEmpty(dgvAmbulatori.Rows[e.RowIndex].Cells["name"].Value.ToString()))
                    {
                        e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                        using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("HealthBook.Images.annulla.png"))
                        {
                            e.Graphics.DrawImage(Image.FromStream(stream), e.CellBounds.Left + 1, e.CellBounds.Top + 1, 18, 18);
                        }
                        e.Handled = true;
                    }
                    else
                    {
                        dgvAmbulatori.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = new DataGridViewCellStyle() { Padding = new Padding(100, 0, 0, 0) };
                    }
                }
            }
            catch (Exception ex)
            {
                // Painting errors are shown instead of stopping the grid from drawing.
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }


        }

        private void btnSalvaRecapiti_Click(object sender, EventArgs e)
        {
            // Only success shows a message here. SalvaDatiMedico has already shown its own error
            // when it returns false.
            if (SalvaDatiMedico())
            {
                MessageBox.Show("Dati modificati con successo!", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void dgvAmbulatori_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Shows the context first, then one extra message for each listed context flag that
            // matches.
            MessageBox.Show("Error happened " + e.Context.ToString());

            if (e.Context == DataGridViewDataErrorContexts.Commit)
            {
                MessageBox.Show("Commit error");
            }
            if (e.Context == DataGridViewDataErrorContexts.CurrentCellChange)
            {
                MessageBox.Show("Cell change");
            }
            if (e.Context == DataGridViewDataErrorContexts.Parsing)
            {
                MessageBox.Show("parsing error");
            }
            if (e.Context == DataGridViewDataErrorContexts.LeaveControl)
            {
                MessageBox.Show("leave control error");
            }

            // For constraint violations, the row and the cell are marked with error text and the
            // exception is suppressed.
            if ((e.Exception) is ConstraintException)
            {
                DataGridView view = (DataGridView)sender;
                view.Rows[e.RowIndex].ErrorText = "an error";
                view.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "an error";

                e.ThrowException = false;
            }
        }

        private void dgvMessaggiMedico_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        /// <summary>
        /// When checked, keeps only messages whose StartDate is at or before now and whose EndDate
        /// is at or after now, so both bounds count. For example, a message that ended an hour ago
        /// is dropped, while one running from yesterday to tomorrow stays. When unchecked, every
        /// cached message is kept.
        /// </summary>
        private void chkNotificheAttive_CheckedChanged(object sender, EventArgs e)
        {
            var messaggi = _usrMsgForPatientsList[_utenteHealthBook.CodiceFiscale];
            messaggi = messaggi?.FindAll(m =>

                        chkNotificheAttive.Checked ?
                            (m.StartDate <= System.DateTime.Now && m.EndDate >= System.DateTime.Now) : true
                        ).ToList<NotificationDto2>();

            // The filtered list is bound newest-first by StartDate.
            dgvMessaggiMedico.DataSource = messaggi.OrderByDescending(m=>m.StartDate).ToList<NotificationDto2>();
            dgvMessaggiMedico.Refresh();

            // The option is written only when the box differs from the stored flag, and only MMG
            // users persist it. Other users update just the in-memory flag.
            if (_usrMsgForPatientsSoloAttivi[_utenteHealthBook.CodiceFiscale] != chkNotificheAttive.Checked)
            {
                if (_dataManager.User.Tipo == TipoUtente.MMG)
                {
                    _dataManager.SetOpzione(Beans.TipoOpzione.CONFIGURAZIONE, "pridadex_solo_msg_attivi", chkNotificheAttive.Checked.ToString());
                }

                _usrMsgForPatientsSoloAttivi[_utenteHealthBook.CodiceFiscale] = chkNotificheAttive.Checked;
            }
        }

        
    }
}
