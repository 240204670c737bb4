/*
 * Lists a patient's illness certificates for a date range and lets the user act on one of them.
 * The Estrai button fills the list view from the remote certificate manager when
 * frmMain.enable_PROXY is set, or otherwise from the newest matching record in the queue database.
 * Each row carries its queue entry in Tag when the queue holds one under the same protocol.
 * Selecting a row records its protocol and entry and refreshes the toolbar through EnableButton.
 * Rettifica and Annulla only set the action string and close, so the caller reads Azione,
 * Protocollo and SelectedCertificate; print, mail and online view do their work inside the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DAO;
using DAO.Millewin;
using Beans.Commons;
using log4net;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using IllnessCertificate;
using System.Text;
using Utility.Integrazioni;
using LACN;
using MilleBridge.Queue;

namespace MilleACN
{
    public class frmListaInps : Form
    {
        /// <summary>
        /// Supplies the fiscal code for remote lookups, the name fields shown on load and the
        /// fallback mail address in send_Mail.
        /// </summary>
        Beans.Paziente paziente;
        private static ILog logger = LogManager.GetLogger("AcnDialog","AcnDialog");
        /// <summary>
        /// Set by the selection handler: null when the selected row has no Tag, meaning the queue
        /// holds no entry for that protocol.
        /// </summary>
        private QueueEntry _selectedCertificate;

        #region MULTINAZIONE
        /// <summary>
        /// Connection parameters for every QueueConsumerDao opened here; also handed on to
        /// frmCompilaInps by the online view.
        /// </summary>
        private Utility.DBConnectionParams _cnnPostgresql;
        #endregion

        /// <summary>
        /// Write-only; the name text boxes are filled only in the Load handler, so a patient set
        /// after loading changes lookups but not the displayed fields.
        /// </summary>
        public Beans.Paziente Paziente
        {
            set { paziente = value; }
        }
        /// <summary>
        /// Empty until Rettifica or Annulla is pressed, then "MODIFY" or "DELETE"; closing with
        /// Chiudi leaves it empty, which is how a caller tells a plain close from a requested
        /// action.
        /// </summary>
        public string Azione
        {
            get { return _TA; }
        }
        /// <summary>
        /// Text of the first column of the last selected row; it is not cleared when the selection
        /// becomes empty, because the selection handler returns early in that case.
        /// </summary>
        public string Protocollo
        {
            get { return _protocol; }
        }
        public QueueEntry SelectedCertificate
        {
            get { return _selectedCertificate; }
        }
        private string _protocol = string.Empty;
        private string _TA = string.Empty;
        /// <summary>
        /// Only builds the controls and stores the arguments; list columns are added later by the
        /// Load handler.
        /// </summary>
        public frmListaInps(Beans.Paziente _paziente, Utility.DBConnectionParams Cnn)
        {
            InitializeComponent();
            paziente = _paziente;
            _cnnPostgresql = Cnn;
        }
        #region EVENTI
        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Both branches build identical rows and differ only in where the certificate list comes
        /// from; the list is cleared first so repeated extractions do not accumulate rows.
        /// </summary>
        private void btnEstrai_Click(object sender, EventArgs e)
        {
            try
            {
                this.lvCertificati.Items.Clear();
                this.Cursor = Cursors.WaitCursor;
                if (frmMain.enable_PROXY)
                {
                    List<IllnessCertificateData> listCertificate = null;
                    // The manager is built from the global context object and disposed as soon as
                    // the list has been fetched.
                    using (LACN.MedicalCertificateManager medicalCertificateManager = new LACN.MedicalCertificateManager(Elvetia.Millewin.Contract.Globals.Millewin))
                    {
                        // The PIN travels by ref because the manager may replace it; the value is
                        // written back to frmMain.Pin so later remote calls reuse it.
                        string strPIN = frmMain.Pin;
                        listCertificate = medicalCertificateManager.GetCertificateList(this.paziente.CodiceFiscale,
                                                                                       this.dpDataDa.Value,
                                                                                       this.dpDataA.Value,
                                                                                       ref strPIN);
                        frmMain.Pin = strPIN;
                    }
                    // Elenca i certificati
                    using (QueueConsumerDao queueConsumerDao = new QueueConsumerDao(_cnnPostgresql))
                    {
                        foreach (IllnessCertificateData certificateData in listCertificate)
                        {
                            // One queue lookup per certificate, keyed by the certificate's
                            // protocol; a null result means the row will have no Tag.
                            QueueEntry certificateEntry = queueConsumerDao.GetByProtocol(certificateData.Receipt.IdCertificato);
                            // The image key is the row's status: "ok" when IdAnnullamento is
                            // empty, otherwise "annullato". Both keys are named in imgListView,
                            // and EnableButton reads this key back to decide which actions are
                            // allowed.
                            ListViewItem certificatoItem = new System.Windows.Forms.ListViewItem(certificateData.Receipt.IdCertificato,
                                                                                                 string.IsNullOrEmpty(certificateData.Receipt.IdAnnullamento) ? "ok" : "annullato");
                            certificatoItem.ToolTipText = (string.IsNullOrEmpty(certificateData.Receipt.IdAnnullamento)) ? string.Empty : "Certificato Annullato";
                            // Sub-items follow the column order of InitListView: index 0 is the
                            // protocol text, then issue, start and end date, then type.
                            // EnableButton parses SubItems[3] as the end date.
                            certificatoItem.SubItems.Add(certificateData.DataRilascio.ToShortDateString());
                            certificatoItem.SubItems.Add(certificateData.DataInizio.ToShortDateString());
                            certificatoItem.SubItems.Add(certificateData.DataFine.ToShortDateString());
                            certificatoItem.SubItems.Add(certificateData.TipoCertificato.ToString());
                            // Print and mail check this Tag: when it is set they render from the
                            // queue data, and when it is null they fetch the certificate remotely
                            // by protocol.
                            if (certificateEntry != null)
                                certificatoItem.Tag = certificateEntry;
                            this.lvCertificati.Items.Add(certificatoItem);
                        }
                    }
                    this.lvCertificati.SelectedItems.Clear();
                }
                else
                {
                    // The local list holds at most one certificate. Neither the patient nor the
                    // date pickers are passed to GetCertificateListFromDb.
                    List<IllnessCertificateData> listCertificate = GetCertificateListFromDb();
                    // Elenca i certificati
                    using (QueueConsumerDao queueConsumerDao = new QueueConsumerDao(_cnnPostgresql))
                    {
                        foreach (IllnessCertificateData certificateData in listCertificate)
                        {
                            QueueEntry certificateEntry = queueConsumerDao.GetByProtocol(certificateData.Receipt.IdCertificato);

                            ListViewItem certificatoItem = new System.Windows.Forms.ListViewItem(certificateData.Receipt.IdCertificato,
                                                                                                 string.IsNullOrEmpty(certificateData.Receipt.IdAnnullamento) ? "ok" : "annullato");
                            certificatoItem.ToolTipText = (string.IsNullOrEmpty(certificateData.Receipt.IdAnnullamento)) ? string.Empty : "Certificato Annullato";
                            certificatoItem.SubItems.Add(certificateData.DataRilascio.ToShortDateString());
                            certificatoItem.SubItems.Add(certificateData.DataInizio.ToShortDateString());
                            certificatoItem.SubItems.Add(certificateData.DataFine.ToShortDateString());
                            certificatoItem.SubItems.Add(certificateData.TipoCertificato.ToString());
                            if (certificateEntry != null)
                                certificatoItem.Tag = certificateEntry;
                            this.lvCertificati.Items.Add(certificatoItem);
                        }
                    }
                    this.lvCertificati.SelectedItems.Clear();
                }
                // The finally block also restores the cursor; this covers the normal path before
                // it reaches finally.
                this.Cursor = Cursors.Default;
            }
            catch (IllnessCertificateException exception)
            {
                // For the three credential or certificate error types, the stored credentials are
                // locked before the message is shown. For the external error type, the saved PIN
                // of the current user is also deleted first.
                logger.Error(exception);
                if (exception.ErrorType == IllnessCertificateErrorType.CredenzialiNonValide ||
                    exception.ErrorType == IllnessCertificateErrorType.CertKoInternalKO ||
                    exception.ErrorType == IllnessCertificateErrorType.CertKoExternalKO)
                {
                    if (exception.ErrorType == IllnessCertificateErrorType.CertKoExternalKO)
                        EncryptedCredentialsWrapper.DeletePin("sogei", string.Empty, Elvetia.Millewin.Contract.Globals.Millewin.User);
                    CredenzialiManager credenzialiManager = new CredenzialiManager(Elvetia.Millewin.Contract.Globals.Millewin);
                    credenzialiManager.LockCredenzialiTS();
                }

                System.Windows.Forms.MessageBox.Show(exception.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                this.Cursor = Cursors.Default;
                // An exception whose message contains "382" is reported as an empty result for the
                // period, with an information icon instead of an error.
                if (exception.Message.Contains("382"))
                {
                    MessageBox.Show("Nessun elemento individuato per il periodo richiesto.",
                                    "Informazione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(exception.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Restores the cursor on every path, including the IllnessCertificateException
                // handler, which does not reset it itself.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Queries the queue with fixed filters, takes the first row and returns it as a
        /// one-element list; when nothing matches, it returns an empty list.
        /// </summary>
        private List<IllnessCertificateData> GetCertificateListFromDb()
        {
            List<IllnessCertificateData> listCertificate = new List<IllnessCertificateData>();

            using (QueueConsumerDao pQueued = new QueueConsumerDao(_cnnPostgresql))
            {
                QueueEntry q = null;
                List<string> lstProtNum = new List<string>();
                List<string> lstTipo = new List<string>();
                // The filter values "C" and "I" and the sort clause are passed to the DAO exactly
                // as written here; the protocol and patient-type lists stay empty.
                lstTipo.Add("C");
                List<string> lstTipoPaziente = new List<string>();
                List<string> lstCorrenti = new List<string>();
                lstCorrenti.Add("I");
                List<string> lstOrdinamentoCampo = new List<string>();
                lstOrdinamentoCampo.Add("date_Upd desc");
                List<DateTime> lstFiltroDate = new List<DateTime>();
                // Today is added twice, so both date filter entries are the current day; the
                // pickers on the form play no part here.
                lstFiltroDate.Add(DateTime.Today);
                lstFiltroDate.Add(DateTime.Today);
                List<QueueEntry> qd = pQueued.Get(null, lstProtNum, lstTipo, null, lstTipoPaziente, lstOrdinamentoCampo, lstFiltroDate, lstCorrenti);
                if (qd.Count > 0)
                {
                    // With the "date_Upd desc" ordering requested above, the first row is the most
                    // recently updated match.
                    q = qd[0];
                }
                if (q == null)
                    return listCertificate;
                // Istanzia l'oggetto in base al tipo di messaggio
                XmlSerializer x = new XmlSerializer(typeof(IllnessCertificateData));
                // q.Data holds the certificate as XML; a deserialization error propagates to the
                // general catch in btnEstrai_Click.
                using (StringReader dataStream = new StringReader(q.Data))
                {
                    IllnessCertificateData certificateData = (IllnessCertificateData)x.Deserialize(dataStream);
                    // Any receipt read from the XML is replaced with a new one carrying only the
                    // queue protocol, which btnEstrai_Click then uses as the row text and lookup
                    // key.
                    certificateData.Receipt = new Receipt();
                    certificateData.Receipt.IdCertificato = q.Protocol;
                    listCertificate.Add(certificateData);
                }
            }
            return listCertificate;
        }
        #endregion

        #region INIT
        /// <summary>
        /// Column order and headers must match the sub-items added in btnEstrai_Click; widths are
        /// in pixels. Calling this a second time would add a duplicate set of columns.
        /// </summary>
        private void InitListView()
        {
            this.lvCertificati.View = View.Details;
            this.lvCertificati.MultiSelect = false;
            this.lvCertificati.FullRowSelect = true;
            this.lvCertificati.Columns.Add("Protocollo", 80, HorizontalAlignment.Left);
            this.lvCertificati.Columns.Add("Data Rilascio", 120, HorizontalAlignment.Left);
            this.lvCertificati.Columns.Add("Data Inizio", 120, HorizontalAlignment.Left);
            this.lvCertificati.Columns.Add("Data Fine", 120, HorizontalAlignment.Left);
            this.lvCertificati.Columns.Add("Tipo", 100, HorizontalAlignment.Left);
            this.lvCertificati.Refresh();
        }

        private void toolStripContainer1_ContentPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both pickers start on today. The columns are created before EnableButton runs, and with
        /// no row selected EnableButton disables all five toolbar buttons.
        /// </summary>
        private void frmListaInps_Load(object sender, EventArgs e)
        {
            this.dpDataDa.Value = DateTime.Today;
            this.dpDataA.Value = DateTime.Today;
            if (paziente != null)
            {
                tbLavoratoreCognome.Text = paziente.Cognome;
                tbLavoratoreNome.Text = paziente.Nome;
                tbLavoratoreCodFisc.Text = paziente.CodiceFiscale;
            }
            InitListView();
            EnableButton();
        }
        /// <summary>
        /// With no selection, every action is disabled. An "ok" row enables Annulla, print, mail
        /// and online view, and enables Rettifica only while its end date lies in the future. A row
        /// marked "annullato" keeps every action disabled.
        /// </summary>
        private void EnableButton()
        {
            if (this.lvCertificati.SelectedItems.Count == 0)
            {
                this.tbAnnulla.Enabled = false;
                this.tbRettifica.Enabled = false;
                this.tbStampa.Enabled = false;
                this.tbEmail.Enabled = false;
                this.tbVisualizzaOnline.Enabled = false;
            }
            else
            {
                bool activeCertificate;
                if (this.lvCertificati.SelectedItems[0].ImageKey == "ok")
                {
                    this.tbAnnulla.Enabled = true;
                    // Verifica se il cert è scaduto
                    DateTime scadCertificato_dtm;
                    bool scadCert = false;
                    // The end date was written with ToShortDateString and is parsed back in the
                    // same culture, so it becomes midnight of that day. An end date of today is
                    // therefore earlier than DateTime.Now and disables Rettifica, while tomorrow
                    // enables it. Text that cannot be parsed leaves scadCert false.
                    if (DateTime.TryParse(this.lvCertificati.SelectedItems[0].SubItems[3].Text, out scadCertificato_dtm))
                        scadCert = scadCertificato_dtm > DateTime.Now;
                    this.tbRettifica.Enabled = scadCert;
                    this.tbAnnulla.ToolTipText = "Annulla il certificato selezionato";
                    this.tbRettifica.ToolTipText = scadCert ? "Rettifica il certificato selezionato" :
                                                              "Funzione non disponibile per certificati già scaduti";
                }
                else
                {
                    this.tbAnnulla.Enabled = false;
                    this.tbRettifica.Enabled = false;
                    this.tbAnnulla.ToolTipText = "Funzione non disponibile per certificati già anullati";
                    this.tbRettifica.ToolTipText = "Funzione non disponibile per certificati già anullati";
                }

                // Print, mail and online view follow the same "ok" test as Annulla.
                this.tbStampa.Enabled = activeCertificate = (this.lvCertificati.SelectedItems[0].ImageKey == "ok");
                this.tbEmail.Enabled = activeCertificate = (this.lvCertificati.SelectedItems[0].ImageKey == "ok");
                this.tbVisualizzaOnline.Enabled = activeCertificate = (this.lvCertificati.SelectedItems[0].ImageKey == "ok");
                this.tbStampa.ToolTipText = "Ristampa copia del certificato";
                this.tbEmail.ToolTipText = "Invia copia del certificato";
            }
        }
        #endregion

        #region Eventi
        /// <summary>
        /// When the selection empties, only the toolbar is refreshed; _protocol and
        /// _selectedCertificate keep the previous row's values.
        /// </summary>
        private void lvCertificati_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvCertificati.SelectedItems.Count == 0)
            {
                EnableButton();
                return;
            }
            _protocol = this.lvCertificati.SelectedItems[0].SubItems[0].Text;
            // Rows without a queue entry set the exposed entry to null, so a caller must handle
            // SelectedCertificate being null even after a row was chosen.
            if (this.lvCertificati.SelectedItems[0].Tag != null)
                _selectedCertificate = (QueueEntry)this.lvCertificati.SelectedItems[0].Tag;
            else
                _selectedCertificate = null;
            EnableButton();
        }
        #endregion

        /// <summary>
        /// Close() on a modal form with no DialogResult set yields Cancel, so the caller must read
        /// Azione rather than the dialog result to see this request.
        /// </summary>
        private void tbRettifica_Click(object sender, EventArgs e)
        {
            _TA = "MODIFY";
            this.Close();
        }

        private void tbAnnulla_Click(object sender, EventArgs e)
        {
            _TA = "DELETE";
            this.Close();
        }

        private void tbStampa_Click(object sender, EventArgs e)
        {
            this.print_PDF();
        }

        private void rePrint_PDF_local()
        {
            TipoInvio tipoinvio = TipoInvio.INSERIMENTO;
            XmlSerializer deserializer = new XmlSerializer(typeof(IllnessCertificateData));

            IllnessCertificateData med;
            using (StringReader dataStream = new StringReader(((QueueEntry)(this.lvCertificati.SelectedItems[0].Tag)).Data))
            {
                med = (IllnessCertificateData)deserializer.Deserialize(dataStream);
            }
            med.Receipt = new Receipt();
            med.Receipt.IdCertificato = ((QueueEntry)(this.lvCertificati.SelectedItems[0].Tag)).Protocol;
            string tmpFile = MedicalCertificate.GetCertificateToPrint(med, tipoinvio, false);

            String file = System.IO.Path.Combine(@"C:\Users\operatore\Desktop\provestampa", "cert_test.pdf");
            using (StreamWriter outputFile = new StreamWriter(file, false, Encoding.Default))
            {
                outputFile.Write(tmpFile);
            }
            Process.Start(file);
        }


        /// <summary>
        /// Does nothing with no selection. A queued entry is rendered through AcnUtils.print_PDF.
        /// Otherwise the certificate is fetched by patient fiscal code and protocol, and the user
        /// picks a print type. A null choice returns without printing, and a non-null file path is
        /// opened with Process.Start.
        /// </summary>
        private void print_PDF()
        {
            if (this.lvCertificati.SelectedItems.Count == 0)
                return;

            try
            {
                QueueEntry queueEntry = (QueueEntry)this.lvCertificati.SelectedItems[0].Tag;
                string file;
                if (queueEntry != null)
                {
                    file = AcnUtils.print_PDF(queueEntry);
                }
                else
                {
                    using (MedicalCertificateManager medicalCertificateManager = new MedicalCertificateManager(Elvetia.Millewin.Contract.Globals.Millewin))
                    {
                        // A copy of the PIN goes by ref to the lookup; any updated value stays
                        // local and is not written back to frmMain.Pin.
                        string messageContext = frmMain.Pin;
                        string protocol = this.lvCertificati.SelectedItems[0].SubItems[0].Text;
                        IllnessCertificateData certificate = medicalCertificateManager.GetCertificato(paziente.CodiceFiscale, protocol, ref messageContext);
                        TipoStampa? tipoStampaSelezionato = AcnUtils.GetTipoStampa(this);
                        if (tipoStampaSelezionato == null)
                            return;
                        file = AcnUtils.rePrint_PDF(tipoStampaSelezionato.Value, certificate);
                    }
                }
                if (file != null)
                    Process.Start(file);
            }
            catch
            { }
        }

        /// <summary>
        /// Builds the file the same way as printing, except that the remote path always uses
        /// TipoStampa.Copia without asking. It then resolves an address, lets the user confirm or
        /// edit it, and sends the file.
        /// </summary>
        private void send_Mail()
        {
            if (this.lvCertificati.SelectedItems.Count == 0)
                return;
            string file;
            QueueEntry queueEntry = (QueueEntry)this.lvCertificati.SelectedItems[0].Tag;
            string mailAddress = string.Empty;
            if (queueEntry != null)
            {
                file = AcnUtils.print_PDF(queueEntry);
                mailAddress = string.Empty;
                try
                {
                    // An exception while reading the entry's address is logged and ends the method
                    // before anything is sent.
                    mailAddress = queueEntry.MailAddress;
                }
                catch (Exception e)
                {
                    logger.Error(mailAddress, e);
                    logger.Error(e.Message, e);
                    return;
                }

            }
            else
            {
                try
                {
                    // Any failure in the remote fetch or rendering is shown and logged, and the
                    // method returns without sending.
                    using (MedicalCertificateManager medicalCertificateManager = new MedicalCertificateManager(Elvetia.Millewin.Contract.Globals.Millewin))
                    {
                        string messageContext = frmMain.Pin;
                        string protocol = this.lvCertificati.SelectedItems[0].SubItems[0].Text;
                        IllnessCertificateData certificate = medicalCertificateManager.GetCertificato(paziente.CodiceFiscale, protocol, ref messageContext);
                        file = AcnUtils.rePrint_PDF(TipoStampa.Copia, certificate);
                    }
                }
                catch (Exception mainException)
                {
                    MessageBox.Show(mainException.Message);
                    logger.Error(mainException.Message, mainException);
                    return;
                }
            }

            // Falls back to the patient's email when the queue entry gave none, or when the
            // certificate came from the remote path.
            if (string.IsNullOrEmpty(mailAddress))
                mailAddress = paziente.Email;
            try
            {
                //richiedo a conferma della mail da inoltrare
                using (frmNetServiceGui frm = new frmNetServiceGui(mailAddress, string.Empty))
                {
                    frm.Owner = this;
                    frm.ShowDialog();
                    // Cancel in the confirmation dialog, or an empty address returned from it,
                    // stops the send; the address from the dialog replaces the proposed one.
                    if (frm.DialogResult == DialogResult.Cancel)
                        return;
                    if (string.IsNullOrEmpty(frm.email_address))
                    {
                        MessageBox.Show("Mail paziente non valorizzata", "INPS");
                        return;
                    }
                    mailAddress = frm.email_address;
                }
                AcnUtils.SendMail(mailAddress, file, Elvetia.Millewin.Contract.Globals.Millewin);
                System.Windows.Forms.MessageBox.Show("Certificato inviato correttamente per mail", "INPS");
                return;
            }
            catch (Exception mainException)
            {
                MessageBox.Show(mainException.Message);
                logger.Error(mainException.Message, mainException);
            }
        }

        /// <summary>
        /// Shows the wait cursor for the whole send, including the confirmation dialog.
        /// </summary>
        private void tbEmail_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.send_Mail();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Unlike print and mail, this ignores the row's Tag and always fetches the certificate
        /// remotely. It then opens frmCompilaInps in "SHOW" mode, owned by this dialog, with the
        /// serialized certificate.
        /// </summary>
        private void tbVisualizzaOnline_Click(object sender, EventArgs e)
        {
            if (this.lvCertificati.SelectedItems.Count == 0)
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                using (LACN.MedicalCertificateManager medicalCertificateManager = new LACN.MedicalCertificateManager(Elvetia.Millewin.Contract.Globals.Millewin))
                {
                    string messageContext = frmMain.Pin;
                    string protocol = this.lvCertificati.SelectedItems[0].SubItems[0].Text;
                    IllnessCertificateData certificate = medicalCertificateManager.GetCertificato(paziente.CodiceFiscale, protocol, ref messageContext);
                    new frmCompilaInps(string.Empty,
                                        this.paziente,
                                        protocol,
                                        certificate.Serialize(),
                                        this._cnnPostgresql,
                                        "SHOW") {Owner = this}.ShowDialog();
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                this.Cursor = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(exception.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The container owns imgListView, which is created with it in InitializeComponent; Dispose
        /// releases both through components.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbLavAnag;
        private System.Windows.Forms.TextBox tbLavoratoreCodFisc;
        private System.Windows.Forms.TextBox tbLavoratoreNome;
        private System.Windows.Forms.TextBox tbLavoratoreCognome;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox gbDate;
        private System.Windows.Forms.DateTimePicker dpDataA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dpDataDa;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.Button btnEstrai;
        private System.Windows.Forms.ImageList imgListView;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ListView lvCertificati;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbRettifica;
        private System.Windows.Forms.ToolStripButton tbAnnulla;
        private System.Windows.Forms.ToolStripButton tbEmail;
        private System.Windows.Forms.ToolStripButton tbStampa;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton tbVisualizzaOnline;

        /// <summary>
        /// Builds the layout. The image list keys "ok" and "annullato" must match the strings used
        /// when rows are created and in EnableButton. btnAnnulla is both CancelButton and a
        /// Cancel-result button, so Escape closes the form the same way Chiudi does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListaInps));
            this.gbLavAnag = new System.Windows.Forms.GroupBox();
            this.tbLavoratoreCodFisc = new System.Windows.Forms.TextBox();
            this.tbLavoratoreNome = new System.Windows.Forms.TextBox();
            this.tbLavoratoreCognome = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.gbDate = new System.Windows.Forms.GroupBox();
            this.btnEstrai = new System.Windows.Forms.Button();
            this.dpDataA = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dpDataDa = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.imgListView = new System.Windows.Forms.ImageList(this.components);
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.lvCertificati = new System.Windows.Forms.ListView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbRettifica = new System.Windows.Forms.ToolStripButton();
            this.tbAnnulla = new System.Windows.Forms.ToolStripButton();
            this.tbEmail = new System.Windows.Forms.ToolStripButton();
            this.tbStampa = new System.Windows.Forms.ToolStripButton();
            this.tbVisualizzaOnline = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbLavAnag.SuspendLayout();
            this.gbDate.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // gbLavAnag
            //
            this.gbLavAnag.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.gbLavAnag.Controls.Add(this.tbLavoratoreCodFisc);
            this.gbLavAnag.Controls.Add(this.tbLavoratoreNome);
            this.gbLavAnag.Controls.Add(this.tbLavoratoreCognome);
            this.gbLavAnag.Controls.Add(this.label13);
            this.gbLavAnag.Controls.Add(this.label12);
            this.gbLavAnag.Controls.Add(this.label10);
            this.gbLavAnag.Location = new Point(12, 12);
            this.gbLavAnag.Name = "gbLavAnag";
            this.gbLavAnag.Size = new Size(584, 54);
            this.gbLavAnag.TabIndex = 2;
            this.gbLavAnag.TabStop = false;
            this.gbLavAnag.Text = "Dati Anagrafici lavoratore:";
            // 
            // tbLavoratoreCodFisc
            //
            this.tbLavoratoreCodFisc.Enabled = false;
            this.tbLavoratoreCodFisc.Location = new Point(442, 20);
            this.tbLavoratoreCodFisc.Name = "tbLavoratoreCodFisc";
            this.tbLavoratoreCodFisc.Size = new Size(130, 20);
            this.tbLavoratoreCodFisc.TabIndex = 21;
            // 
            // tbLavoratoreNome
            //
            this.tbLavoratoreNome.Enabled = false;
            this.tbLavoratoreNome.Location = new Point(238, 19);
            this.tbLavoratoreNome.Name = "tbLavoratoreNome";
            this.tbLavoratoreNome.Size = new Size(130, 20);
            this.tbLavoratoreNome.TabIndex = 20;
            // 
            // tbLavoratoreCognome
            //
            this.tbLavoratoreCognome.Enabled = false;
            this.tbLavoratoreCognome.Location = new Point(65, 19);
            this.tbLavoratoreCognome.Name = "tbLavoratoreCognome";
            this.tbLavoratoreCognome.Size = new Size(130, 20);
            this.tbLavoratoreCognome.TabIndex = 19;
            // 
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new Point(386, 23);
            this.label13.Name = "label13";
            this.label13.Size = new Size(29, 13);
            this.label13.TabIndex = 18;
            this.label13.Text = "C.F.:";
            // 
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new Point(194, 23);
            this.label12.Name = "label12";
            this.label12.Size = new Size(38, 13);
            this.label12.TabIndex = 17;
            this.label12.Text = "Nome:";
            // 
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Location = new Point(8, 23);
            this.label10.Name = "label10";
            this.label10.Size = new Size(55, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Cognome:";
            // 
            // gbDate
            //
            this.gbDate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.gbDate.Controls.Add(this.btnEstrai);
            this.gbDate.Controls.Add(this.dpDataA);
            this.gbDate.Controls.Add(this.label1);
            this.gbDate.Controls.Add(this.dpDataDa);
            this.gbDate.Controls.Add(this.label2);
            this.gbDate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                                         GraphicsUnit.Point, 0);
            this.gbDate.Location = new Point(12, 72);
            this.gbDate.Name = "gbDate";
            this.gbDate.Size = new Size(584, 54);
            this.gbDate.TabIndex = 3;
            this.gbDate.TabStop = false;
            this.gbDate.Text = "Protocollo:";
            // 
            // btnEstrai
            //
            this.btnEstrai.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnEstrai.Location = new Point(468, 20);
            this.btnEstrai.Name = "btnEstrai";
            this.btnEstrai.Size = new Size(104, 23);
            this.btnEstrai.TabIndex = 14;
            this.btnEstrai.Text = "Estrai";
            this.btnEstrai.UseVisualStyleBackColor = true;
            this.btnEstrai.Click += new System.EventHandler(this.btnEstrai_Click);
            // 
            // dpDataA
            //
            this.dpDataA.Format = DateTimePickerFormat.Short;
            this.dpDataA.Location = new Point(238, 19);
            this.dpDataA.Name = "dpDataA";
            this.dpDataA.Size = new Size(85, 20);
            this.dpDataA.TabIndex = 4;
            // 
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(194, 23);
            this.label1.Name = "label1";
            this.label1.Size = new Size(43, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "A Data:";
            // 
            // dpDataDa
            //
            this.dpDataDa.Format = DateTimePickerFormat.Short;
            this.dpDataDa.Location = new Point(65, 19);
            this.dpDataDa.Name = "dpDataDa";
            this.dpDataDa.Size = new Size(85, 20);
            this.dpDataDa.TabIndex = 2;
            // 
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 23);
            this.label2.Name = "label2";
            this.label2.Size = new Size(50, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Da Data:";
            // 
            // btnAnnulla
            //
            this.btnAnnulla.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAnnulla.DialogResult = DialogResult.Cancel;
            this.btnAnnulla.Location = new Point(492, 406);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new Size(104, 23);
            this.btnAnnulla.TabIndex = 13;
            this.btnAnnulla.Text = "Chiudi";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // imgListView
            //
            this.imgListView.ImageStream = ((ImageListStreamer)(resources.GetObject("imgListView.ImageStream")));
            this.imgListView.TransparentColor = Color.Transparent;
            this.imgListView.Images.SetKeyName(0, "ok");
            this.imgListView.Images.SetKeyName(1, "annullato");
            // 
            // toolStripContainer1
            //
            this.toolStripContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.lvCertificati);
            this.toolStripContainer1.ContentPanel.Size = new Size(584, 243);
            this.toolStripContainer1.ContentPanel.Load += new System.EventHandler(this.toolStripContainer1_ContentPanel_Load);
            this.toolStripContainer1.Location = new Point(12, 132);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new Size(584, 268);
            this.toolStripContainer1.TabIndex = 19;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.BackColor = SystemColors.MenuBar;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // lvCertificati
            //
            this.lvCertificati.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lvCertificati.Location = new Point(0, 0);
            this.lvCertificati.Name = "lvCertificati";
            this.lvCertificati.Size = new Size(584, 243);
            this.lvCertificati.SmallImageList = this.imgListView;
            this.lvCertificati.TabIndex = 5;
            this.lvCertificati.UseCompatibleStateImageBehavior = false;
            this.lvCertificati.SelectedIndexChanged += new System.EventHandler(this.lvCertificati_SelectedIndexChanged);
            // 
            // toolStrip1
            //
            this.toolStrip1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.toolStrip1.BackColor = SystemColors.MenuBar;
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                        this.tbRettifica,
                        this.tbAnnulla,
                        this.tbEmail,
                        this.tbStampa,
                        this.tbVisualizzaOnline});
            this.toolStrip1.Location = new Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(118, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tbRettifica
            //
            this.tbRettifica.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbRettifica.Image = global::MilleACN.Properties.Resources.rettifica;
            this.tbRettifica.ImageTransparentColor = Color.Magenta;
            this.tbRettifica.Name = "tbRettifica";
            this.tbRettifica.Size = new Size(23, 22);
            this.tbRettifica.ToolTipText = "Rettifica Certificato";
            this.tbRettifica.Click += new System.EventHandler(this.tbRettifica_Click);
            // 
            // tbAnnulla
            //
            this.tbAnnulla.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbAnnulla.Image = global::MilleACN.Properties.Resources.annulla;
            this.tbAnnulla.ImageTransparentColor = Color.Magenta;
            this.tbAnnulla.Name = "tbAnnulla";
            this.tbAnnulla.Size = new Size(23, 22);
            this.tbAnnulla.Click += new System.EventHandler(this.tbAnnulla_Click);
            // 
            // tbEmail
            //
            this.tbEmail.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbEmail.Image = global::MilleACN.Properties.Resources.email_attachment;
            this.tbEmail.ImageTransparentColor = Color.Magenta;
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new Size(23, 22);
            this.tbEmail.Click += new System.EventHandler(this.tbEmail_Click);
            // 
            // tbStampa
            //
            this.tbStampa.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbStampa.Image = global::MilleACN.Properties.Resources.printer;
            this.tbStampa.ImageTransparentColor = Color.Magenta;
            this.tbStampa.Name = "tbStampa";
            this.tbStampa.Size = new Size(23, 22);
            this.tbStampa.Click += new System.EventHandler(this.tbStampa_Click);
            // 
            // tbVisualizzaOnline
            // 
            this.tbVisualizzaOnline.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbVisualizzaOnline.Image = global::MilleACN.Properties.Resources.view;
            this.tbVisualizzaOnline.ImageTransparentColor = Color.Magenta;
            this.tbVisualizzaOnline.Name = "tbVisualizzaOnline";
            this.tbVisualizzaOnline.Size = new Size(23, 22);
            this.tbVisualizzaOnline.Text = "Visualizza Certificato da servizio INPS";
            this.tbVisualizzaOnline.Click += new System.EventHandler(this.tbVisualizzaOnline_Click);
            //
            // panel1
            //
            this.panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolStripContainer1);
            this.panel1.Controls.Add(this.btnAnnulla);
            this.panel1.Controls.Add(this.gbDate);
            this.panel1.Controls.Add(this.gbLavAnag);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(609, 441);
            this.panel1.TabIndex = 20;
            // 
            // frmListaInps
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new Size(609, 441);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmListaInps";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Lista Certificati INPS";
            this.Load += new System.EventHandler(this.frmListaInps_Load);
            this.gbLavAnag.ResumeLayout(false);
            this.gbLavAnag.PerformLayout();
            this.gbDate.ResumeLayout(false);
            this.gbDate.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
