/*
 * Builds, shows, sends and deletes the monthly FHIR flows for one practitioner, on two tabs:
 * per-patient CarePlan bundles on tab 0 and indicator Observation bundles on the other tab. The
 * constructor authenticates once and creates two Flussi services that share the settings object
 * and the SAML token. Estrai resets the grids and, when asked, refreshes patient identifiers and
 * runs the external extractor. It then fills the shared bundles list on a worker task and hands it
 * to bw_RunWorkerCompleted or bw_RunWorkerCompletedPatti, which bind lists to the grids. Selecting
 * a patient row fills the detail grid, and sending or deleting always ends by calling Estrai
 * again. Every repository lookup is keyed by a period string: day 1 of the picker's month,
 * formatted as a short date.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Beans;
using Beans.Exceptions;
using Beans.Commons;
using Beans.Interface;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Hl7.Fhir.Model;
using Patient = Hl7.Fhir.Model.Patient;
using Practitioner = Hl7.Fhir.Model.Practitioner;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using log4net;
using MilleAuth;
using QueueConsumerClient;

using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using MilleBridge.Adapter.Interface;
using MilleBridge.QueueAdapter;

using Elvetia.Log;
using Elvetia.Millewin.Contract;
using Newtonsoft.Json;

using Utility;
using Utility.SoapClient;
using System.Threading.Tasks;
using System.Threading;
using System.Globalization;
using Task = System.Threading.Tasks.Task;

namespace Elvetia.Selrivo
{
    public partial class frmFlussi : Form
    {
        /// <summary>
        /// Logging callback handed to the SAML helper. It writes each message twice, once to the
        /// debug log under the "FlussiACN" project and once to the debug message manager, both
        /// under the given logger name.
        /// </summary>
        private static void _delegateLog(string logString, LogLevel logLevel, string loggerName, Exception ex)
        {
            ManagerProxy.getInstance().DebugLogManager.Log(logString, logLevel, "FlussiACN", loggerName);
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg(loggerName, logString, logLevel);
        }

        private static void _delegateLogFile(string logString, string relFileName, bool bOverwriteMode)
        {
            // File-logging callback handed to the SAML helper. It resolves the relative name
            // against the "VENETO" project folder through GetProjectFilename and passes the
            // overwrite flag through unchanged.
            ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename("VENETO", relFileName), bOverwriteMode);
        }
        /// <summary>
        /// Set only in the constructor. It comes from the host user's id and is passed to both
        /// repositories, to each send and to the sync queue.
        /// </summary>
        private readonly IIdMw idPractitioner;
        /// <summary>
        /// Practitioner record loaded by id through UserAdapter. Its names, region, ASL code,
        /// fiscal code and credentials feed the labels, the endpoint lookup, the searches and the
        /// external extractor.
        /// </summary>
        private readonly IUser practitioner;

        /// <summary>
        /// Shared working set. Estrai clears it, the extraction tasks refill it, and the grid
        /// handlers, the send and the report read it. Local extraction gives one bundle per
        /// patient. Online ACN search wraps each found resource in its own bundle, and online
        /// indicator search puts every Observation into a single bundle.
        /// </summary>
        private List<Bundle> bundles;
        /// <summary>
        /// Built at field initialisation from the configured DSN string. The adapters, the sync
        /// checks and CreateConnection all use these parameters.
        /// </summary>
        private DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        /// <summary>
        /// Maps a CarePlan subject reference to the Patient read from the server, so repeated
        /// extractions do not read the same patient again. Entries are only ever added, so the
        /// cache lasts as long as the form.
        /// </summary>
        private Dictionary<string, Patient> onlinePatientCache = new Dictionary<string, Patient>();
        private static ILog Logger;
        /// <summary>
        /// The ACN service. It is built with the ACN endpoint and flussiDataRepository, while
        /// pattiAziendali uses the indicator endpoint and pattiDataRepository. Both share the same
        /// settings instance and token.
        /// </summary>
        private Flussi flussiACN;
        private MillewinFlussiDataAccess flussiDataRepository;
        /// <summary>
        /// A null value means all patients. rbSingoloAssistito sets it, and rbTutti, rbNonInviati
        /// and typing a search id clear it. Both LoadData calls and the online ACN search read it.
        /// </summary>
        private IIdMw idPatient;
        private Flussi pattiAziendali;
        private MillewinPattiAziendaliDataAccess pattiDataRepository;
        private IPatientAdapter<IPaziente> pazAdap;
        /// <summary>
        /// Becomes true only after UpdateIdMpi completes, so the identifier refresh runs at most
        /// once per form instance. A failed refresh leaves it false, and the next synced extraction
        /// tries again.
        /// </summary>
        private bool mpiUpdated;
        /// <summary>
        /// True between WorkInProgress(true) and WorkInProgress(false). frmFlussi_FormClosing reads
        /// it to refuse closing the form.
        /// </summary>
        private bool workInProgress;
        /// <summary>
        /// While true, Estrai never performs the online sync. Combined with ForzaReinvioDiTutto, it
        /// keeps the send button disabled at the end of each extraction.
        /// </summary>
        private bool soloConsultazione;
        /// <summary>
        /// Window state captured when work starts and put back when it ends, so a form the user
        /// minimised during a long run comes back to its earlier state.
        /// </summary>
        private FormWindowState windowState;
        private Settings settings = new Settings();
        /// <summary>
        /// Binds dgVitaPaz to a List of FlussiAcnView. sourceDetail holds the Tuple rows shown in
        /// dgVitaAcc. Estrai suspends binding on both, and the completion methods resume it.
        /// </summary>
        private BindingSource source = new BindingSource();
        private BindingSource sourceDetail = new BindingSource();
        private ToolTip toolTipResources = new ToolTip();
        /// <summary>
        /// Header clicks flip this value each time. Because it starts at "DESC", the first click
        /// sorts names in descending order.
        /// </summary>
        private string sortDirection = "DESC";
        /// <summary>
        /// Set by the completion methods when any row carries a received error. Estrai reads it and
        /// resets it, but only when it is asked to show the outcome message.
        /// </summary>
        private bool sendedWithErrors;
        /// <summary>
        /// Replaced by btnOk_Click, by Estrai and again by each extraction task. The cancel link
        /// therefore always cancels whichever source was created last.
        /// </summary>
        private CancellationTokenSource cts;
        /// <summary>
        /// Null until UpdateIdMpi copies it from the storage object. CreateConnection, and so
        /// SqlReader, depend on that having happened first.
        /// </summary>
        private DbProviderFactory _providerFactory;

        /// <summary>
        /// Control setup must come before anything touches controls, and InitializeLog must run
        /// before Logger is used. Everything after that sits inside one try, so a failure is logged
        /// and the form still opens with whatever was set up by then.
        /// </summary>
        public frmFlussi(IMillewin millewin)
        {
            InitializeComponent();
            Application.EnableVisualStyles();
            bool isDebug = false;
            InitializeGui();
            InitializeLog();
            try
            {
                try
                {
                    Text = $"Flussi ACN Veneto - {Assembly.GetExecutingAssembly().GetName().Version}";
                    // The check is String.Contains on the pipe-separated literal, so any
                    // configured value that appears inside it, such as "si" or "1", turns on the
                    // debug columns. A null resource makes Contains throw, the inner catch logs
                    // it, and isDebug stays false.
                    isDebug = "yes|1|si|true".Contains((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "debug"));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                // The picker still holds its initial value here, because it is moved to the
                // previous month only at the end of the constructor. The period used for the
                // reference lookup below comes from that initial value.
                var dataInizioPeriodoCorrente = dpDataDa.Value;
                var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
                pazAdap = new PazienteAdapter(_connectionParams);

                idPractitioner = millewin.User.IdMw;
                IUserAdapter<IUser> uAdap = new UserAdapter(_connectionParams);
                practitioner = uAdap.GetUserFromId(idPractitioner.IdStr);
                flussiDataRepository = new MillewinFlussiDataAccess(idPractitioner);
                pattiDataRepository = new MillewinPattiAziendaliDataAccess(idPractitioner);

                // The region-specific setting decides the ACN endpoint. When it is missing or
                // empty, the built-in default below is used. The indicator endpoint is resolved
                // the same way.
                var enpointAddress = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_url_invia_flussi_ACN", practitioner.CodiceRegione);
                if (string.IsNullOrEmpty(enpointAddress))
                    enpointAddress = @"https://api-acn.region.example/acn";
                var enpointAddressIndicatori = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_url_invia_indicatori", practitioner.CodiceRegione);
                if (string.IsNullOrEmpty(enpointAddressIndicatori))
                    enpointAddressIndicatori = @"https://api-acn.region.example/indicatori";

                bool errore;
                // Retry loop for authentication. If creating the services throws and
                // VerifyNotValidAuth2F returns true for the message, errore stays true and the
                // whole block runs again. Any other failure is rethrown and ends up in the outer
                // catch.
                do
                {
                    errore = false;
                    try
                    {
                        // When the SAML request fails, the user is warned and this variable keeps
                        // its initial value. Both Flussi services are still created with it.
                        var samlBase64 = string.Empty;
                        try
                        {
                            var username = string.Empty;
                            SoapSecurityToken samlAssertion = MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("FlussiAcn", enpointAddress, millewin.User.CodiceFiscale, username, millewin, _delegateLog, _delegateLogFile);
                            // The assertion text is turned into UTF-8 bytes and encoded as Base64
                            // without line breaks before it is handed to the services.
                            samlBase64 = Convert.ToBase64String(new UTF8Encoding().GetBytes(samlAssertion.Assertion), Base64FormattingOptions.None);
                        }
                        catch (Exception)
                        {
                            TopMostMessageBox.Show("Si è verificato un problema di autenticazione sui server regionali.\r\nNon sarà possibile effettuare l'invio dei flussi.", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        flussiACN = new Flussi(idPractitioner, enpointAddress, settings, flussiDataRepository, samlBase64, Logger);
                        pattiAziendali = new Flussi(idPractitioner, enpointAddressIndicatori, settings, pattiDataRepository, samlBase64, Logger);
                    }
                    catch (Exception ex)
                    {
                        _delegateLog(ex.Message, LogLevel.FATAL, MethodInfo.GetCurrentMethod().Name, ex);

                        // Asks the two-factor helper whether the exception message shows an
                        // authentication that is no longer valid. A true result makes the loop
                        // repeat.
                        errore = new MwinAuth2F().VerifyNotValidAuth2F(ex.Message, "VENETO", "FlussiAcn", millewin.User.CodiceRegione, millewin.User.CodiceFiscale);
                        if (!errore)
                        {
                            throw ex;
                        }
                    }
                } while (errore);

                linkPractitioner.Text = practitioner.Cognome + " " + practitioner.Nome;
                linkOrganization.Text = practitioner.CodiceRegione + practitioner.CodiceAsl;
                // Practitioner-level references for the period. A stored practitioner resource
                // that starts with "Practitioner" marks the server resource as known, and both
                // links turn green. A null, empty or other value turns them red.
                var references = pattiAziendali.dataRepository.GetReferences(dataInizioPeriodoCorrenteStr);
                if (!string.IsNullOrEmpty(references.PractitionerResource) && references.PractitionerResource.StartsWith("Practitioner"))
                {
                    linkPractitioner.LinkColor = Color.Green;
                    linkOrganization.LinkColor = Color.Green;
                }
                else
                {
                    linkPractitioner.LinkColor = Color.Red;
                    linkOrganization.LinkColor = Color.Red;
                }
                toolTipResources.IsBalloon = true;

                // Automatic column generation is off, so only the columns added below appear in
                // the grid. Each DataPropertyName must match a FlussiAcnView property. The
                // handlers depend on these column names ("Id", "info", "xml", "Errore", "Da
                // Inviare") and on the name column sitting at index 1.
                dgVitaPaz.AutoGenerateColumns = false;
                dgVitaPaz.AutoSize = false;
                dgVitaPaz.DefaultCellStyle.SelectionBackColor = Color.LightSkyBlue;
                dgVitaPaz.DefaultCellStyle.SelectionForeColor = Color.DarkBlue;

                dgVitaAcc.DefaultCellStyle.SelectionBackColor = Color.LightSkyBlue;
                dgVitaAcc.DefaultCellStyle.SelectionForeColor = Color.DarkBlue;
                dgVitaAcc.AllowUserToOrderColumns = true;
                // The first column shows the status image from imageList1, chosen by index, and
                // has an empty name.
                DataGridViewColumn col = new DataGridViewImageColumn();
                col.DataPropertyName = "StatoImg";
                col.Name = "";
                col.Width = 50;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewLinkColumn();
                col.DataPropertyName = "Nome";
                col.Name = "Cognome Nome";
                col.Width = 200;
                // Programmatic sort mode stops the grid from sorting this column itself. A header
                // click goes to dgVitaPaz_ColumnHeaderMouseClick, which reorders the bound list by
                // Nome.
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = "CodiceFiscale";
                col.Name = "Codice Fiscale";
                col.Width = 150;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = "TipoPaz";
                col.Name = "Tipo Paziente";
                col.Width = 75;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = "Stato";
                col.Name = "Stato invio";
                col.Width = 100;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewLinkColumn();
                col.DataPropertyName = "Id";
                col.Name = "Id";
                col.Width = 50;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewCheckBoxColumn();
                col.DataPropertyName = "DaInviare";
                col.Name = "Da Inviare";
                col.Width = 70;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewImageColumn();
                col.DataPropertyName = "info";
                col.Name = "info";
                col.HeaderText = "";
                col.Width = 50;
                // The info and xml image columns are shown only when the debug setting matched.
                col.Visible = isDebug;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewImageColumn();
                col.DataPropertyName = "xml";
                col.Name = "xml";
                col.HeaderText = "";
                col.Width = 50;
                col.Visible = isDebug;
                dgVitaPaz.Columns.Add(col);

                col = new DataGridViewLinkColumn();
                col.DataPropertyName = "Errore";
                col.Name = "Errore";
                col.Width = 120;
                dgVitaPaz.Columns.Add(col);

                dpDataDa.Format = DateTimePickerFormat.Custom;
                dpDataDa.CustomFormat = @"MM/yyyy";
                // Moves the picker to day 1 of the previous month, which is the default period to
                // extract. This raises ValueChanged, and that handler disables the send button.
                dpDataDa.Value = new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, 1);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Turns on double buffering for the form so that repainting the large grids flickers less.
        /// </summary>
        private void InitializeGui()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Registers the log4net configuration file logCfg\VenetoFlussiACN.log.xml, found under the
        /// application base directory, for the "FlussiACN" logger, then gets that logger. Logger is
        /// static, so every form instance writes through the same logger.
        /// </summary>
        private static void InitializeLog()
        {
            var logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg");
            var filePath = Path.Combine(logPath, "VenetoFlussiACN.log.xml");
            LoggerManager.AddToLogger("FlussiACN", new FileInfo(filePath));
            Logger = LogManager.GetLogger("FlussiACN", "FlussiACN");

            Logger.Debug("FrmFlussi Init");
        }

        /// <summary>
        /// Asks for confirmation first, then extracts with the online sync (identifier refresh and
        /// external extractor) and without the final outcome message.
        /// </summary>
        private void btnEstrai_Click(object sender, EventArgs e)
        {
            if (TopMostMessageBox.Show("Attenzione: l'operazione potrebbe richiedere alcuni minuti, vuoi proseguire? Sarà comunque possibile ridurre ad icona questa finestra e continuare a lavorare in Millewin"
                , "Avviso", MessageBoxButtons.YesNo)== DialogResult.Yes) 
                Estrai(true, false);
        }

        /// <summary>
        /// Turns a bundle's first CarePlan into an index into imageList1 and a status label. If the
        /// bundle has no CarePlan, or the cast fails, the exception is caught, the bundle is logged
        /// as XML, and 0 is returned with the ref arguments possibly only partly updated.
        /// </summary>
        private static int GetStatus(Bundle item, ref string stato, ref CarePlan carePlan, ref Bundle.EntryComponent resource)
        {
            var status = 0;
            try
            {
                resource = item.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan));
                carePlan = (CarePlan)resource.Resource;

                switch (carePlan.Status)
                {
                    case RequestStatus.Active:
                        // An active plan whose entry FullUrl still holds a "urn:uuid" placeholder
                        // has no server id yet. It gets index 3 (the yellow ball image) and "Da
                        // Inviare". Any other active plan gets index 1 (green) and "Inviato".
                        if (resource.FullUrl != null && resource.FullUrl.Contains("urn:uuid"))
                        {
                            status = 3;
                            stato = "Da Inviare";
                        }
                        else
                        {
                            status = 1;
                            stato = "Inviato";
                        }
                        break;
                    case RequestStatus.Completed:
                        stato = "Chiuso";
                        status = 2;
                        break;
                    case RequestStatus.Revoked:
                        stato = "Cancellato";
                        status = 0;
                        break;

                    // Statuses not listed above return 0 and leave stato unchanged from what the
                    // caller passed in.
                    default:
                        status = 0;
                        break;
                }
            }
            catch (Exception e)
            {
                var json = new FhirXmlSerializer().SerializeToString(item, SummaryType.False);
                Logger.Error(json);
                Logger.Error(e);
            }
            return status;
        }

        /// <summary>
        /// Maps the coding system of the first code to a label and an image index: 11 for
        /// "Accesso", 6 for a home visit, and 9 or 8 for ADI/ADP depending on whether the code is
        /// "ADP". An unknown system returns an empty label and leaves imgIndex unchanged. An empty
        /// Coding list throws, and the caller catches it.
        /// </summary>
        private static string GetTipoAccesso(CarePlan.ActivityComponent ric, ref int imgIndex)
        {
            string tipo = string.Empty;
            switch (ric.Detail.Code.Coding[0].System)
            {
                case "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.2.1":
                    tipo = "Accesso";
                    imgIndex = 11;
                    break;
                case "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.7.1":
                    tipo = "Visita domiciliare";
                    imgIndex = 6;
                    break;
                case "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.9.1":
                    tipo = "ADI/ADP";
                    if (ric.Detail.Code.Coding[0].Code == "ADP")
                        imgIndex = 9;
                    else
                        imgIndex = 8;
                    break;
                default:
                    break;
            }
            return tipo;
        }

        /// <summary>
        /// Sends either the ACN bundles (tab 0) or the indicator bundles (other tabs), then always
        /// reloads through Estrai in finally. On failure, the error message is shown first and the
        /// grids are then rebuilt by the finally. The forced-resend flag is cleared only after
        /// a successful ACN send.
        /// </summary>
        private async void btnOk_Click(object sender, EventArgs e)
        {
            if (TopMostMessageBox.Show("Attenzione: l'operazione potrebbe richiedere alcuni minuti, vuoi proseguire? Sarà comunque possibile ridurre ad icona questa finestra e continuare a lavorare in Millewin"
                , "Avviso", MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            // The timer measures only the send itself. Estrai, called in finally, starts its own
            // timer and later overwrites lblTime.
            lblTime.Text = "";
            Stopwatch watch = Stopwatch.StartNew();
            WorkInProgress(true);
            try
            {
                cts = new System.Threading.CancellationTokenSource();
                var token = cts.Token;
                TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();
                var dataInizioPeriodoCorrente = dpDataDa.Value;
                var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
                // Tab 0 sends per-patient ACN bundles row by row. The other tab sends the
                // indicator bundles. ForzaReinvioDiTutto is cleared only when InviaFlussiACN
                // returns without throwing.
                if (tabDati.SelectedIndex == 0)
                {
                    await InviaFlussiACN(dataInizioPeriodoCorrenteStr,token);
                    settings.ForzaReinvioDiTutto = false;
                }
                else
                {

                    try
                    {
                        foreach (var item in bundles)
                        {
                            // Only bundles whose first Observation entry has a FullUrl other than
                            // the empty string are sent. A bundle with no Observation makes Find
                            // return null, and the resulting exception is logged and rethrown to
                            // the outer catch.
                            if (item.Entry.Find((en) => en.Resource is Observation).FullUrl != string.Empty)
                            {
                                // Before sending, each Amended observation goes back to Registered
                                // and its comment is cleared, so a corrected indicator is sent as
                                // a fresh registration.
                                item.Entry.Where(obs => obs.Resource is Observation && ((Observation)obs.Resource).Status == ObservationStatus.Amended).ToList().ForEach(o =>
                                {
                                    ((Observation)o.Resource).Status = ObservationStatus.Registered;
                                    ((Observation)o.Resource).Comment = null;
                                });
                                pattiAziendali.fhirService.InviaPattiAziendali(item, practitioner.IdMw, dataInizioPeriodoCorrenteStr, pattiDataRepository);
                            }
                        }
                    }
                    catch (SendToQueueException)
                    {
                        // Offered only when the service is unreachable. On Yes, the first bundle
                        // is serialised to FHIR XML and inserted into the queue under a new GUID,
                        // with the period start as the "dataRiferimento" parameter.
                        if (TopMostMessageBox.Show("Servizi non raggiungibili \r\nInserire i dati nella coda per l'invio automatico?", "Invio non riuscito.", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                        {
                            var json = new FhirXmlSerializer().SerializeToString(bundles[0], SummaryType.False);
                            var client = new QueueConsumerClient.QueueConsumerClient();
                            Dictionary<string, Beans.Commons.QueueParameter> parameters = new Dictionary<string, QueueParameter>();
                            parameters.AddParameter("dataRiferimento", new DateTime(dpDataDa.Value.Year, dpDataDa.Value.Month, 1).ToShortDateString());
                            client.InsertQueue(Guid.NewGuid().ToString(), null, null, "I", "", idPractitioner.IdEsa, json, "VENETO", parameters.EncodeParameters());
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                TopMostMessageBox.Show("Invio non effettuato! \r\n - " + ex.Message, "Invio non riuscito.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Always reloads without online sync and with the outcome message, whether the
                // send succeeded or failed. Estrai is async void, so the lines after it run as
                // soon as Estrai reaches its first await.
                Estrai(false, true);
                watch.Stop();
                Logger.Info($"\r\nEstrazione: {watch.Elapsed.ToString(@"mm\:ss\:fff")}");
                lblTime.Text = watch.Elapsed.ToString(@"mm\:ss\:fff");
                try
                {
                    // When sync is enabled, a row requesting a new sync for this practitioner is
                    // added. Any failure here is ignored, so it cannot disturb the reload that has
                    // already started.
                    if (IsSyncEnabled())
                    {
                        using (var dao = new SyncQueueDao(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()))) dao.AddRowForNewSync((IdMwUser)idPractitioner);
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Parses the nation-level "SYNC_Enabled" setting as a boolean, treating a missing or
        /// unparseable value as false. That value is passed as the default to the storage check,
        /// which gives the answer for this practitioner.
        /// </summary>
        private bool IsSyncEnabled()
        {
            using (var storage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
            {
                var isSyncEnabled = false;
                if (!bool.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SYNC_Enabled"), out isSyncEnabled))
                {
                    isSyncEnabled = false;
                }
                return storage.IsSyncEnabled(idPractitioner.IdStr, isSyncEnabled);
            }
        }

        /// <summary>
        /// Builds one FlussiAcnView row per ACN bundle and binds the list to dgVitaPaz. It must run
        /// after the extraction has filled bundles, on the UI thread, because it resumes the
        /// binding Estrai suspended and sets control state.
        /// </summary>
        private void bw_RunWorkerCompleted()
        {
            var btnOkenabled = false;
            CarePlan bundleFhir = null;
            Bundle.EntryComponent bundleFhirResource = null;
            source.Clear();
            source.ResumeBinding();
            sourceDetail.ResumeBinding();
            var dataSection = new List<FlussiAcnView>();
            dgVitaPaz.DataSource = source;
            try
            {
                // Each bundle is handled inside its own try. A bundle that fails is logged
                // together with the patient's fiscal code when known, and it simply has no row,
                // while the other bundles are still shown.
                foreach (var item in bundles)
                {
                    IPaziente mwPatient = null;
                    try
                    {
                        int status = 0;
                        var stato = "";
                        var errorreceived = false;
                        var queue = false;
                        var dataInizioPeriodoCorrente = dpDataDa.Value;
                        var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
                        status = GetStatus(item, ref stato, ref bundleFhir, ref bundleFhirResource);
                        // Bundles built locally carry the local patient id as a string annotation
                        // on the subject. Bundles found online have none, so the patient is read
                        // from the server or from onlinePatientCache, and the local id is then
                        // looked up by fiscal code.
                        var patId = bundleFhir.Subject.Annotations(typeof(string)).FirstOrDefault();
                        Patient onlinePatient = null;
                        if (string.IsNullOrEmpty((string)patId))
                        {
                            if (!onlinePatientCache.ContainsKey(bundleFhir.Subject.Reference))
                            {
                                onlinePatient = (Patient)flussiACN.fhirService.Read<Patient>(bundleFhir.Subject.Reference);
                                onlinePatientCache.Add(bundleFhir.Subject.Reference, onlinePatient);
                            }
                            else
                            {
                                onlinePatient = onlinePatientCache[bundleFhir.Subject.Reference];
                            }
                            mwPatient = new Paziente();
                            mwPatient.Nome = onlinePatient.Name[0].Given.FirstOrDefault();
                            mwPatient.Cognome = onlinePatient.Name[0].Family;
                            // The identifier whose system is this OID is taken as the fiscal code.
                            // If it is missing, Find returns null and this bundle is skipped by
                            // the per-bundle catch.
                            mwPatient.CodiceFiscale = onlinePatient.Identifier.Find(id => id.System == "urn:oid:2.16.840.1.113883.2.9.4.3.2").Value;
                            try
                            {
                                // A failed local lookup is ignored. patId then keeps its earlier
                                // value and the row is shown without a local patient id.
                                patId = pazAdap.GetPatientFromCF(practitioner.IdMw.IdStr, mwPatient.CodiceFiscale).Id;
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            mwPatient = pazAdap.GetPatientFromId((string)patId);
                            // References are looked up by the period string. If the period has no
                            // entry, the indexer throws and the bundle is skipped. A received
                            // error forces image index 2 (the red ball) whatever GetStatus
                            // returned.
                            var flussiAcnReferences=flussiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr, mwPatient.IdMw);
                            errorreceived = flussiAcnReferences.Data[dataInizioPeriodoCorrenteStr].IsInError;
                            queue = flussiAcnReferences.Data[dataInizioPeriodoCorrenteStr].IsInQueue;
                            if (errorreceived)
                                status = 2;
                        }

                        var background = false;
                        // Only plans that are not Completed can need sending. They do when the
                        // CarePlan has no id, when any activity carries a true boolean annotation,
                        // or when an error was received. For example, a plan with an id, no
                        // flagged activity and no error is not marked for sending.
                        if (bundleFhir.Status != RequestStatus.Completed)
                            background = (string.IsNullOrEmpty(bundleFhir.Id) || bundleFhir.Activity.Find(act => (bool)act.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault()) != null) || errorreceived;

                        var statoRevoca = "SSN";
                        // The displayed label follows this switch, not the enum name.
                        switch (mwPatient.StatoRevoca)
                        {
                            case StatoAffiliazione.Revocato:
                                statoRevoca = "Revocato";
                                break;
                            case StatoAffiliazione.Deceduto:
                                statoRevoca = "Deceduto";
                                break;
                            case StatoAffiliazione.NonRevocato:
                                statoRevoca = "SSN";
                                break;
                            default: break;
                        }
                        if (mwPatient.TipoConvenzione == Convenzione.Libera_Scelta)
                            statoRevoca = "LP";
                        if (mwPatient.TipoConvenzione == Convenzione.Speciali)
                            statoRevoca = "Speciali";
                        // A queued flow shows the queue text even if it is also marked in error.
                        // Otherwise an error shows the "Dettaglio errore" link text, and a clean
                        // row shows nothing.
                        var errore = queue ? "Errore server, inviato alla coda." : (errorreceived ? "Dettaglio errore" : "");

                        dataSection.Add(new FlussiAcnView()
                        {
                            StatoImg = imageList1.Images[status],
                            Nome = mwPatient.Cognome + " " + mwPatient.Nome,
                            CodiceFiscale = mwPatient.CodiceFiscale,
                            TipoPaz = statoRevoca,
                            Id = bundleFhir.Id,
                            Stato = background ? "Da Inviare" : stato,
                            PatientId = (string)patId,
                            BundleUrl = bundleFhirResource.FullUrl,
                            pdf = imageList1.Images[12],
                            info = imageList1.Images[4],
                            xml = imageList1.Images[13],
                            DaInviare = background,
                            Elimina = imageList1.Images[14],
                            InErrore = errorreceived,
                            Errore = errore
                        });

                        if (!btnOkenabled)
                        {
                            if (background)
                                btnOkenabled = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        if (mwPatient != null)
                            Logger.Error($"Errore estrazione paziente: {mwPatient.CodiceFiscale}");
                        else
                            Logger.Error("Errore estrazione paziente: mwPatient null ");
                    }
                }

                // Rows in error come first, then rows to send, then rows ordered by patient type
                // and name. true sorts after false, which is why the descending order puts flagged
                // rows at the top.
                dataSection = dataSection.OrderByDescending(ord => ord.InErrore).ThenByDescending(ord => ord.DaInviare)
                                        .ThenBy(ord => ord.TipoPaz).ThenBy(ord => ord.Nome).ToList();
                source.DataSource = dataSection;
                sendedWithErrors = (dataSection.FindIndex(s => s.InErrore) >= 0 ? true : false);
                dgVitaAcc.DataSource = sourceDetail;
                // bundleFhir holds the CarePlan from the last bundle GetStatus processed, and only
                // its contributors colour the links and set their tags. When no bundle was
                // processed, sending is disabled and the detail list is emptied.
                if (bundleFhir != null)
                {
                    foreach (var author in bundleFhir.Contributor)
                    {
                        if (author.Reference.Contains("Practitioner"))
                        {
                            linkPractitioner.LinkColor = Color.Green;
                            linkPractitioner.Tag = author.Reference;
                        }
                        if (author.Reference.Contains("Organization"))
                        {
                            linkOrganization.LinkColor = Color.Green;
                            linkOrganization.Tag = author.Reference;
                        }
                    }
                    btnOk.Enabled = btnOkenabled;
                }
                else
                {
                    btnOk.Enabled = false;
                    sourceDetail.Clear();
                }

            }
            catch (NoResultsException)
            {
                TopMostMessageBox.Show(@"Nessun risultato.", @"Estrazione online.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (FhirOperationException foe)
            {
                Logger.Error(foe);
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show("Estrazione Flussi non riuscita.\r\n" + ex.Message, "Estrazione fallita.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex);
            }
            finally
            {
                WorkInProgress(false);
                ColumnsResize();
            }
        }

        /// <summary>
        /// Builds the indicator detail rows from every Observation in every bundle and binds them
        /// to dgVitaAcc, leaving the patient grid empty. Like the ACN version, it runs on the UI
        /// thread after the extraction task.
        /// </summary>
        private void bw_RunWorkerCompletedPatti()
        {
            var dataInizioPeriodoCorrente = dpDataDa.Value;
            var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
            var btnOkenabled = false;
            sendedWithErrors = false;
            source.Clear();
            sourceDetail.Clear();
            source.ResumeBinding();
            sourceDetail.ResumeBinding();
            try
            {
                foreach (var item in bundles)
                {
                    foreach (var entry in item.Entry)
                    {
                        if (entry.Resource is Observation)
                        {
                            var obs = (Observation)entry.Resource;
                            // A cancelled observation gets no row, but it enables sending so that
                            // the cancellation can be transmitted.
                            if (obs.Status == ObservationStatus.Cancelled)
                            {
                                btnOkenabled = true;
                                continue;
                            }
                            int status = 0;
                            string stato = "";
                            // Registered gives image index 1 (green) and "Registrato", Final gives
                            // 0 (grey) and "Chiuso", and Amended gives 2 (red) and "Da
                            // correggere". Other statuses keep 0 and an empty label. A null status
                            // throws on Value, and the outer catch shows the failure message.
                            switch (obs.Status.Value)
                            {
                                case ObservationStatus.Registered:
                                    status = 1;
                                    stato = "Registrato";
                                    break;

                                case ObservationStatus.Final:
                                    stato = "Chiuso";
                                    status = 0;
                                    break;
                                case ObservationStatus.Amended:
                                    stato = "Da correggere";
                                    status = 2;
                                    break;
                                default:
                                    break;
                            }

                            var errorreceived = false;
                            // The error flag comes from the practitioner-level reference for the
                            // period, not from the observation. So when the period is in error,
                            // every shown observation turns red and is marked for sending.
                            errorreceived = pattiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr).Data[dataInizioPeriodoCorrenteStr].IsInError;
                            if (errorreceived)
                            {
                                status = 2;
                                sendedWithErrors = true;
                            }
                            var background = errorreceived || (bool)obs.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault();
                            var valore = string.Empty;
                            // A Ratio is shown as "numerator / denominator", for example "3 / 10",
                            // and a SimpleQuantity as its value alone. Any other value type leaves
                            // the cell empty.
                            if (obs.Value is Ratio)
                            {
                                valore = ((Ratio)obs.Value).Numerator.Value.ToString() + " / " + ((Ratio)obs.Value).Denominator.Value.ToString();
                            }
                            else if (obs.Value is SimpleQuantity)
                            {
                                valore = ((SimpleQuantity)obs.Value).Value.ToString();
                            }

                            var annotation = string.Empty;

                            try
                            {
                                // The date is taken from the start of the effective Period. If the
                                // value is not a Period, or cannot be parsed, the date column
                                // stays empty.
                                var date = DateTime.Parse(((Period)obs.Effective).StartElement.ToString());
                                annotation = date.ToString("dd/MM/yyyy");
                            }
                            catch (Exception)
                            { }

                            // Thirteen-item row: status image, id, label, date, code, code
                            // display, first category display, value, comment (only when Amended),
                            // to-send flag, info and xml images, and the error link text.
                            sourceDetail.Add(new Tuple<Image, string, string, string, string, string, string, string, string, bool, Image, Image, string>
                                (imageList1.Images[status],
                                obs.Id,
                                stato,
                                annotation,
                                obs.Code.Coding.FirstOrDefault().Code,
                                obs.Code.Coding.FirstOrDefault().Display,
                                obs.Category.Count > 0 ? obs.Category.FirstOrDefault().Coding.FirstOrDefault().Display : "",
                                valore,
                                obs.Status == ObservationStatus.Amended ? obs.Comment : "",
                                background,
                                imageList1.Images[4],
                                imageList1.Images[13],
                                errorreceived ? "Dettaglio errore" : "")
                                );

                            if (!btnOkenabled)
                            {
                                if (background)
                                    btnOkenabled = true;
                            }
                        }
                    }
                }
                // In the view of data already sent, sending stays disabled whatever the rows say.
                btnOk.Enabled = btnOkenabled;
                if(chkOnlyOnline.Checked)
                    btnOk.Enabled = false;

                dgVitaPaz.DataSource = null;
                dgVitaAcc.DataSource = sourceDetail;
                var references = pattiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr);
                // If the stored practitioner resource is still a "urn:uuid" placeholder, the link
                // tag is cleared. Otherwise it holds the server reference and the link turns
                // green. A null value throws here, and the generic failure message is shown.
                if (references.PractitionerResource.StartsWith("urn:uuid"))
                {
                    linkPractitioner.Tag = "";
                }
                else
                {
                    linkPractitioner.Tag = references.PractitionerResource;
                    linkPractitioner.LinkColor = Color.Green;
                }
            }
            catch (NoResultsException)
            {
                TopMostMessageBox.Show(@"Nessun risultato.", @"Estrazione online.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show("Estrazione Flussi non riuscita.\r\n" + ex.Message, "Estrazione fallita.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex);
            }
            finally
            {
                WorkInProgress(false);
                ColumnsResize();
            }
        }

        /// <summary>
        /// Shows or hides the banner and the search-by-id field together. Unchecking clears the id,
        /// and TextChanged then shows the month picker again.
        /// </summary>
        private void chkOnlyOnline_CheckedChanged(object sender, EventArgs e)
        {
            lblOnlyView.Visible = chkOnlyOnline.Checked;
            lblSearchId.Visible = chkOnlyOnline.Checked;
            txtSearchId.Visible = chkOnlyOnline.Checked;
            if (!chkOnlyOnline.Checked)
                txtSearchId.Text = "";
        }

        /// <summary>
        /// Sizes each detail column to its content once, then switches autosizing off and keeps
        /// that width, so users can resize the columns and later edits do not resize them again.
        /// Any failure is ignored.
        /// </summary>
        private void ColumnsResize()
        {
            try
            {
                foreach (DataGridViewColumn col in dgVitaAcc.Columns)
                {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    var colwidth = col.Width;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    col.Width = colwidth;
                }
                dgVitaAcc.Refresh();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Indicator detail actions, chosen by the lowercased column name. The period references
        /// are read on every click, whatever the column. The XML view parses the text with
        /// XDocument, so the content must be well-formed XML.
        /// </summary>
        private void dgVitaAcc_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dataInizioPeriodoCorrente = dpDataDa.Value;
            var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
            var jsonReference = this.pattiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr);
            if (dgVitaAcc.Columns[e.ColumnIndex].Name.ToLower() == "info")
            {
                var messageheader = jsonReference.Data[dataInizioPeriodoCorrenteStr].MessageHeader;
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Ultimo MessageHeader: " + messageheader + "\r\n", "INFO");
            }

            if (dgVitaAcc.Columns[e.ColumnIndex].Name.ToLower() == "errore")
            {
                var r = dgVitaAcc.SelectedCells[0].RowIndex;
                if (jsonReference.Data[dataInizioPeriodoCorrenteStr].IsInError)
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(jsonReference.Data[dataInizioPeriodoCorrenteStr].ErrorDescription, "Errore");
            }

            if (dgVitaAcc.Columns[e.ColumnIndex].Name.ToLower() == "xml")
            {
                var xml = string.Empty;
                if (!jsonReference.Data[dataInizioPeriodoCorrenteStr].IsInError)
                {
                    // With no error stored, the XML shown is the first bundle serialised. With an
                    // error, it is the Base64 field the server returned, shown after a warning.
                    xml = new Hl7.Fhir.Serialization.FhirXmlSerializer().SerializeToString(this.bundles[0], Hl7.Fhir.Rest.SummaryType.False);
                }
                else
                {
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Attenzione! Verrà visualizzato il contenuto del campo valueBase64Binary restituito dal server.");
                    xml = jsonReference.Data[dataInizioPeriodoCorrenteStr].ErrorValueBase64;
                }

                var f = new Form();
                var b = new TextBox();
                b.Dock = DockStyle.Fill;
                b.ScrollBars = ScrollBars.Both;
                b.Multiline = true;

                b.Text = System.Xml.Linq.XDocument.Parse(xml).ToString();
                f.WindowState = FormWindowState.Maximized;
                f.Controls.Add(b);
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Gives a cell a tomato background when its row's "Stato" value is "Da correggere". Header
        /// rows, and grids without a "Stato" column, are left alone.
        /// </summary>
        private void dgVitaAcc_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || !dgVitaAcc.Columns.Contains("Stato"))
                {
                    return;
                }
                var row = dgVitaAcc.Rows[e.RowIndex].Cells["Stato"].Value;
                if (((string)row) == "Da correggere")
                {
                    e.CellStyle.BackColor = Color.Tomato;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stops the grid from throwing on value conversion or formatting errors, so such cells are
        /// shown without a dialog.
        /// </summary>
        private void dgVitaAcc_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        /// <summary>
        /// Patient-row actions chosen by column name. The row is taken from the first selected
        /// cell. Any exception is logged, and no message is shown.
        /// </summary>
        private void dgVitaPaz_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Available only in the view of data already sent. On confirmation, the local
                // patient found by the row's fiscal code gets "CarePlan/" plus the clicked id
                // stored as its resource id for the period.
                if (dgVitaPaz.Columns[e.ColumnIndex].Name.ToLower() == "id" && chkOnlyOnline.Checked)
                {
                    if (TopMostMessageBox.Show(@"Impostare come id del periodo corrente?", "Imposta id", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        var r = dgVitaPaz.SelectedCells[0].RowIndex;
                        var patientObj = dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("PatientId");
                        var searchId = dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("CodiceFiscale");
                        var dataInizioPeriodoCorrente = dpDataDa.Value;
                        var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
                        var cf = (string)searchId.GetValue(dgVitaPaz.Rows[r].DataBoundItem);
                        var mwPatient = this.flussiDataRepository.GetPatient(cf);
                        var jsonreferences = this.flussiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr, mwPatient.IdMw);
                        jsonreferences.Data[dataInizioPeriodoCorrenteStr].ResourceId = "CarePlan/" + dgVitaPaz.SelectedCells[0].Value?.ToString();
                        this.flussiDataRepository.SetReferences(mwPatient.IdMw, jsonreferences);
                    }
                }
                // Shows the bundle's CarePlan FullUrl and the last MessageHeader recorded for this
                // patient and period.
                if (dgVitaPaz.Columns[e.ColumnIndex].Name.ToLower() == "info")
                {
                    var r = dgVitaPaz.SelectedCells[0].RowIndex;

                    var patientObj = dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("PatientId");
                    var dataInizioPeriodoCorrente = dpDataDa.Value;
                    var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();

                    var id = new IdMwPatient((string)patientObj.GetValue(dgVitaPaz.Rows[r].DataBoundItem));
                    JsonReference jsonreferences = this.flussiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr, id);
                    string bundleUrl = (string)dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("BundleUrl").GetValue(dgVitaPaz.Rows[r].DataBoundItem);
                    var index = this.bundles.FindIndex(b => b.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).FullUrl == bundleUrl);
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Flusso ACN: " + bundleUrl + "\r\n-----------------------------------------" + "\r\nUltimo MessageHeader: " + jsonreferences.Data[dataInizioPeriodoCorrenteStr].MessageHeader + "\r\n", "INFO");
                }

                // Finds the row's bundle by matching the CarePlan FullUrl, serialises it to FHIR
                // XML, and shows it in a maximised modal text window. If the patient is in error,
                // the server's Base64 field is shown after a warning instead.
                if (dgVitaPaz.Columns[e.ColumnIndex].Name.ToLower() == "xml")
                {
                    var dataInizioPeriodoCorrente = dpDataDa.Value;
                    var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
                    var r = dgVitaPaz.SelectedCells[0].RowIndex;
                    var id = new IdMwPatient((string)dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("PatientId").GetValue(dgVitaPaz.Rows[r].DataBoundItem));
                    var jsonreferences = this.flussiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr, id);
                    var xml = string.Empty;
                    if (!jsonreferences.Data[dataInizioPeriodoCorrenteStr].IsInError)
                    {
                        var bundleUrl = (string)dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("BundleUrl").GetValue(dgVitaPaz.Rows[r].DataBoundItem);
                        var b = this.bundles.Find(b1 => b1.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).FullUrl == bundleUrl);
                        xml = new Hl7.Fhir.Serialization.FhirXmlSerializer().SerializeToString(b, Hl7.Fhir.Rest.SummaryType.False);
                    }
                    else
                    {
                        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Attenzione! Verrà visualizzato il contenuto del campo valueBase64Binary restituito dal server.");
                        xml = jsonreferences.Data[dataInizioPeriodoCorrenteStr].ErrorValueBase64;
                    }
                    var f = new Form();
                    var tb = new TextBox();
                    tb.Dock = DockStyle.Fill;
                    tb.ScrollBars = ScrollBars.Both;
                    tb.Multiline = true;
                    tb.Text = System.Xml.Linq.XDocument.Parse(xml).ToString();
                    f.WindowState = FormWindowState.Maximized;
                    f.Controls.Add(tb);
                    f.ShowDialog();
                }

                // Shows the stored error description only for rows whose InErrore flag is true.
                if (dgVitaPaz.Columns[e.ColumnIndex].Name.ToLower() == "errore")
                {
                    var r = dgVitaPaz.SelectedCells[0].RowIndex;
                    var iserr = dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("InErrore").GetValue(dgVitaPaz.Rows[r].DataBoundItem);
                    if ((bool)iserr)
                    {
                        var r1 = dgVitaPaz.SelectedCells[0].RowIndex;
                        var patientObj = dgVitaPaz.Rows[r1].DataBoundItem.GetType().GetProperty("PatientId");
                        var dataInizioPeriodoCorrente = dpDataDa.Value;
                        var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
                        var id = new IdMwPatient((string)patientObj.GetValue(dgVitaPaz.Rows[r1].DataBoundItem));
                        var jsonreferences = this.flussiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr, id);
                        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(jsonreferences.Data[dataInizioPeriodoCorrenteStr].ErrorDescription, "Dettaglio Errore");

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Only the name column (index 1) is coloured. Its background turns tomato when the bound
        /// row's InErrore is true. The value is read by reflection from the bound FlussiAcnView,
        /// and any failure leaves the default style.
        /// </summary>
        private void dgVitaPaz_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex != 1)
                {
                    return;
                }

                var row = dgVitaPaz.Rows[e.RowIndex];
                var datasource = row.DataBoundItem.GetType().GetProperty("InErrore").GetValue(row.DataBoundItem);
                if ((bool)datasource)
                {
                    e.CellStyle.BackColor = Color.Tomato;
                }
            }
            catch (Exception)
            {
            }
        }

        private void dgVitaPaz_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        /// <summary>
        /// Every patient row gets the same context menu, which holds the delete-on-server action.
        /// </summary>
        private void dgVitaPaz_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            e.ContextMenuStrip = this.mnuGridRow;
        }

        /// <summary>
        /// Rebuilds the detail grid from the CarePlan of the selected patient row. The bundle is
        /// matched through BundleUrl, and a missing bundle, missing plan or plan with no activities
        /// is logged and leaves the detail list empty.
        /// </summary>
        private void dgVitaPaz_SelectionChanged(object sender, EventArgs e)
        {
            if (dgVitaPaz.SelectedCells.Count == 0)
                return;
            sourceDetail.Clear();
            var r = dgVitaPaz.SelectedCells[0].RowIndex;
            var bundleUrl = (string)dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("BundleUrl").GetValue(dgVitaPaz.Rows[r].DataBoundItem);
            var b = bundles.Find(b1 => b1.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan))?.FullUrl == bundleUrl);
            var c = (CarePlan)b?.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan))?.Resource;
            if (b == null || c == null || c.Activity.Count == 0)
            {
                Logger.Error("Empty CarePlan");
                return;
            }
            // Activities are grouped by their category text: "observation" for admissions,
            // "encounter" for accesses and visits, "procedure" for PPIP, "drug" for vaccines and
            // "other" for indicators. Activities with any other text are not shown.
            List<CarePlan.ActivityComponent> ricoveri = c.Activity.FindAll(ric => ric.Detail.Category.Text == "observation");
            List<CarePlan.ActivityComponent> accessiEDomiciliari = c.Activity.FindAll(ric => ric.Detail.Category.Text == "encounter");
            List<CarePlan.ActivityComponent> ppipEPSV = c.Activity.FindAll(ric => ric.Detail.Category.Text == "procedure");
            List<CarePlan.ActivityComponent> vaccini = c.Activity.FindAll(ric => ric.Detail.Category.Text == "drug");
            List<CarePlan.ActivityComponent> pattiAz = c.Activity.FindAll(ric => ric.Detail.Category.Text == "other");

            foreach (CarePlan.ActivityComponent ric in ricoveri)
            {
                try
                {
                    // Admission rows take their date from the Period start and need a second
                    // coding for the type. An item missing either is logged and skipped, while the
                    // other items are still shown.
                    var dstl = DateTime.Parse(((Period)ric.Detail.Scheduled).StartElement.ToString());
                    var dstls = dstl.ToString("dd/MM/yyyy");
                    sourceDetail.Add(new Tuple<Image, string, string, string, string, string, bool, string>
                    (imageList1.Images[5], dstls,
                        "Ricovero", "Ragione associata al ricovero: " + (ric.Detail.Code.Coding[0].Display + "; Tipologia: " + ric.Detail.Code.Coding[1].Display),
                        ric.Detail.ReasonCode[0].Coding[0].Display,
                        ric.Detail.Description,
                        (bool)ric.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault(), ric.Detail.Status == CarePlan.CarePlanActivityStatus.OnHold ? "Da correggere" : "")
                        );
                }
                catch (Exception ex)
                {
                    Logger.Error("DataGrid Detail Error - Ricoveri - + " + ex);
                }
            }
            foreach (CarePlan.ActivityComponent ric in accessiEDomiciliari)
            {
                try
                {
                    int imgIndex = 6;
                    var tipoAccesso = GetTipoAccesso(ric, ref imgIndex);
                    // Accesses without a Timing schedule are skipped. Otherwise the first event is
                    // converted to local time and shown with hours and minutes.
                    if (ric.Detail.Scheduled.GetType() != typeof(Timing))
                        continue;
                    var dstl = ((Timing)ric.Detail.Scheduled).EventElement[0].ToDateTimeOffset().LocalDateTime;
                    var dstls = dstl.ToString("dd/MM/yyyy HH:mm");
                    sourceDetail.Add(new Tuple<Image, string, string, string, string, string, bool, string>
                    (imageList1.Images[imgIndex], dstls,
                        tipoAccesso, ric.Detail.Code.Coding[0].Display + (ric.Detail.Code.Coding.Count > 1 ? " (" + ric.Detail.Code.Coding[1].Display + ")" : ""),
                        ric.Detail.ReasonCode.Count > 0 ? ric.Detail.ReasonCode[0].Coding[0].Display : "",
                        ric.Detail.Description,
                        (bool)ric.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault(), ric.Detail.Status == CarePlan.CarePlanActivityStatus.OnHold ? "Da correggere" : "")
                        );
                }
                catch (Exception ex)
                {
                    Logger.Error("DataGrid Detail Error - Accessi - + " + ex);
                }
            }
            foreach (CarePlan.ActivityComponent ric in ppipEPSV)
            {
                try
                {
                    // PPIP activities follow the same rules as accesses, using image index 7 and
                    // the fixed type "PPIP".
                    if (ric.Detail.Scheduled.GetType() != typeof(Timing))
                        continue;
                    var dstl = ((Timing)ric.Detail.Scheduled).EventElement[0].ToDateTimeOffset().LocalDateTime;
                    var dstls = dstl.ToString("dd/MM/yyyy HH:mm");
                    sourceDetail.Add(new Tuple<Image, string, string, string, string, string, bool, string>
                    (imageList1.Images[7], dstls,
                        "PPIP", ric.Detail.Code.Coding[0].Display + (ric.Detail.Code.Coding.Count > 1 ? " (" + ric.Detail.Code.Coding[1].Display + ")" : ""),
                        ric.Detail.ReasonCode.Count > 0 ? ric.Detail.ReasonCode[0].Coding[0].Display : "",
                        ric.Detail.Description,
                        (bool)ric.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault(), ric.Detail.Status == CarePlan.CarePlanActivityStatus.OnHold ? "Da correggere" : "")
                        );
                }
                catch (Exception ex)
                {
                    Logger.Error("DataGrid Detail Error - PPIP - + " + ex);
                }
            }
            foreach (CarePlan.ActivityComponent ric in vaccini)
            {
                try
                {
                    string sdstl = string.Empty;
                    string outcome = string.Empty;
                    try
                    {
                        // The vaccination date comes from the bundle's Immunization entry whose
                        // FullUrl equals the activity's first outcome reference. If no such entry
                        // exists, the date stays empty and the row is still added.
                        var dstl = ((Immunization)b.Entry.Find(en => en.Resource.GetType() == typeof(Immunization) && en.FullUrl == ric.OutcomeReference[0].Reference).Resource).DateElement.ToDateTimeOffset().DateTime;
                        dstl = dstl.Date;
                        sdstl = dstl.ToString("dd/MM/yyyy");
                    }
                    catch (Exception)
                    {
                    }

                    sourceDetail.Add(new Tuple<Image, string, string, string, string, string, bool, string>
                    (imageList1.Images[10], sdstl,
                        "Vaccino", ric.Detail.Code.Coding[0].Display + (ric.Detail.Code.Coding.Count > 1 ? " (" + ric.Detail.Code.Coding[1].Display + ")" : ""),
                        ric.Detail.ReasonCode.Count > 0 ? ric.Detail.ReasonCode[0].Coding[0].Display : "",
                        ric.Detail.Description,
                        (bool)ric.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault(), ric.Detail.Status == CarePlan.CarePlanActivityStatus.OnHold ? "Da correggere" : "")
                        );
                }
                catch (Exception ex)
                {
                    Logger.Error("DataGrid Detail Error - Vaccini - + " + ex);
                }
            }

            foreach (CarePlan.ActivityComponent ric in pattiAz)
            {
                var sdstl = string.Empty;
                var valore = string.Empty;
                var um = string.Empty;
                try
                {
                    // An indicator value is read from the Observation its outcome reference points
                    // to. Quantity and Range values carry a unit. Any type not checked above is
                    // cast as a Ratio. Failures leave empty strings, and unlike the other groups
                    // the row is always added.
                    var obs = (Observation)b.Entry.Find(en => en.Resource.GetType() == typeof(Observation) && en.FullUrl == ric.OutcomeReference[0].Reference).Resource;

                    var d = obs.Effective;
                    if (d != null)
                    {
                        var date = ((FhirDateTime)d).ToDateTimeOffset().DateTime;
                        date = date.Date;
                        sdstl = date.ToString("dd/MM/yyyy");
                    }

                    var valuetype = obs.Value;
                    if (valuetype is SimpleQuantity)
                    {
                        valore = ((Quantity)((SimpleQuantity)valuetype)).Value.ToString();
                        um = ((Quantity)((SimpleQuantity)valuetype)).Unit;
                    }
                    else if (valuetype is FhirString)
                    {
                        valore = ((FhirString)valuetype).Value;
                    }
                    else if (valuetype is Range)
                    {
                        valore = ((Range)valuetype).Low.Value.ToString() + "/" + ((Range)valuetype).High.Value.ToString();
                        um = ((Range)valuetype).Low.Unit;
                    }
                    else
                    {
                        valore = ((Ratio)valuetype).Numerator.Value.ToString() + " / " + ((Ratio)valuetype).Denominator.Value.ToString();
                    }
                }
                catch (Exception)
                {
                }

                sourceDetail.Add(new Tuple<Image, string, string, string, string, string, bool, string>
                    (imageList1.Images[15], sdstl,
                      "Patti Aziendali", ric.Detail.Description,
                        "",
                        valore + " " + um,
                        (bool)ric.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault(), ric.Detail.Status == CarePlan.CarePlanActivityStatus.OnHold ? "Da correggere" : "")
                        );
            }
            ColumnsResize();
        }

        /// <summary>
        /// Deletes the selected patient's flow on the server and, on success, clears the local
        /// references for the period. On any failure, the user can choose to clear only the local
        /// references. The bundle is changed in place in bundles before the request is sent.
        /// </summary>
        private void eliminaIlFlussoSulServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var r = dgVitaPaz.SelectedCells[0].RowIndex;
            if (TopMostMessageBox.Show(string.Format("Eliminare il flusso ACN per il paziente {0}?", dgVitaPaz.Rows[r].Cells[1].Value), "Elimina", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                var id = new IdMwPatient((string)dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("PatientId").GetValue(dgVitaPaz.Rows[r].DataBoundItem));
                var bundleUrl = (string)dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("BundleUrl").GetValue(dgVitaPaz.Rows[r].DataBoundItem);
                var b = bundles.Find(b1 => b1.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).FullUrl == bundleUrl);
                // Only the MessageHeader and CarePlan entries are kept, so the delete request
                // carries nothing but those and the linked resources added next.
                b.Entry = b.Entry.FindAll(en => en.Resource.GetType() == typeof(MessageHeader) || en.Resource.GetType() == typeof(CarePlan));
                var dataInizioPeriodoCorrente = dpDataDa.Value;
                var dataInizioPeriodoCorrenteStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
                var jsonref = flussiDataRepository.GetReferences(dataInizioPeriodoCorrenteStr, id);
                try
                {
                    CarePlan carePlanToBeDeleted = (CarePlan)b.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource;
                    // This must come before the CarePlan is replaced: the linked resources are
                    // found through the activities of the local plan. The server copy is then read
                    // using the resource id stored for the period.
                    EliminaRisorseCollegateAlCarePlan(carePlanToBeDeleted, b, id);
                    b.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource = (Resource)flussiACN.fhirService.Read<CarePlan>(jsonref.Data[dataInizioPeriodoCorrenteStr].ResourceId);
                    var result = flussiACN.fhirService.DeleteCarePlan(b);

                    if (result is Bundle)
                    {
                        jsonref.Data[dataInizioPeriodoCorrenteStr].IsInQueue = false;
                        jsonref.Data[dataInizioPeriodoCorrenteStr].IsInError = false;
                        jsonref.Data[dataInizioPeriodoCorrenteStr].ResourceId = "";

                        // After a successful delete, indicator codes belonging to returned
                        // Observation entries are removed from the period's PattiAziendali map.
                        // The references are then saved, and the list is reloaded without sync and
                        // without a message.
                        var obs = ((Bundle)result).Entry.FindAll(entry => entry.Response.Location.Contains("Observation"));
                        foreach (var item in obs)
                        {
                            if (jsonref.Data[dataInizioPeriodoCorrenteStr].PattiAziendali != null && jsonref.Data[dataInizioPeriodoCorrenteStr].PattiAziendali.ContainsKey(((Observation)item.Resource).Code.Coding[0].Code))
                            {
                                jsonref.Data[dataInizioPeriodoCorrenteStr].PattiAziendali.Remove(((Observation)item.Resource).Code.Coding[0].Code);
                            }
                        }

                        flussiDataRepository.SetReferences(id, jsonref);

                        Estrai(false, false);
                    }
                    else
                    {
                        // A result that is not a Bundle is treated as a failure and goes to the
                        // catch, which offers the local-only cleanup.
                        throw new Exception();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    if (TopMostMessageBox.Show("Errore nella cancellazione del flusso ACN, elimanare solo il flusso locale", "Flussi ACN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        jsonref.Data[dataInizioPeriodoCorrenteStr].IsInQueue = false;
                        jsonref.Data[dataInizioPeriodoCorrenteStr].IsInError = false;
                        jsonref.Data[dataInizioPeriodoCorrenteStr].ResourceId = "";

                        flussiDataRepository.SetReferences(id, jsonref);
                    }
                }
            }
        }

        /// <summary>
        /// Adds PUT entries to the delete bundle that withdraw the resources linked to the plan.
        /// Vaccines that have a server reference are read and set to EnteredInError. Indicators are
        /// read and set to Cancelled. Each item has its own silent catch, so one failure does not
        /// stop the others.
        /// </summary>
        private void EliminaRisorseCollegateAlCarePlan(CarePlan carePlanToBeDeleted, Bundle bundle, IdMwPatient mwPatientId)
        {
            var carePlanVaccini = carePlanToBeDeleted.Activity.Where(cp => cp.Detail.Category.Text == "drug");
            foreach (var vaccino in carePlanVaccini)
            {
                try
                {
                    // An outcome reference that is still a "urn:uuid" placeholder was never stored
                    // on the server, so there is nothing to withdraw.
                    if (vaccino.OutcomeReference.FirstOrDefault().Reference.StartsWith("urn:uuid:"))
                        continue;
                    var immunization = (Immunization)flussiACN.fhirService.Read<Immunization>(vaccino.OutcomeReference.FirstOrDefault().Reference);
                    immunization.Status = Immunization.ImmunizationStatusCodes.EnteredInError;
                    bundle.Entry.Add(new Bundle.EntryComponent()
                    {
                        FullUrl = vaccino.OutcomeReference.FirstOrDefault().Reference,
                        Resource = immunization,
                        Request = new Bundle.RequestComponent()
                        {
                            Method = Bundle.HTTPVerb.PUT,
                            Url = flussiACN.fhirService.BaseUrl + "/" + vaccino.OutcomeReference.FirstOrDefault().Reference
                        }
                    });

                    IVaccinoAdapter<Vaccino> vaccAdap = new VaccinoAdapter(_connectionParams);
                    // The local vaccination id comes from the string annotation of the current
                    // "vaccino" activity.
                    var itemAnnotation = (string)vaccino.Detail.Annotations(typeof(string)).FirstOrDefault();
                    var vaccinoConInfoAdd = vaccAdap.GetVaccinoByID(itemAnnotation, mwPatientId.IdStr);
                    // Rewrites the local additional vaccine data. The values are kept, except that
                    // an empty string is passed in one slot and the first reason is cut at its
                    // first '|'. Boolean flags are passed as "1" or "0".
                    var motivo = vaccinoConInfoAdd.MotivoVaccinazione.Count > 0 ? vaccinoConInfoAdd.MotivoVaccinazione[0].Split('|')[0] : "";
                    vaccAdap.SetInformazioniAggiuntiveVaccino(mwPatientId.IdStr, itemAnnotation, vaccinoConInfoAdd.SitoInoculo, vaccinoConInfoAdd.ViaDiSomministrazione, vaccinoConInfoAdd.CampagnaVaccinale.GetValueOrDefault() ? "1" : "0", vaccinoConInfoAdd.PercorsoVaccinale.GetValueOrDefault() ? "1" : "0", "", motivo, vaccinoConInfoAdd.CodicePip, vaccinoConInfoAdd.CodiceIstatLuogoVaccinazione, vaccinoConInfoAdd.CodiceDistrettoLuogoVaccinazione, vaccinoConInfoAdd.Oscurato.GetValueOrDefault());
                }
                catch (Exception) { }
            }

            var carePlanInformazioniAggiuntive = carePlanToBeDeleted.Activity.Where(cp => cp.Detail.Category.Text == "other");
            foreach (var infAdd in carePlanInformazioniAggiuntive)
            {
                try
                {
                    var observation = (Observation)flussiACN.fhirService.Read<Observation>(infAdd.OutcomeReference.FirstOrDefault().Reference);
                    observation.Status = ObservationStatus.Cancelled;

                    bundle.Entry.Add(new Bundle.EntryComponent()
                    {
                        FullUrl = infAdd.OutcomeReference.FirstOrDefault().Reference,
                        Resource = observation,
                        Request = new Bundle.RequestComponent()
                        {
                            Method = Bundle.HTTPVerb.PUT,
                            Url = flussiACN.fhirService.BaseUrl + "/" + infAdd.OutcomeReference.FirstOrDefault().Reference
                        }
                    });
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Main extraction flow, as async void called from several handlers. In order, it resets
        /// the grids and suspends binding, optionally syncs, runs the extraction task for the
        /// current tab, builds the rows, and optionally reports the outcome. Exceptions from the
        /// task, such as NoResultsException from the online search, reach the catches here, and in
        /// that case no rows are built.
        /// </summary>
        private async void Estrai(bool withOnlinesync, bool displayMessage)
        {
            lblTime.Text = "";
            Stopwatch watch = Stopwatch.StartNew();
            bool isFlussoAcn = (tabDati.SelectedTab == tabDati.TabPages[0]) ? true : false;
            dgVitaAcc.Rows.Clear();
            dgVitaPaz.Rows.Clear();
            source.SuspendBinding();
            sourceDetail.SuspendBinding();
            source.Clear();
            sourceDetail.Clear();
            lblTotali.Text = "Estrazione in corso...";
            if (bundles != null)
                bundles.Clear();
            // The consultation-only mode never syncs, even when the caller asks for it.
            if (soloConsultazione == true)
                withOnlinesync = false;
            cts = new CancellationTokenSource();

            try
            {
                WorkInProgress(true);
                // Yielding here lets the UI paint the in-progress panel before the synchronous
                // sync steps below occupy the UI thread.
                await Task.Delay(500);
                if (withOnlinesync)
                {
                    // The identifier refresh runs once per form and never in consultation-only
                    // mode. The external extractor runs on every synced extraction.
                    if (!mpiUpdated && !soloConsultazione)
                        UpdateIdMpi();
                    CallMilleGPG();
                }
                if (isFlussoAcn)
                {
                    await EstrazioneDatiFlussiAcnAsync(withOnlinesync);
                    bw_RunWorkerCompleted();
                }
                else
                {
                    await EstrazioneDatiPattiAziendali();
                    bw_RunWorkerCompletedPatti();
                }
                if (displayMessage)
                {
                    // Errors take priority. Otherwise, on the ACN tab success means no row is
                    // still "Da Inviare", and on the indicator tab it means the send button ended
                    // up disabled. Any other outcome asks the user to extract and send again.
                    if(sendedWithErrors)
                        TopMostMessageBox.Show("ATTENZIONE: si sono verificati degli errori nella fase di invio, verificare il dettaglio nella colonna Errore",
                            "Errori",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    else if(isFlussoAcn ? ((List<FlussiAcnView>) source.DataSource).Count(c => c.Stato == "Da Inviare")==0 : !btnOk.Enabled)
                        TopMostMessageBox.Show("Invio eseguito con successo");
                    else
                        TopMostMessageBox.Show("Attenzione! Risultano ancora dei flussi da inviare, rieffettuare estrazione ed invio.");
                    sendedWithErrors = false;
                }
            }
            catch (NoResultsException)
            {
                TopMostMessageBox.Show(@"Nessun risultato.", @"Estrazione online.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (FhirOperationException foe)
            {
                Logger.Error(foe);
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show("Estrazione Flussi non riuscita.\r\n" + ex.Message, "Estrazione fallita.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex);
            }
            finally
            {
                try
                {
                    WorkInProgress(false);
                    watch.Stop();
                    Logger.Info($"\r\nEstrazione: {watch.Elapsed.ToString(@"mm\:ss\:fff")}");
                    lblTime.Text = watch.Elapsed.ToString(@"mm\:ss\:fff");
                    lblTotali.Text = "Totale Pazienti: " + (bundles == null ? "0" : bundles.Count().ToString());

                    // Forced resend enables sending after every extraction, unless
                    // consultation-only mode is also on. Each step here is best-effort: an
                    // exception silently skips the lines after it, such as the print button
                    // update.
                    if (settings != null && settings.ForzaReinvioDiTutto)
                    {
                        btnOk.Enabled = true;
                    }
                    if (settings != null && settings.ForzaReinvioDiTutto == true && soloConsultazione == true)
                    {
                        btnOk.Enabled = false;
                    }

                    btnStampa.Enabled = bundles.Count > 0;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Prepares and starts the external extraction for the practitioner's ASL and the picker's
        /// month. The ASL code saved in the user option "codice_asl_pre_accorpamento" is preferred
        /// over the current one. Every failure, including a missing COM registration, is ignored.
        /// </summary>
        private void CallMilleGPG()
        {
            List<user_opzioni> rows = flussiDataRepository.storage.GetGenericUserOpzioni(practitioner.IdMw.IdStr, "opzione = 'codice_asl_pre_accorpamento'");
            string codiceAsl = rows != null && rows.Count() > 0 ? rows[0].valore : "";
            if (string.IsNullOrEmpty(codiceAsl))
            {
                codiceAsl = practitioner.CodiceAsl;
            }

            var gpg_object = "GPGExtractor.Application";
            var gpgServer = "MW13.39.028";
            var gpgUser = "GPGUSER";
            var gpgUsername = practitioner.Username.ToUpper();
            var gpgPassword = practitioner.Password.ToLower();
            // The JSON built here puts "050" in front of the ASL code and gives the month without
            // padding. For example, ASL code "12" and picker month 3 give "code": "05012" and
            // "month": 3.
            var gpgData = "{ \"code\": \"050" + codiceAsl + "\", \"year\": " + dpDataDa.Value.Year.ToString() + ", \"month\": " + dpDataDa.Value.Month.ToString() + " }";

            try
            {
                // The two output folders are relative to the current working directory and are
                // created when missing.
                if (!Directory.Exists("GPG\\ACN"))
                    Directory.CreateDirectory("GPG\\ACN");

                if (!Directory.Exists("GPG\\PA"))
                    Directory.CreateDirectory("GPG\\PA");

                // The COM object is created from its ProgID and called through dynamic late
                // binding. It receives the practitioner's username upper-cased and password
                // lower-cased.
                dynamic ws1 = Activator.CreateInstance(Type.GetTypeFromProgID(gpg_object));
                ws1.Extract(gpgServer, gpgUser, gpgUsername, gpgPassword, gpgData);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can be put inside a quoted SQL literal. For
        /// example, ab'c becomes ab''c. null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Copies each patient's regional identifier into local storage. Every Patient returned by
        /// GetMyPatients is matched to local patients by fiscal code. Each match gets its
        /// "identificativo_privato"/"VENETO" row in cart_virtual inserted or updated. A patient
        /// missing either identifier throws, and the outer catch stops the rest of the loop.
        /// </summary>
        private void UpdateIdMpi()
        {
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                var enpointAddress = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_GetMyPatients_url", practitioner.CodiceRegione);
                var patientListBundle = flussiACN.fhirService.GetMyPatients(practitioner.CodiceFiscale, enpointAddress);
                watch.Stop();
                var elapsedGetmypt = watch.Elapsed;
                watch.Restart();
                using (MilleDbStorage storage = new MilleDbStorage(_connectionParams))
                {
                    // The provider factory must be stored before the first CreateConnection call
                    // below.
                    _providerFactory = storage.ProviderFactory;
                    foreach (Bundle.EntryComponent entry in patientListBundle.Entry)
                    {
                        string cf = ((Patient)entry.Resource).Identifier.Find(p => p.System == "urn:oid:2.16.840.1.113883.2.9.4.3.2").Value;
                        string ass = ((Patient)entry.Resource).Identifier.Find(p => p.System == "urn:oid:2.16.840.1.113883.2.9.2.50.4.1.2").Value;

                        using (var connection = this.CreateConnection())
                        {
                            using (var command = connection.CreateCommand())
                            {
                                command.CommandText = "select codice from pazienti where codice_fiscale = '" + EscapeSql(cf) + "'";
                                using (var reader = command.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        var paziente = reader[0].ToString();
                                        if (paziente != null)
                                        {
                                            // ScalarExecute returning null means no row exists
                                            // yet, so one is inserted with a new six-character uid
                                            // as rowid. Otherwise the existing value is
                                            // overwritten.
                                            if (storage.ScalarExecute("select * from cart_virtual where virtual_id = 'identificativo_privato' and virtual_sub_id = 'VENETO' and codice = '" + EscapeSql(paziente) + "'") == null)
                                            {
                                                storage.SqlExecute("INSERT INTO cart_virtual (codice, rowid, userid, virtual_id, virtual_sub_id, item_id, valore) VALUES ('" + EscapeSql(paziente) + "', '" + MilleBridgeUtility.getUid6() + "', '" + EscapeSql(practitioner.IdMw.IdStr) + "', 'identificativo_privato', 'VENETO', 'identificativo', '" + EscapeSql(ass) + "');");
                                            }
                                            else
                                            {
                                                storage.SqlExecute("UPDATE cart_virtual SET valore='" + EscapeSql(ass) + "' WHERE virtual_id = 'identificativo_privato' and virtual_sub_id = 'VENETO' and codice = '" + EscapeSql(paziente) + "'");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    var elapsedUpdateMpi = watch.Elapsed;
                    // Logs how long the download took, how many patients came back, and how long
                    // the local update took.
                    Logger.Debug(string.Format("\r\nGetMyPatients: {0} \r\nUpdate MPI ({1} pazienti): {2}", elapsedGetmypt.ToString(@"mm\:ss\:fff"), patientListBundle.Entry.Count, elapsedUpdateMpi.ToString(@"mm\:ss\:fff")));
                    watch.Reset();
                }
                mpiUpdated = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs the given SQL on a new connection from CreateConnection and returns the reader.
        /// Exceptions propagate to the caller. Like CreateConnection, it needs UpdateIdMpi to have
        /// set the provider factory.
        /// </summary>
        public DbDataReader SqlReader(string sql)
        {
            DbDataReader reader = null;
            try
            {
                using (var connection = this.CreateConnection())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        reader = command.ExecuteReader();
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return reader;
        }

        /// <summary>
        /// Opens a new connection from the stored provider factory. The caller owns it and must
        /// dispose it.
        /// </summary>
        protected internal DbConnection CreateConnection()
        {
            DbConnection cnn = _providerFactory.CreateConnection();
            cnn.ConnectionString = _connectionParams.ConnectionString();
            cnn.Open();
            return cnn;
        }

        /// <summary>
        /// Runs the ACN extraction on the thread pool. The period starts on day 1 and ends on the
        /// last day of the month; for a 30-day month the end is day 30. LoadData receives
        /// idPatient, where null means all patients. The token from the fresh cancellation source
        /// goes only to the local GetBundleList.
        /// </summary>
        private async Task EstrazioneDatiFlussiAcnAsync(bool onlinesync)
        {
            cts = new System.Threading.CancellationTokenSource();
            var token = cts.Token;
            await Task.Run(() =>
            {
                var dataInizioPeriodoCorrente = new DateTime(dpDataDa.Value.Year, dpDataDa.Value.Month, 1);
                var dataFinePeriodoCorrente = dataInizioPeriodoCorrente.AddMonths(1).AddDays(-1);
                flussiACN.LoadData(idPatient, dataInizioPeriodoCorrente);

                // With the view of sent data off, bundles are built from local data, and
                // onlinesync is passed through. With it on, GetOnlineBundleList replaces bundles
                // with search results.
                if (!chkOnlyOnline.Checked)
                    bundles = flussiACN.GetBundleList(true, onlinesync, token);
                else
                    GetOnlineBundleList(dataInizioPeriodoCorrente, dataFinePeriodoCorrente);
            });
        }

        /// <summary>
        /// Same flow for indicators. The local build always passes false and true to GetBundleList,
        /// whatever sync option Estrai was given.
        /// </summary>
        private async Task EstrazioneDatiPattiAziendali()
        {
            cts = new System.Threading.CancellationTokenSource();
            var token = cts.Token;
            await Task.Run(() =>
            {
                var dataInizioPeriodoCorrente = new DateTime(dpDataDa.Value.Year, dpDataDa.Value.Month, 1);
                var dataFinePeriodoCorrente = dataInizioPeriodoCorrente.AddMonths(1).AddDays(-1);
                pattiAziendali.LoadData(idPatient, dataInizioPeriodoCorrente);

                if (!chkOnlyOnline.Checked)
                    bundles = pattiAziendali.GetBundleList(false, true, token);
                else
                    GetOnlineBundleListPatti(dataInizioPeriodoCorrente, dataFinePeriodoCorrente);
            });
        }

        /// <summary>
        /// Shift+F10 opens a modal PropertyGrid on the shared settings instance. Changes apply at
        /// once to both Flussi services and to the forced-resend logic. The form receives keys
        /// first because KeyPreview is on.
        /// </summary>
        private void frmFlussi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F10 && e.Modifiers == Keys.Shift)
            {
                Form f = new Form();
                f.Text = @"Flussi ACN Settings";
                var grid = new PropertyGrid();
                grid.SelectedObject = settings;
                grid.Dock = DockStyle.Fill;
                f.Controls.Add(grid);
                f.ShowDialog();
            }
        }

        private void frmFlussi_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Shows the stored integrated group practice (MGI) for the practitioner. The description
        /// comes from the Mgi list, and the raw code is shown when the code is not in the list.
        /// With none stored, the user is asked to choose one. If the constructor failed before the
        /// services were created, the exception is logged here.
        /// </summary>
        private void frmFlussi_Load(object sender, EventArgs e)
        {
            try
            {
                var jsonref = pattiAziendali.dataRepository.GetReferences("");
                Logger.Debug("Medicina di gruppo:" + jsonref.PractitionerMGI);
                if (!string.IsNullOrEmpty(jsonref.PractitionerMGI))
                {
                    var mgi = Mgi.MedicineDiGruppoIntegrata.Find(m => m.codice == jsonref.PractitionerMGI);
                    if (mgi != null && !string.IsNullOrEmpty(mgi.codice))
                    {
                        lblMgi.Text = mgi.descrizione;
                    }
                    else
                    {
                        lblMgi.Text = jsonref.PractitionerMGI;
                    }
                }
                else
                {
                    SelezionaMGI();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Fills bundles from the server. With a search id, a single CarePlan is read by id. With
        /// no patient filter, CarePlans are searched by performer fiscal code. With a patient
        /// filter, they are searched by that patient's fiscal code. The date parameters cover the
        /// period inclusively.
        /// </summary>
        private void GetOnlineBundleList(DateTime dataDa, DateTime dataA)
        {
            OperationOutcome err = null;
            Bundle b = new Bundle();
            if (!string.IsNullOrEmpty(txtSearchId.Text))
            {
                var resource = flussiACN.fhirService.Read<CarePlan>("CarePlan/" + txtSearchId.Text);
                // A null read returns without touching bundles, and Estrai has already cleared it,
                // so the grid stays empty. A returned OperationOutcome ends in an exception
                // without a message.
                if (resource != null)
                {
                    if (resource is CarePlan)
                    {
                        b = new Bundle()
                        {
                            Total = 1,
                            Entry = new List<Bundle.EntryComponent>()
                                    {new Bundle.EntryComponent(){ Resource = resource}}
                        };
                    }
                    if (resource is OperationOutcome)
                    {
                        ((OperationOutcome)resource).Issue.Find(iss =>
                                  iss.Severity == OperationOutcome.IssueSeverity.Fatal || iss.Severity == OperationOutcome.IssueSeverity.Error
                                  );
                        throw new Exception();
                    }
                }
                else
                    return;
            }
            else if (idPatient == null)
            {
                var searchUrlParamArr = new string[]{
                        "performer.identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + practitioner.CodiceFiscale,
                    "date=ge" + dataDa.ToString("yyyy-MM-dd"),
                    "date=le" + dataA.ToString("yyyy-MM-dd")};
                b = flussiACN.fhirService.Search<CarePlan>(searchUrlParamArr, out err);
            }
            else
            {
                var pat = pazAdap.GetPatientFromId(idPatient.IdStr);
                var searchUrlParamArr = new string[]{
                    "patient.identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + pat.CodiceFiscale, 
                    "date=ge" + dataDa.ToString("yyyy-MM-dd"),
                    "date=le" + dataA.ToString("yyyy-MM-dd")};
                b = flussiACN.fhirService.Search<CarePlan>(searchUrlParamArr, out err);
            }

            // A search error is passed to GenerateErrorFromOperationOutcome before any results are
            // used.
            if (err != null)
            {
                Flussi.GenerateErrorFromOperationOutcome(err);
            }

            // Each found entry gets its own bundle, so later code can treat every result as one
            // patient's bundle. When Total is zero, or the read gave no CarePlan,
            // NoResultsException is thrown.
            bundles = new List<Bundle>();
            if (b.Total > 0)
            {
                foreach (var entry in b.Entry)
                {
                    bundles.Add(new Bundle()
                    {
                        Entry = new List<Bundle.EntryComponent>()
                                    {entry}
                    });
                }
            }
            else
            {
                throw new NoResultsException();
            }
        }

        private void GetOnlineBundleListPatti(DateTime dataDa, DateTime dataA)
        {
            Bundle b = new Bundle();
            if (!string.IsNullOrEmpty(txtSearchId.Text))
            {
                var resource = pattiAziendali.fhirService.Read<Observation>("Observation/" + txtSearchId.Text);
                if (resource != null)
                {
                    if (resource is Observation)
                    {
                        b = new Bundle()
                        {
                            Total = 1,
                            Entry = new List<Bundle.EntryComponent>()
                                    {new Bundle.EntryComponent(){ Resource = resource}}
                        };
                    }
                    // The message for the exception is the first fatal or error issue's
                    // diagnostics, then its first coding's display, and "Servizi non disponibili"
                    // when both are empty.
                    if (resource is OperationOutcome)
                    {
                        var issue = ((OperationOutcome)resource).Issue.Find(iss =>
                                  iss.Severity == OperationOutcome.IssueSeverity.Fatal || iss.Severity == OperationOutcome.IssueSeverity.Error
                                  );
                        var diagnostics = issue.Diagnostics;
                        var details = issue.Details?.Coding?.FirstOrDefault()?.Display;
                        if(string.IsNullOrEmpty(diagnostics) && string.IsNullOrEmpty(details))
                        {
                            throw new Exception("Servizi non disponibili");
                        }

                        throw new Exception(!string.IsNullOrEmpty(diagnostics) ? diagnostics : details);
                    }
                }
                else
                    return;
            }
            else
            {
                OperationOutcome err = null;
                // When the DisservizioSuSearch setting is on, a fixed fiscal-code literal takes
                // the place of the practitioner's in the performer search.
                var searchUrlParamArr = new string[]{
                        "performer.identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + (settings.DisservizioSuSearch?"TSTTST00A01H501Z":practitioner.CodiceFiscale),
                    "date=ge" + dataDa.ToString("yyyy-MM-dd"),
                    "date=le" + dataA.ToString("yyyy-MM-dd")
                    };
                b = pattiAziendali.fhirService.Search<Observation>(searchUrlParamArr, out err);
                if (err != null)
                {
                    Flussi.GenerateErrorFromOperationOutcome(err);
                }
            }

            // Unlike the ACN search, every Observation goes into one bundle, which
            // bw_RunWorkerCompletedPatti walks entry by entry. An empty result throws
            // NoResultsException.
            bundles = new List<Bundle>();
            bundles.Add(new Bundle());
            if (b.Total > 0)
            {
                foreach (var entry in b.Entry)
                {
                    bundles[0].Entry.Add(entry);
                }
            }
            else
            {
                throw new NoResultsException();
            }
        }

        /// <summary>
        /// Sends the grid rows one by one in their displayed order. Each row runs in its own
        /// awaited Task.Run, so only one send is in progress at a time. A row's failure is recorded
        /// in the repository or logged, and the loop moves on to the next row.
        /// </summary>
        private async Task InviaFlussiACN(string dataInizioPeriodo, CancellationToken cts)
        {
            int current = 0;
            int total = this.dgVitaPaz.Rows.Count;

            foreach (DataGridViewRow row in dgVitaPaz.Rows)
            {
                await Task.Run(() =>
                {
                    current = current + 1;
                    try
                    {
                        if (InvokeRequired)
                        {
                            // The progress label shows "Invio current/total", for example "Invio
                            // 3/40". The label is updated through Invoke when the code runs on a
                            // worker thread, and label errors are ignored.
                            Invoke(new Action(() => lblTotali.Text = string.Format("Invio {0}/{1}", current, total)));
                        }
                        else
                        {
                            lblTotali.Text = string.Format("Invio {0}/{1}", current, total);
                        }
                        
                    }
                    catch(Exception)
                    {
                        
                    }

                    // Cancellation is checked once per row. The exception leaves the task, passes
                    // through the await, and reaches btnOk_Click's catch, which reports that the
                    // send was not completed and then reloads the list.
                    cts.ThrowIfCancellationRequested();
                    var r = row.Index;
                    var id = new IdMwPatient((string)dgVitaPaz.Rows[r].DataBoundItem.GetType().GetProperty("PatientId").GetValue(dgVitaPaz.Rows[r].DataBoundItem));
                    var bundleUrl = (string)row.DataBoundItem.GetType().GetProperty("BundleUrl").GetValue(row.DataBoundItem);
                    var bundle = this.bundles.Find(b => b.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).FullUrl == bundleUrl);
                    var carePlanEntry = bundle.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan));

                    bool daInviare = (bool)row.Cells["Da Inviare"].Value;
                    try
                    {
                        // Only rows ticked "Da Inviare" are sent, unless forced resend is on, in
                        // which case every row is sent.
                        if (daInviare || settings.ForzaReinvioDiTutto)
                        {
                            // The bundle is rebuilt from local data when the plan has no
                            // Practitioner contributor, or has one and the bundle also contains a
                            // Practitioner resource. The last argument of the rebuild is true
                            // while the stored practitioner resource is not yet a server
                            // reference. Otherwise the existing bundle is sent as it is.
                            if (((CarePlan)carePlanEntry.Resource).Contributor.FindIndex(pr => pr.Reference.StartsWith("Practitioner")) == -1 || ((CarePlan)carePlanEntry.Resource).Contributor.FindIndex(pr => pr.Reference.StartsWith("Practitioner")) >= 0 && bundle.Entry.FindIndex(b => b.Resource.GetType() == typeof(Practitioner)) >= 0)
                            {
                                System.Threading.Thread.Sleep(100);
                                this.flussiACN.SyncOnlyFirstPractitioner = true;
                                var jsonref = this.flussiDataRepository.GetReferences(dataInizioPeriodo, id);
                                this.flussiACN.UpdateOnlyFirstPractitioner = false;
                                bundle = this.flussiACN.GetBundleFlussi(id, jsonref, ((JsonReference)jsonref).PractitionerResource.StartsWith("Practitioner") ? false : true);
                            }
                            this.flussiACN.fhirService.SendBundleAndStoreId(bundle, id, this.idPractitioner, dataInizioPeriodo, this.flussiDataRepository);
                        }
                    }
                    catch (SendToQueueException)
                    {
                        // An unreachable service is stored as this fixed error for the patient and
                        // period. The reload then shows the row in red with the "Dettaglio errore"
                        // link.
                        this.flussiACN.dataRepository.SetError("[6999] Servizio temporaneamente non disponibile", id,dataInizioPeriodo);
                    }
                    catch (FhirService.IssueException ex)
                    {
                        // Issues reported by the service are stored as warnings instead of errors.
                        this.flussiACN.dataRepository.SetWarning(ex.Message, id, dataInizioPeriodo);
                        
                    }
                    catch (Exception ex)
                    {
                        frmFlussi.Logger.Error(ex);
                    }
                });
            }
        }

        private void lblMgi_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SelezionaMGI();
        }

        /// <summary>
        /// Builds the link's tooltip from the tag set by bw_RunWorkerCompleted. A blank tag, or a
        /// "urn:uuid:" placeholder, gives the message that the resource is not yet present and a
        /// send is needed.
        /// </summary>
        private void linkOrganization_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace((string)linkOrganization.Tag))
            {
                toolTipResources.SetToolTip(sender as Control, "Risorsa non presente in cartella, effettuare un invio.");
                return;
            }

            if (((string)linkOrganization.Tag).StartsWith("urn:uuid:"))
            {
                toolTipResources.SetToolTip(sender as Control, "Risorsa non presente in cartella, effettuare un invio.");
                return;
            }
            toolTipResources.SetToolTip(sender as Control, "Risorsa: " + (string)linkOrganization.Tag);
        }

        /// <summary>
        /// Same tooltip rules as the organisation link, but the reference comes from the stored
        /// practitioner-level references for the period, not from the tag.
        /// </summary>
        private void linkPractitioner_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var dataInizioPeriodoCorrente = dpDataDa.Value;
            var dataInizioPeriodoCorrentStr = new DateTime(dataInizioPeriodoCorrente.Year, dataInizioPeriodoCorrente.Month, 1).ToShortDateString();
            var jsonReference = pattiAziendali.dataRepository.GetReferences(dataInizioPeriodoCorrentStr);
            if (string.IsNullOrWhiteSpace(jsonReference.PractitionerResource))
            {
                toolTipResources.SetToolTip(sender as Control, "Risorsa non presente in cartella, effettuare un invio.");
                return;
            }

            if (jsonReference.PractitionerResource.StartsWith("urn:uuid:"))
            {
                toolTipResources.SetToolTip(sender as Control, "Risorsa non presente in cartella, effettuare un invio.");
                return;
            }
            toolTipResources.SetToolTip(sender as Control, "Risorsa: " + jsonReference.PractitionerResource);
        }

        private void mnuGridRow_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Opens the selection dialog with the stored code and the practitioner's ASL. Whatever
        /// code the dialog returns is saved at practitioner level (no patient), so an empty result
        /// clears the stored choice, and the label is then updated.
        /// </summary>
        private void SelezionaMGI()
        {
            var jsonref = pattiDataRepository.GetReferences("");
            var selezionaMGI = new frmMGI(jsonref.PractitionerMGI, practitioner.CodiceAsl);
            selezionaMGI.ShowDialog();
            jsonref.PractitionerMGI = selezionaMGI.CodiceMGI;
            pattiDataRepository.SetReferences(null, jsonref);

            if (!string.IsNullOrEmpty(jsonref.PractitionerMGI))
            {
                var mgi = Mgi.MedicineDiGruppoIntegrata.Find(m => m.codice == jsonref.PractitionerMGI);
                if (mgi != null && !string.IsNullOrEmpty(mgi.codice))
                {
                    lblMgi.Text = mgi.descrizione;
                }
                else
                {
                    lblMgi.Text = jsonref.PractitionerMGI;
                }
            }
            else
            {
                lblMgi.Text = "<Selezionare MGI>";
            }
        }

        /// <summary>
        /// Switching tab detaches both grids. Tab 0 shows the patient grid and the patient filters.
        /// The other tab collapses the patient grid and keeps only "Tutti" visible. idPatient is
        /// not reset here.
        /// </summary>
        private void tabDati_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabDati.SelectedIndex == 0)
            {
                dgVitaAcc.DataSource = null;
                dgVitaPaz.DataSource = null;
                this.splitContainer1.Panel1Collapsed = false;
                this.splitContainer1.Panel1.Show();
                rbSingoloAssistito.Visible = true;
                rbTutti.Visible = true;
                rbNonInviati.Visible = true;
                lblPaz.Visible = true;
            }
            else
            {
                dgVitaAcc.DataSource = null;
                dgVitaPaz.DataSource = null;
                this.splitContainer1.Panel1Collapsed = true;
                this.splitContainer1.Panel1.Hide();
                rbSingoloAssistito.Visible = false;
                rbTutti.Visible = true;
                rbNonInviati.Visible = false;
                lblPaz.Visible = false;
            }
        }

        private void tabDati_TabIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Searching by id hides the month picker and drops any single-patient filter, because the
        /// lookup goes straight to the resource id.
        /// </summary>
        private void txtSearchId_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearchId.Text))
            {
                dpDataDa.Visible = true;
            }
            else
            {
                dpDataDa.Visible = false;
                idPatient = null;
            }
        }

        /// <summary>
        /// Shows or hides the progress panel and turns the filter and button panels on or off. The
        /// marquee speed 0 stops the animation. At the end, the saved window state is restored and
        /// the form is activated, so it reappears after being minimised during the work.
        /// </summary>
        private void WorkInProgress(bool inProgress)
        {
            try
            {
                if (inProgress)
                {
                    windowState = WindowState;
                }

                grpWorkInProgress.Visible = inProgress;
                progrBar.Style = ProgressBarStyle.Marquee;
                progrBar.MarqueeAnimationSpeed = inProgress ? 20 : 0;
                workInProgress = inProgress;
                panelBottoni.Enabled = !inProgress;
                panelFiltri.Enabled = !inProgress;
                dgVitaPaz.ScrollBars = inProgress ? ScrollBars.None : ScrollBars.Both;
                dgVitaAcc.ScrollBars = inProgress ? ScrollBars.None : ScrollBars.Both;

                if (!inProgress)
                {
                    WindowState = windowState;
                    Activate();
                    BringToFront();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Closing is refused while work is running, since the background tasks still update this
        /// form.
        /// </summary>
        private void frmFlussi_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (workInProgress)
            {
                TopMostMessageBox.Show("Attendere il completamento delle operazioni in corso!");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Cancels only the most recent token source. Only the token given to GetBundleList and to
        /// InviaFlussiACN responds to it.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            cts.Cancel();
        }

        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// View of sent data: switches the online checkbox on and turns off forced resend and the
        /// consultation-only mode.
        /// </summary>
        private void modalitàConsultazioneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            soloConsultazione = false;
            dgVitaAcc.DataSource = null;
            dgVitaPaz.DataSource = null;
            chkOnlyOnline.Checked = true;
            settings.ForzaReinvioDiTutto = false;
            lblModalita.Text = "Modalità consultazione dati inviati";
        }

        /// <summary>
        /// Send mode: reads local data, with forced resend and consultation-only mode turned off.
        /// </summary>
        private void modalitàInvioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            soloConsultazione = false;
            dgVitaAcc.DataSource = null;
            dgVitaPaz.DataSource = null;
            chkOnlyOnline.Checked = false;
            settings.ForzaReinvioDiTutto = false;
            lblModalita.Text = "Modalità invio";
        }

        /// <summary>
        /// Consultation-only mode: turns off syncing and sets forced resend. With both on, Estrai's
        /// final step keeps the send button disabled. The online checkbox and the grids are left as
        /// they are.
        /// </summary>
        private void modalitàConsultazioneToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            soloConsultazione = true;
            settings.ForzaReinvioDiTutto = true;
            lblModalita.Text = "Modalità consultazione";
        }

        /// <summary>
        /// Prints a PDF summary of the ACN bundles. The section choice dialog appears first. Rows
        /// are built per patient and per chosen section, then sorted, joined into an HTML table
        /// with totals, and converted to PDF at the path the user picks. Errors are logged, and the
        /// cursor is always reset.
        /// </summary>
        private void btnStampa_Click(object sender, EventArgs e)
        {
            try
            {

                Cursor.Current = Cursors.WaitCursor;
                var htmlReport = string.Empty;
                var reportform = new frmReport();
                reportform.ShowDialog();

                if (bundles.Count == 0)
                {
                    TopMostMessageBox.Show("Nessun dato da visualizzare!", "Riepilogo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                try
                {
                    var totalicovero = 0;
                    var totalaccesso = 0;
                    var totaldomiciliari = 0;
                    var totalADI = 0;
                    var totalADP = 0;
                    var totalppip = 0;
                    var totaladei = 0;
                    var re = string.Empty;
                    var css = @"<style type=""text/css"">
                                      
                                        .tftable {font-size:12px;color:#333333;width:100%;border-width: 1px;border-color: #729ea5;border-collapse: collapse;}
                                        .tftable th {font-size:12px;background-color:#acc8cc;border-width: 1px;padding: 8px;border-style: solid;border-color: #729ea5;text-align:left;}
                                        .tftable tr {background-color:#ffffff;}
                                        .tftable td {font-size:10px;border-width: 1px;padding: 4px;border-style: solid;border-color: #729ea5;}
                                    </style>";
                    List<string> result = new List<string>();
                    string perDa = string.Empty;
                    string period = @"<p style=""border: 3px; border - style:solid; padding: 1em;"">Dott. " + practitioner.Cognome + " " + practitioner.Nome + @"<br>Riepilogo estrazione del mese di " 
                        + dpDataDa.Value.ToString("MMMM yyyy", CultureInfo.CreateSpecificCulture("it"))
                        + " - Estrazione del " + DateTime.Now.ToShortDateString() + "</p>";

                    foreach (Bundle item in bundles)
                    {
                        var careplan = (CarePlan)item.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource;

                        var ricoveri = careplan.Activity.FindAll(ric => ric.Detail.Category.Text == "observation");
                        var accessiEDomiciliari = careplan.Activity.FindAll(ric => ric.Detail.Category.Text == "encounter");
                        var ppipEPSV = careplan.Activity.FindAll(ric => ric.Detail.Category.Text == "procedure");
                        var vaccini = careplan.Activity.FindAll(ric => ric.Detail.Category.Text == "drug");
                        var infAggiuntive = careplan.Activity.FindAll(ric => ric.Detail.Category.Text == "other");
                        var idpt = careplan.Subject.Annotations(typeof(string)).FirstOrDefault();
                        var mwPatiente = pazAdap.GetPatientFromId((string)idpt);
                        // A plan still marked for sending shows "DaInviare" in place of its id in
                        // every section row except admissions, which always show the CarePlan id.
                        // The plan must be in the grid's list, or Find returns null and the report
                        // is abandoned.
                        var isAcn = ((List<FlussiAcnView>)source.DataSource).Find(fav => fav.Id == careplan.Id).DaInviare;
                        if (ricoveri.Count > 0 && reportform.ricovero == true)
                        {
                            var dst = ricoveri.Select(ric => DateTime.Parse(((Period)ric.Detail.Scheduled).StartElement.ToString()).ToString("dd/MM"));
                            result.Add(
                                "<tr> <td>" +
                                careplan.Id + "</td><td>" +
                                mwPatiente.Cognome + " " + mwPatiente.Nome + "</td><td>" +
                                mwPatiente.CodiceFiscale + "</td><td>" +
                                "RICOVERI" + "</td><td>" +
                                string.Join(", ", dst.ToList()) + "</td></tr>");
                            totalicovero += ricoveri.Count;
                        }
                        if (accessiEDomiciliari.Count > 0)
                        {
                            // Accesses, home visits, ADI and ADP are told apart by coding system
                            // and code, as in GetTipoAccesso. Each section counts only its own
                            // matching activities. For example, 2 accesses and 1 ADP give two
                            // rows, adding 2 and 1 to their totals.
                            var dst = accessiEDomiciliari.Where(acc => acc.Detail.Code.Coding[0].System == "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.2.1").Select(acc => ((Timing)acc.Detail.Scheduled).EventElement[0].ToDateTimeOffset().LocalDateTime.ToString("dd/MM"));
                            if (dst.Count() > 0 && reportform.accessi == true)
                            {
                                result.Add(
                                    "<tr><td>" +
                                    (isAcn ? "DaInviare" : careplan.Id) + "</td><td>" +
                                    mwPatiente.Cognome + " " + mwPatiente.Nome + "</td><td>" +
                                    mwPatiente.CodiceFiscale + "</td><td>" +
                                    "ACCESSI" + "</td><td>" +
                                    string.Join(", ", dst.ToList()) + "</td></tr>");
                                totalaccesso += dst.Count();
                            }
                            var dst2 = accessiEDomiciliari.Where(acc => acc.Detail.Code.Coding[0].System == "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.7.1").Select(acc => ((Timing)acc.Detail.Scheduled).EventElement[0].ToDateTimeOffset().LocalDateTime.ToString("dd/MM"));
                            if (dst2.Count() > 0 && reportform.domiciliari == true)
                            {
                                result.Add(
                                "<tr><td>" +
                                (isAcn ? "DaInviare" : careplan.Id) + "</td><td>" +
                                mwPatiente.Cognome + " " + mwPatiente.Nome + "</td><td>" +
                                mwPatiente.CodiceFiscale + "</td><td>" +
                                "VISITA DOMICILIARE" + "</td><td>" +
                                string.Join(", ", dst2.ToList()) + "</td></tr>");
                                totaldomiciliari += dst2.Count();
                            }
                            var dst3 = accessiEDomiciliari.Where(acc => acc.Detail.Code.Coding[0].System == "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.9.1" && (acc.Detail.Code.Coding[0].Code != "ADP")).Select(acc => ((Timing)acc.Detail.Scheduled).EventElement[0].ToDateTimeOffset().LocalDateTime.ToString("dd/MM"));
                            if (dst3.Count() > 0 && reportform.adi == true)
                            {
                                result.Add(
                                "<tr><td>" +
                                (isAcn ? "DaInviare" : careplan.Id) + "</td><td>" +
                                mwPatiente.Cognome + " " + mwPatiente.Nome + "</td><td>" +
                                mwPatiente.CodiceFiscale + "</td><td>" +
                                "ADI" + "</td><td>" +
                                string.Join(", ", dst3.ToList()) + "</td></tr>");
                                totalADI += dst3.Count();
                            }
                            var dst4 = accessiEDomiciliari.Where(acc => acc.Detail.Code.Coding[0].System == "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.9.1" && (acc.Detail.Code.Coding[0].Code == "ADP")).Select(acc => ((Timing)acc.Detail.Scheduled).EventElement[0].ToDateTimeOffset().LocalDateTime.ToString("dd/MM"));
                            if (dst4.Count() > 0 && reportform.adp == true)
                            {
                                result.Add(
                                    "<tr><td>" +
                                    (isAcn ? "DaInviare" : careplan.Id) + "</td><td>" +
                                    mwPatiente.Cognome + " " + mwPatiente.Nome + "</td><td>" +
                                    mwPatiente.CodiceFiscale + "</td><td>" +
                                    "ADP" + "</td><td>" +
                                    string.Join(", ", dst4.ToList()) + "</td></tr>");
                                totalADP += dst4.Count();
                            }
                        }

                        if (ppipEPSV.Count > 0 && reportform.ppip == true)
                        {
                            var dst = ppipEPSV.Select(pp => ((Timing)pp.Detail.Scheduled).EventElement[0].ToDateTimeOffset().LocalDateTime.ToString("dd/MM"));
                            result.Add(
                                "<tr><td>" +
                                (isAcn ? "DaInviare" : careplan.Id) + "</td><td>" +
                                mwPatiente.Cognome + " " + mwPatiente.Nome + "</td><td>" +
                                mwPatiente.CodiceFiscale + "</td><td>" +
                                "PPIP" + "</td><td>" +
                                string.Join(", ", dst.ToList()) + "</td></tr>");
                            totalppip += ppipEPSV.Count;
                        }
                        if (vaccini.Count > 0 && reportform.vaccini == true)
                        {
                            List<string> res = new List<string>();
                            var dst = vaccini.Select(vacc => vacc.Detail.Description);
                            result.Add(
                                "<tr><td>" +
                                (isAcn ? "DaInviare" : careplan.Id) + "</td><td>" +
                                mwPatiente.Cognome + " " + mwPatiente.Nome + "</td><td>" +
                                mwPatiente.CodiceFiscale + "</td><td>" +
                                "VACCINI" + "</td><td>" +
                                string.Join("<br>", dst.ToList()) + "</td></tr>");
                            // The vaccine count goes into the VACCINAZIONI total.
                            totaladei += vaccini.Count;
                        }
                    }
                    if (result.Count == 0)
                    {
                        TopMostMessageBox.Show("Nessun dato da visualizzare!", "Riepilogo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    var marker = @"<p style=""border: 3px; border - style:solid; padding: 1em;"">Totali: <br/></p><table class=""tftable"" border=""1""><tr>" +
                        @"<td>ACCESSI: " + totalaccesso.ToString() + "</td>" +
                        @"<td>VISITE DOMICILIARI: " + totaldomiciliari.ToString() + "</td>" +
                        @"<td>RICOVERI: " + totalicovero.ToString() + "</td>" +
                        @"<td>VACCINAZIONI: " + totaladei.ToString() + "</td></tr>" +
                        @"<tr><td>ADI: " + totalADI.ToString() + "</td>" +
                        @"<td>ADP: " + totalADP.ToString() + "</td>" +
                        @"<td>PPIP: " + totalppip.ToString() + "</td><td></td></tr></table>";
                    // Rows are sorted as plain strings. Admission rows start with "<tr> " and a
                    // space sorts before '<', so they come first. The other rows follow, ordered
                    // by their first cell.
                    var aggregate = result.OrderBy(o => o).Aggregate((a, b) => a + b);
                    htmlReport = "<html><head><title>Elenco vaccinazioni</title>" + css +
                    "</head><body style=\"margin: 10px;\">" + period + "<table class=\"tftable\" border=\"1\"><tr><th width=\"50px\">Codice Invio</th><th width=\"170px\">Paziente</th><th  width=\"130px\">Codice Fiscale</th><th width=\"110px\">Tipo</th><th>Dettaglio</th></tr>" + aggregate
                        + "</table>" + marker + "</body></html>";
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                SaveFileDialog tempFile = new SaveFileDialog();
                tempFile.Title = "Save Pdf File";
                tempFile.FileName = "FLUSSIACN_" + DateTime.Now.ToString("yyyyMMdd_HHmm");
                tempFile.Filter = "PDF files|*.pdf";
                tempFile.InitialDirectory = Environment.SpecialFolder.Personal.ToString();
                if (tempFile.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(tempFile.FileName))
                {
                    var tempPath = tempFile.FileName;
                    // The HTML is converted to PDF at the chosen path, and the file is opened with
                    // its default application.
                    GenericUtils.HtmlToPdf(htmlReport, tempPath);
                    System.Diagnostics.Process.Start(tempPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Changing tab while patient rows are shown asks for confirmation, and "No" cancels the
        /// change. On the indicator tab the patient grid is detached and has no rows, so no
        /// question is asked.
        /// </summary>
        private void tabDati_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (dgVitaPaz.Rows.Count > 0)
            {
                if (TopMostMessageBox.Show("Attenzione! Cambiando scheda i dati estratti verranno rimossi. Procedere?", "Flussi ACN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Checking this option opens the patient search. A chosen patient becomes the filter and
        /// the option shows the name. Cancelling checks "Tutti", and its handler clears the filter.
        /// </summary>
        private void rbSingoloAssistito_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSingoloAssistito.Checked)
            {
                var pazienteForm = new FindPatient();
                pazienteForm.ShowDialog();
                if (pazienteForm.SelectedID != null)
                {
                    idPatient = pazienteForm.SelectedID;
                    var p = pazAdap.GetPatientFromId(idPatient.IdStr);
                    rbSingoloAssistito.Text = p.Cognome + " " + p.Nome;
                    rbSingoloAssistito.Checked = true;
                }
                else
                {
                    idPatient = null;
                    rbSingoloAssistito.Text = "Singolo Assistito";
                    rbTutti.Checked = true;
                }
            }
        }

        /// <summary>
        /// Checking "Tutti" clears the single-patient filter.
        /// </summary>
        private void rbTutti_CheckedChanged(object sender, EventArgs e)
        {
            if (rbTutti.Checked)
                idPatient = null;
        }

        /// <summary>
        /// Checking "Non Inviati" also only clears the single-patient filter.
        /// </summary>
        private void rbNonInviati_CheckedChanged(object sender, EventArgs e)
        {
            if(rbNonInviati.Checked)
                idPatient = null;
        }

        /// <summary>
        /// A click on any column header re-sorts the bound list by name only, alternating direction
        /// on each click, and replaces the default order built in bw_RunWorkerCompleted. Exceptions
        /// propagate to the caller.
        /// </summary>
        private void dgVitaPaz_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                var tmp = (List<FlussiAcnView>)source.DataSource;
                if (sortDirection == "ASC")
                {
                    tmp = tmp.OrderBy(ord => ord.Nome).ToList();
                    sortDirection = "DESC";
                }
                else
                {
                    tmp = tmp.OrderByDescending(ord => ord.Nome).ToList();
                    sortDirection = "ASC";
                }
                source.DataSource = tmp;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The loaded bundles belong to the earlier month, so sending stays disabled until a new
        /// extraction enables it.
        /// </summary>
        private void dpDataDa_ValueChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = false;
        }
    }
}
