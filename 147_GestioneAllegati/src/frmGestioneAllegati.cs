/*
 * Shows and manages a patient's attachments in a Windows Forms window, and also runs two silent
 * batch jobs from the four-argument constructor: "B" uploads unsynchronised attachments in a date
 * range to the cloud, "F" encrypts all of a doctor's attachments. Every constructor calls
 * InitializeComponent and then Inizializza, which builds the settings, add, read, cloud and
 * encryption logic objects on one set of database parameters. Inizializza may also start a one-off
 * background pass that backs attachments up into a zip, encrypts them and records the outcome in a
 * marker file. On Load, a missing doctor or patient is asked for through login and patient-search
 * dialogs. The cloud owner (titolare) is then resolved and the cloud logic is pointed at the
 * patient before the list is filled. The allegati and allegatiFiltrati lists are shared between
 * the list display and the extended list dialog.
 */
using Beans;
using GestioneAllegati.Tipi;
using GestioneAllegatiLib;
using GestioneAllegatiLib.BE;
using GestioneAllegatiLib.Tipi;
using GestioneTask;
using ICSharpCode.SharpZipLib.Zip;
using log4net;
using MilleBridge;
using PelvaFen;
using Elvetia.PdfiumViewer;
using Elvetia.Scheduler;
using NTwain;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Utility;

namespace GestioneAllegati
{
    public partial class frmGestioneAllegati : Form
    {
        /// <summary>
        /// Number of attachments asked for in the first, synchronous load in MostraListaAllegati;
        /// the background reload that follows passes 0 instead and overwrites allegati with its
        /// result.
        /// </summary>
        private const int pageSize = 50;
        private log4net.ILog logger;
        private IUser medicoLoggato;
        private IUser titolare;
        private Beans.IPaziente pazienteVisitato;
        /// <summary>
        /// Set only by the rowid constructor, after HexToString converts it; when not blank,
        /// MostraListaAllegati shows that single attachment instead of the list.
        /// </summary>
        private string rowidAllegato;
        /// <summary>
        /// Stays null unless a non-empty table name reaches the rowid constructor.
        /// </summary>
        private RiferimentoAllegato? riferimentoAllegato;
        private LogicImpostazioni logicUtils;
        private LogicAggiunta aggiuntaFileLogica;
        private LogicLettura letturaDaDbLogica;
        private LogicCloud cloudLogica;
        private LogicEncryption criptLogica;
        private ICtrlFile ctrlAllegatoVisualizzato;
        private Stream streamToPrint;
        private StreamReader streamReaderToPrint;
        private bool oldmode = false;  //mantenuto per la visualizzazione o meno del widget gnostice per i file aperti con ext diverse da pdf
        private IdeAggiuntaAllegati formsAggiunta = null;
        /// <summary>
        /// When true, MostraListaAllegati takes the documents from the cloud logic and skips the
        /// database.
        /// </summary>
        private bool modalitaCloud;
        private int _checkPrint;  //check to prevent print page 2 printpage event

        private int currentPage = 1;
        private int totalpages = 1;

        private TipiVisualizzazione tipoVisualizzazione;
        private PdfSearchManager pdm;
        private OfficeConversionClass officeConversionClass;
        private string temporaryFileConverted;
        /// <summary>
        /// Attachments of the visited patient; it holds only the first pageSize items until the
        /// background task in MostraListaAllegati replaces it from a worker thread, and it is the
        /// source list for ButtonListaAllegati_Click.
        /// </summary>
        private List<ExtendedAttachment> allegati;
        /// <summary>
        /// When not null, MostraListaAllegati shows this list as it is and does not read the
        /// database again.
        /// </summary>
        private List<ExtendedAttachment> allegatiFiltrati;
        private bool isLoading;
        private System.ComponentModel.IContainer components;
        private Panel panelTop;
        private Panel panelLeft;
        private Panel panelFiltri;
        private Panel panelMain;
        private OpenFileDialog openFileDialogDaFile;
        private FlowLayoutPanel flowLayoutPanelAllegati;
        private Gnostice.Documents.Controls.WinForms.DocumentViewer documentViewerMain;
        private ToolStrip toolStripDocument;
        private ToolStripButton toolStripButtonActualSize;
        private ToolStripButton toolStripButtonFitPage;
        private ToolStripButton toolStripButtonZoomOut;
        private ToolStripButton toolStripButtonZoomIn;
        private ToolStripTextBox toolStripTextBoxZoom;
        private ToolStripLabel toolStripLabelPercent;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonRuotaAntiorario;
        private ToolStripButton toolStripButtonButtonOrario;
        private Button buttonSalvaNota;
        private TextBox textBoxNota;
        private Panel panelTopLeft;
        private TableLayoutPanel tableLayoutPanelTopCenter;
        private Label labelNota;
        private Panel panelAzioniNota;
        private StatusStrip statusStripBottom;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButtonNew;
        private ToolStripMenuItem nuovoToolStripMenuItem;
        private ToolStripMenuItem daSannerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonImpostazioni;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButtonStampa;
        private PrintDialog printDialog1;
        private PrintDocument printDocument1;
        private Button buttonDelete;
        private PrintPreviewDialog printPreviewDialog1;
        private Label labelAzioni;
        private WebBrowser webBrowser1;
        private Button buttonDownload;
        private Button buttonUpload;
        private Button buttonCancellaSoloCloud;
        private Button buttonCollegaAcc;
        private ToolStripButton toolStripButtonNotifica;
        private Button buttonVisualizzazioneCloud;
        private RadioButton radioButtonUploaded;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripLabel toolStripLabelCloud;
        private RadioButton radioButtonNoCloud;
        private ToolStripButton toolStripButtonInviaTuttiCloud;
        private RichTextBoxPrintCtrl richTextBox1;
        private GroupBox groupBoxFiltriCloud;
        private RadioButton radioButtonTuttiCloud;
        private ToolTip toolTip1;
        private SaveFileDialog saveFileDialog1;
        private ctrlPdfReader ctrlPdfReader1;
        private ToolStripButton toolStripButtonExport;
        private GroupBox groupBoxData;
        private Label labelA;
        private DateTimePicker dateTimePickerA;
        private Label labelDataDa;
        private DateTimePicker dateTimePickerDa;
        private CheckBox checkBoxDataApplica;
        private Panel panelSelectFilter;
        private Label labelNumSelezionati;
        private Button buttonSelectAll;
        private Button buttonDeselezionaTutto;
        private ToolStripSeparator toolStripSeparator6;
        private Panel panel1;
        private PdfRenderer pdfRenderer1;
        private ToolStripButton toolStripApriDef;
        private Panel panelBottomSearch;
        private Button buttonSearchPdf;
        private TextBox textBoxSearchPdf;
        private Button buttonNextResult;
        private Label labelNessunRisultato;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton toolStripButtonLarghezza;
        private ContextMenuStrip pdfViewerContextMenu;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ctrlUnknownType ctrlUnknownType1;
        private Button button1;
        private Button button2;
        private Label lblPage;
        /// <summary>
        /// Empty for the interactive constructors; the batch constructor stores "B" or "F" here.
        /// </summary>
        private string current_modo = string.Empty;

        /// <summary>
        /// No doctor is known here, so Load has to ask for one through the login dialog.
        /// </summary>
        public frmGestioneAllegati()
        {
            InitializeComponent();
            Inizializza();
        }
        public frmGestioneAllegati(IUser medico)
        {
            InitializeComponent();
            Cursor.Current = Cursors.WaitCursor;
            medicoLoggato = medico;
            Inizializza();
        }

        /// <summary>
        /// Only "B" and "F" are handled, and each branch runs its whole job inside the constructor,
        /// before the form is ever shown, ending with Close. Both date strings must be eight-digit
        /// year-month-day values, because TrovaAllegati parses them with that exact format.
        /// </summary>
        public frmGestioneAllegati(IUser medico, string dadata, string adata, string modobatch)
        {
            /// primo form per l allineamento e upload degli allegati in modo silente 
            if (modobatch.Equals("B"))
            {
                InitializeComponent();
                Cursor.Current = Cursors.WaitCursor;
                current_modo = modobatch;

                medicoLoggato = medico;
                Inizializza();

                bool rslt = false;
                bool trovati = false;
                logger.Info("Avvio dell invio degli allegati  in background degli allegati presenti");

                /// estraggo tutti gli allegati per il medico
                List<ExtendedAttachment> alleg = TrovaAllegati(dadata, adata);
                trovati = true;

                // Passed by ref to UploadMassivoAllegati and compared with the list size at the
                // end: with 10 attachments and i ending at 9, the failure message is shown even if
                // rslt is true.
                int i = 0;

                // alleg is null when a date fails to parse or the read fails, since TrovaAllegati
                // logs the error and returns null; then nothing is uploaded and no message
                // appears.
                if (alleg != null && alleg.Count > 0 && trovati)
                {
                    string report = string.Empty;
                    ////imposto come loggato
                    cloudLogica.SetMedicoLoggato(medicoLoggato);
                    // In batch mode the doctor is set as both logged user and owner, so the upload
                    // goes to the doctor's own cloud folder.
                    cloudLogica.setMedicoTitolare(medicoLoggato);
                    cloudLogica.SetUserFolder(true);
                    TopMost = false;

                    /// inizio l upload di tutti gli allegati
                    rslt = UploadMassivoAllegati(alleg, cloudLogica, ref report, ref i);

                }

                /// comunico la fine del processo
                if (alleg != null && alleg.Count > 0)
                {
                    TopMost = true;

                    // Success needs both the overall result and a count equal to the number of
                    // attachments found.
                    if (rslt && alleg.Count == i)
                    {
                        MessageBox.Show(this, "Tutti gli allegati sono stati inviati al cloud con successo ");
                    }
                    else
                    {

                        MessageBox.Show(this, "Non è stato possibile inviare tutti gli allegati al cloud. Qualche paziente o allegato potrebbe non soddisfare i requisiti per l'upload: consultare il log per i dettagli");
                    }
                }

                Close();

            }
            if (modobatch.Equals("F"))
            {

                /// secondo form, form di crittografia slinte
                InitializeComponent();
                Cursor.Current = Cursors.WaitCursor;
                medicoLoggato = medico;
                Inizializza();
                current_modo = modobatch;

                medicoLoggato = medico;
                logger.Info("Avvio della ciFratura in background degli allegati presenti");

                cloudLogica.SetMedicoLoggato(medicoLoggato);
                cloudLogica.setMedicoTitolare(medicoLoggato);
                cloudLogica.SetUserFolder(true);

                TopMost = false;

                // Takes every attachment of the doctor, with no date filter, unlike the "B"
                // branch.
                List<ExtendedAttachment> alleg = letturaDaDbLogica.GetAllegatiMedico(medicoLoggato.IdMw.IdStr);

                CriptMassivoAllegati(alleg);

                logger.Debug("Fine della cifratura in background");

                // Any exception from the final message box or from Close is only logged as a
                // warning.
                try
                {
                    TopMost = true;
                    MessageBox.Show(this, "Operazione cifratura allegati completata");
                    Close();
                }
                catch (Exception error)
                { logger.Warn(error); }

                return;


            }
        }
        /// <summary>
        /// The patient is known in advance, so Load skips the patient search.
        /// </summary>
        public frmGestioneAllegati(IUser medico, Beans.IPaziente codicePaziente)
        {
            InitializeComponent();
            Cursor.Current = Cursors.WaitCursor;
            medicoLoggato = medico;
            pazienteVisitato = codicePaziente;
            Inizializza();
        }

        /// <summary>
        /// Both bounds are parsed with the invariant culture and the fixed eight-digit
        /// year-month-day format before unsynchronised attachments are read in that range. Any
        /// parse or database exception is logged and null is returned.
        /// </summary>
        private List<ExtendedAttachment> TrovaAllegati(string dadata, string adata)
        {

            List<ExtendedAttachment> allegati = null;
            try
            {

                DateTime? da = null;
                DateTime? a = null;
                da = DateTime.ParseExact(dadata, "yyyyMMdd", CultureInfo.InvariantCulture);
                a = DateTime.ParseExact(adata, "yyyyMMdd", CultureInfo.InvariantCulture);

                allegati = letturaDaDbLogica.GetAllegatiNonSincronizzati(medicoLoggato.IdMw, da, a);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return allegati;
        }

        /// <summary>
        /// The rowid arrives hex-encoded and is turned back into a string; the table name, when
        /// given, is mapped to an attachment reference. A failure in either step is only logged,
        /// and the form still opens with whatever was set before the error.
        /// </summary>
        public frmGestioneAllegati(IUser medico, IPaziente codicePaziente, string rowid, string nomeTabella)
        {
            InitializeComponent();
            Cursor.Current = Cursors.WaitCursor;
            medicoLoggato = medico;
            pazienteVisitato = codicePaziente;
            Inizializza();
            try
            {
                rowidAllegato = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(rowid);

                if (!string.IsNullOrEmpty(nomeTabella))
                {
                    this.riferimentoAllegato = AllegatiUtils.GetRiferimento(nomeTabella);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }



        /// <summary>
        /// The steps run in this order: get the doctor, get the patient, resolve the cloud owner,
        /// bind the patient to the cloud logic, show the list, build the add-attachments helper,
        /// then apply the cloud state.
        /// </summary>
        private void frmGestioneAllegati_Load(object sender, EventArgs e)
        {
            try
            {
                if (medicoLoggato == null)
                {
                    using (frmLogin login = new frmLogin())
                    {
                        if (login.ShowDialog() == DialogResult.OK)
                        {
                            medicoLoggato = login.medicoMw;
                        }
                    }
                }

                // Without a preselected patient the user picks one; cancelling leaves it null, and
                // the check below then closes the form.
                if (medicoLoggato != null && pazienteVisitato == null)
                {
                    CercaPazienti();
                }

                this.Cursor = Cursors.WaitCursor;

                // Close does not end this method: the steps below still run, and any exception
                // they raise is caught and logged by the catch at the end.
                if (medicoLoggato == null || pazienteVisitato == null || string.IsNullOrWhiteSpace(pazienteVisitato.IdMw.IdStr))
                {
                    this.Cursor = Cursors.Default;
                    Close();
                }
                else
                {
                    this.Text = this.Text + " [" + medicoLoggato.Cognome + " " + medicoLoggato.Nome + "] [" + pazienteVisitato.Cognome + " " + pazienteVisitato.Nome + "]";
                }
                // Uses the patient's owner id; the result is null whenever the cloud ends up
                // disabled, and the title then gets no cloud suffix.
                titolare = setTitolarePaziente(medicoLoggato, pazienteVisitato.IDTitolare.IdStr, true);
                if(titolare != null)
                {
                    this.Text = this.Text + " - [SPAZIO CLOUD: " + titolare.Cognome + " " + titolare.Nome + "]";
                }
                cloudLogica.SetPatient(pazienteVisitato, true);

                MostraListaAllegati();

                // Built after the list, it reuses the same logic instances, so cloud and
                // encryption state stays shared with this form.
                formsAggiunta = new IdeAggiuntaAllegati(medicoLoggato, pazienteVisitato, logicUtils, aggiuntaFileLogica, letturaDaDbLogica, cloudLogica, criptLogica);


                // Also called by the cloudError handler, so the cloud-related controls follow the
                // cloud state whenever that state changes.
                DoCloudActions();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            // Runs after both success and failure, so the wait cursor is always cleared.
            this.Cursor = Cursors.Default;
        }



        /// <summary>
        /// The idPaziente argument receives the patient's owner id from Load. A different owner is
        /// read from the database; otherwise the logged user is the owner. If the cloud logic
        /// accepts the owner and no user folder exists, the user is asked whether to create it: Yes
        /// creates the metadata, No disables the cloud. An existing folder is simply selected. Any
        /// exception disables the cloud. The owner is returned only while the cloud is still
        /// enabled; otherwise the result is null.
        /// </summary>
        private IUser setTitolarePaziente(IUser loggedUser, string idPaziente, bool changeCloudStatus)
        {
            IUser titolare = null;
            string checkDialog=null;
            try
            {
                if (idPaziente != loggedUser.IdMw.IdStr)
                {

                    
                        titolare = letturaDaDbLogica.Getuser(idPaziente);
                        // The prompt is prepared here but shown only if the owner's cloud folder
                        // turns out to be missing.
                        checkDialog = "Il titolare del paziente (" + titolare.Cognome + " " + titolare.Nome + ")  non ha mai effettuato un invio, si desidera creare il suo spazio web?";
                  

                }
                else
                    {
                        titolare = loggedUser;                      
                        checkDialog = "Stai effettuando il primo collegamento al cloud degli allegati. Creare lo spazio web?";
               
                    }
                  

                // The logged user has to be set before the owner, since the owner checks below go
                // through the same cloud logic.
                cloudLogica.SetMedicoLoggato(loggedUser);


                if (cloudLogica.setMedicoTitolare(titolare))
                {
                    if (!cloudLogica.userFolderExists(titolare))
                    {
                        if (MessageBox.Show(this, checkDialog, "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {

                            cloudLogica.CreateMetadata(titolare, changeCloudStatus);
                        }
                        else
                        {
                            cloudLogica.DisableCloud();
                        }
                    }
                    else
                    {
                        cloudLogica.SetUserFolder(changeCloudStatus);
                    }
                }
                else
                {
                    // When the owner is rejected, the cloud is switched off only if the caller
                    // allows a change of cloud status.
                    if (changeCloudStatus)
                    {
                        cloudLogica.DisableCloud();
                    }
                }

                

            }
            catch (Exception error)
            {
                logger.Error(error);
                cloudLogica.DisableCloud();
            }

            if (cloudLogica.CloudEnabled)
            {
                return titolare;
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Picks one source in this priority: cloud documents, then the single attachment from
        /// rowidAllegato, then the filtered list, then a fresh database read. The fresh read shows
        /// the first page at once and loads the rest in the background.
        /// </summary>
        private void MostraListaAllegati()
        {
            if (modalitaCloud)
            {
                List<Beans.Allegato> result = cloudLogica.GetAllDocumentsForPatient();

                PopolaListaAllegatiCloud(result);
            }
            else if (medicoLoggato != null && pazienteVisitato != null && !string.IsNullOrWhiteSpace(pazienteVisitato.IdMw.IdStr) && !string.IsNullOrWhiteSpace(rowidAllegato))
            {
                MostraSingoloAllegato();
            }
            else if (medicoLoggato != null && pazienteVisitato != null && !string.IsNullOrWhiteSpace(pazienteVisitato.IdMw.IdStr))
            {
                List<ExtendedAttachment> attachmentsToShow = allegati;

                if (allegatiFiltrati != null)
                {
                    attachmentsToShow = allegatiFiltrati;
                    PopolaListaAllegati(attachmentsToShow);
                }
                else
                {
                    allegati = letturaDaDbLogica.GetAllegati(pazienteVisitato.IdMw.IdStr, pageSize);
                    attachmentsToShow = allegati;
                    PopolaListaAllegati(attachmentsToShow);

                    // This runs on a worker thread and replaces allegati when it finishes, without
                    // refreshing the panel; until then allegati holds only the first page.
                    Task.Run(() =>
                    {
                        allegati = letturaDaDbLogica.GetAllegati(pazienteVisitato.IdMw.IdStr, 0);
                    });

                }
            }


            // The selection counter is reset because the panel has just been refilled.
            labelNumSelezionati.Text = "(Allegati selezionati: 0)";
        }



        /// <summary>
        /// Returns 0 both for a missing file and for any exception, so 0 does not tell an empty
        /// file apart from a failure.
        /// </summary>
        public static long GetFileSize(string filePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                return fileInfo.Exists ? fileInfo.Length : 0;
            }
            catch
            {
                return 0;
            }
        }



        /// <summary>
        /// InitLog runs first because the code below uses the logger. criptLogica is built before
        /// aggiuntaFileLogica and cloudLogica before letturaDaDbLogica, since the later objects
        /// take the earlier ones as arguments.
        /// </summary>
        private void Inizializza()
        {
            InitLog();

            DBConnectionParams dbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            logicUtils = new LogicImpostazioni(dbParam);
            criptLogica = new LogicEncryption();
            aggiuntaFileLogica = new LogicAggiunta(dbParam, logicUtils,criptLogica);
            cloudLogica = new LogicCloud(dbParam, logicUtils);
            cloudLogica.cloudError += CloudLogica_cloudError;
            letturaDaDbLogica = new LogicLettura(dbParam, logicUtils, cloudLogica);

            Gnostice.Documents.Framework.ActivateLicense("YOUR-GNOSTICE-LICENSE-KEY");
            try
            {
                // Only the value "1" turns oldmode on. A missing key makes ToString throw, which
                // is logged, and oldmode stays false.
                this.oldmode = System.Configuration.ConfigurationManager.AppSettings["oldPdfMode"].ToString() == "1" ? true : false;
            }
            catch (Exception Ex)
            {
                logger.Warn(Ex);
            }


            // The PDF search is case-insensitive, matches parts of words and highlights every hit.
            pdm = new PdfSearchManager(pdfRenderer1);
            pdm.MatchCase = false;
            pdm.HighlightAllMatches = true;
            pdm.MatchWholeWord = false;

            var tool = new ToolTip();
            var imageList = new ImageList()
            {
                ImageSize = new Size(16, 16),
                ColorDepth = ColorDepth.Depth32Bit
            };

            imageList.Images.Add("open", Properties.Resources.external_link_24);

            // Built in code and added to the filter panel; it uses the first image of the list and
            // opens the extended list dialog.
            Button buttonApriListaAllegati = new Button();
            buttonApriListaAllegati.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonApriListaAllegati.Location = new Point(6, 30);
            buttonApriListaAllegati.Name = "buttonListaAllegati";
            buttonApriListaAllegati.Size = new Size(216, 26);
            buttonApriListaAllegati.TabIndex = 1;
            buttonApriListaAllegati.Text = "Apri Lista Allegati";
            buttonApriListaAllegati.UseVisualStyleBackColor = true;
            buttonApriListaAllegati.Click += ButtonListaAllegati_Click;
            buttonApriListaAllegati.Visible = true;
            buttonApriListaAllegati.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonApriListaAllegati.TextAlign = ContentAlignment.MiddleCenter;
            buttonApriListaAllegati.ImageAlign = ContentAlignment.MiddleCenter;
            buttonApriListaAllegati.Image = imageList.Images[0];

            tool.SetToolTip(buttonApriListaAllegati, "Apri esternamente Lista Allegati");

            panelSelectFilter.Controls.Add(buttonApriListaAllegati);



            // The marker file stands for a completed one-off pass. While it is missing, each start
            // launches a background backup and encryption, and the pass writes the marker with its
            // outcome, so later starts skip it.
            if (!File.Exists(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt")))
            {
                Task.Run(() =>
                {
                    // medicoLoggato is read when the task runs. If it is still null, for example
                    // with the parameterless constructor, the task exits without writing the
                    // marker, so the pass is tried again on the next start.
                    if (medicoLoggato == null)
                    {
                        return;
                    }
                    var allegati = letturaDaDbLogica.GetAllegatiMedico(medicoLoggato.IdMw.IdStr);

                    try
                    {
                        // The backup comes before encryption, so an IOException from it (including
                        // the forced disk-full case) stops the pass and its message goes into the
                        // marker file.
                        BackupAllegatiPrimaDellaCifratura(allegati);

                        if (medicoLoggato == null)
                        {
                            File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt"), "MedicoLoggato null");
                            return;
                        }

                        //Assegno il medico loggato ed il titolare al logic delle cloud, se Load ha già trovato il titolare
                        if (titolare != null)
                        {
                            cloudLogica.SetMedicoLoggato(medicoLoggato);
                            cloudLogica.setMedicoTitolare(titolare);
                        }

                        //richiamo cifraturaallegati per allegati locali e di cloud
                        int errorCount;
                        // Returns one entry per attachment, null meaning no error. The local list
                        // shadows the allegati field.
                        var exceptions = letturaDaDbLogica.CifraturaAllegati(allegati, 0, 0, cloudLogica);

                        errorCount = exceptions.Count(x => x != null);

                        // Success requires no exceptions and an existing file for every
                        // attachment. Example: 2 exceptions plus 1 missing file gives 3, so the
                        // problem message is written. File.Delete does not throw when the file is
                        // absent.
                        if (errorCount + allegati.Count(a => !File.Exists(a.AllegatoOriginario.FullPathName)) == 0)
                        {
                            File.Delete(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Crypt.txt"));
                            File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt"), "Cifratura allegati completata senza errori");
                        }
                        else
                        {
                            File.Delete(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Crypt.txt"));
                            File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt"), "C'è stato un problema di cifratura per almeno un allegato");
                        }
                    }
                    catch (InvalidDataException ex)
                    {
                        File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt"), "I permessi per la cartella selezionata non sono sufficienti");
                        this.logger.Error("CIFRATURA ALLEGATI - Errore in cifratura", ex);
                    }
                    catch (IOException ex)
                    {
                        File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt"), ex.Message);
                        this.logger.Error("CIFRATURA ALLEGATI - Errore in cifratura", ex);
                    }
                    catch (Exception ex)
                    {
                        File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt"), ex.Message);
                        this.logger.Error("CIFRATURA ALLEGATI - Errore in cifratura", ex);
                    }
                });
            }
        }

        /// <summary>
        /// A superuser setting equal to "1" forces a disk-full IOException before anything is
        /// written. Attachments with an empty path are reloaded through getExtData and kept only if
        /// a path is then present. The rest go into a timestamped password-protected zip, and a
        /// timestamp marker is written only when no exception was raised.
        /// </summary>
        private void BackupAllegatiPrimaDellaCifratura(List<ExtendedAttachment> allegati)
        {

            object desForce = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("SUPERUSERS", "Gestore_Allegati_Cifratura_Force_DiskFull", "Si vuole forzare l errore diskfull");
            if ("1".Equals(desForce))
            {
                throw new IOException("Lo spazio su disco non è sufficiente per completare un'operazione");
            }

            //check if any of the attachments has FULLPATHNAME empty

            List<ExtendedAttachment> tmp = new List<ExtendedAttachment>();
            foreach (ExtendedAttachment ext in allegati)
            {
                ExtendedAttachment tmpExt = ext;
                if (string.IsNullOrEmpty(ext.AllegatoOriginario.FullPathName))
                {
                    ExtendedAttachment att = letturaDaDbLogica.getExtData(ext.AllegatoOriginario);
                    tmpExt.AllegatoOriginario = att.AllegatoOriginario;
                    if (!string.IsNullOrEmpty(ext.AllegatoOriginario.FullPathName))
                    {
                        tmp.Add(tmpExt);
                    }
                }
                else
                {
                    tmp.Add(tmpExt);
                }
            }


            // The default backup folder is the main path. With local backup enabled, it is
            // replaced by the /B= option of the first scheduler task.
            string path = logicUtils.GetMainPath();
            if (GenericUtils.BackupAllegatiLocale())
            {
                //recupero path di backup da job_scheduler se presente
                try
                {
                    // file is already a full path, so the Path.Combine in the File.Exists check
                    // below yields the same path.
                    string file = Path.Combine(Application.StartupPath, "scheduled_tasks.xml");
                    SchedulerDatabase database;
                    SchedulerDatabaseDAO database2 = new SchedulerDatabaseDAO();
                    if (File.Exists(Path.Combine(Application.StartupPath, file)))
                    {
                        database = database2.LoadDatabase(file);
                    }
                    else
                    {
                        database = new SchedulerDatabase();
                    }
                    string cmdline = string.Empty;
                    // Each argument is followed by '|': the arguments "/A=1" and "/B=C:\x" give
                    // "/A=1|/B=C:\x|". Without tasks, indexing throws, the exception is ignored,
                    // and path keeps the main path.
                    for (int i = 0; i < database?.Tasks[0]?.Arguments.Length; i++)
                    {
                        cmdline = cmdline + database?.Tasks[0]?.Arguments[i] + '|';
                    }
                    path = ExtractOptionValue(cmdline, "/B=");
                }
                catch (Exception ex)
                {
                    //nulla
                }
                // An empty result, such as a task with no /B= option, falls back to a fixed folder
                // under the user's Personal folder.
                if (string.IsNullOrEmpty(path))
                {
                    path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + System.IO.Path.DirectorySeparatorChar + "Millewin" + System.IO.Path.DirectorySeparatorChar + "BackupMillewin";
                }
            }
            this.logger.Info("CIFRATURA: path backup su zip: " + path);

            // The name carries a minute-precision timestamp; the deletion that follows removes
            // every earlier BackupAllegati_ file in the folder, so only the newest zip remains. A
            // missing folder makes GetFiles throw.
            string zipFileName = $"BackupAllegati_{DateTime.Now:yyyyMMdd_HHmm}.zip";
            EliminaBackupNonCompletati(path);
            CreatePasswordProtectedZip(tmp, Path.Combine(path, zipFileName), "CHANGE_ME_BACKUP_PASSWORD");
            File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura_Backup.txt"), DateTime.Now.ToString());
        }

        /// <summary>
        /// Finds Option, then the first "=" from that point, and returns the text up to the next
        /// '|' or to the end. Example: in "/A=1|/B=C:\x|" with "/B=", the "=" is at 7 and the next
        /// '|' at 12, so Substring(8, 4) gives "C:\x". It returns empty when the option is absent.
        /// </summary>
        private string ExtractOptionValue(string CmdLine, string Option)
        {
            string RetValue = string.Empty;
            int optidx = CmdLine.IndexOf(Option);
            if (optidx >= 0)
            {
                int valindex = CmdLine.IndexOf("=", optidx);
                if (valindex >= 0)
                {
                    int valindexNextOpt = CmdLine.IndexOf("|", valindex + 1);
                    if (valindexNextOpt >= 0) //ci sono altri parametri dopo il valore dell'opzione che mi interessa
                    {
                        RetValue = CmdLine.Substring(valindex + 1, valindexNextOpt - valindex - 1);
                    }
                    else //è l'unico parametro --> prendo tutto il rimanente
                    {
                        RetValue = CmdLine.Substring(valindex + 1);
                    }
                }
            }

            return RetValue;
        }

        /// <summary>
        /// Deletes every file starting with BackupAllegati_ in the folder; a file that cannot be
        /// deleted is skipped, and the exception is discarded.
        /// </summary>
        public void EliminaBackupNonCompletati(string path)
        {
            string[] files = System.IO.Directory.GetFiles(path, "BackupAllegati_*");
            foreach (string file in files)
            {
                try
                {
                    this.logger.Info("CIFRATURA: elimino backup non completato: " + file);
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    //nulla
                }
            }
        }

        /// <summary>
        /// Only attachments whose file exists are zipped; with none, the method logs and returns
        /// without creating a file. Entries use maximum compression, the given password and 256-bit
        /// AES, and keep only the file name, so the folder structure is not stored.
        /// </summary>
        public void CreatePasswordProtectedZip(
         List<ExtendedAttachment> allegati,
         string zipFilePath,
         string password)
        {
            // 1. Filtra solo i file che esistono
            var lstAllegati = allegati
                .Where(a => File.Exists(a.AllegatoOriginario.FullPathName))
                .ToList();

            if (!lstAllegati.Any())
            {
                this.logger.Error("CIFRATURA: nessun allegato valido.");
                return;
            }

            // 2. Crea lo zip
            using (ZipOutputStream stream = new ZipOutputStream(File.Create(zipFilePath)))
            {
                stream.SetLevel(9);   // compressione massima
                stream.Password = password;

                foreach (var att in lstAllegati)
                {
                    string filePath = att.AllegatoOriginario.FullPathName;

                    // Checked again because a file can disappear between the filter and the write.
                    if (!File.Exists(filePath))
                        continue;

                    var entry = new ZipEntry(Path.GetFileName(filePath));
                    entry.DateTime = File.GetLastWriteTime(filePath);
                    entry.AESKeySize = 256;

                    stream.PutNextEntry(entry);

                    using (FileStream fs = File.OpenRead(filePath))
                    {
                        fs.CopyTo(stream);
                    }

                    stream.CloseEntry();
                }

                // Finish writes the zip's closing directory, without which the archive cannot be
                // read; Close also closes the underlying file stream.
                stream.Finish();
                stream.Close();
            }
        }

        /// <summary>
        /// Opens the extended list modally over the current allegati. A non-empty selection shows
        /// only the attachments whose IdFascicolo equals it; otherwise all are shown. The result is
        /// not stored in allegatiFiltrati.
        /// </summary>
        private void ButtonListaAllegati_Click(object sender, EventArgs e)
        {
            frmListaAllegatiEstesa frm = new frmListaAllegatiEstesa(allegati, letturaDaDbLogica);
            frm.ShowDialog();

            List<ExtendedAttachment> attachmentsToShow = null;

            if (!string.IsNullOrEmpty(frm.Selected))
            {
                attachmentsToShow = allegati.FindAll(a => a.IdFascicolo == frm.Selected);
            }
            else
            {
                attachmentsToShow = allegati;
            }
            
            PopolaListaAllegati(attachmentsToShow);
        }

        /// <summary>
        /// Raised by the cloud logic; DoCloudActions is run again so the form follows the new cloud
        /// state.
        /// </summary>
        private void CloudLogica_cloudError(object sender, EventArgs e)
        {
            logger.Error("Disabling cloud for an error");
            DoCloudActions();
        }

        /// <summary>
        /// Configures log4net from LogCfg/GestioneAllegati.log.xml under the application folder,
        /// only when the file exists and the repository is not yet configured. Any exception is
        /// swallowed, which can leave logger null.
        /// </summary>
        public void InitLog()
        {
            try
            {
                string filename = Path.Combine(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "GestioneAllegati.log.xml");
                if (File.Exists(filename))
                {
                    if (!log4net.LogManager.GetRepository().Configured)
                    {
                        log4net.Config.XmlConfigurator.Configure(new FileInfo(filename));
                    }
                    logger = log4net.LogManager.GetLogger(typeof(frmGestioneAllegati));
                }
                else
                {
                    logger = log4net.LogManager.GetLogger(typeof(frmGestioneAllegati));
                }
            }
            catch { }
        }

        /// <summary>
        /// Offers the patients of the logged doctor; if the dialog is cancelled, pazienteVisitato
        /// is left unchanged.
        /// </summary>
        private void CercaPazienti()
        {
            using (frmPazienti frmPazienti = new frmPazienti(medicoLoggato.IdMw.IdStr))
            {
                if (frmPazienti.ShowDialog() == DialogResult.OK)
                {
                    pazienteVisitato = frmPazienti.PazienteSelezionato;
                }
            }
        }

    }
}
