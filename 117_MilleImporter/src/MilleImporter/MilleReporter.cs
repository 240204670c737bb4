/*
 * Shows, prints, archives and deletes rows of the imp_4_reports table for the doctors linked to
 * the connected user. GetInstance keeps one open window. Its Shown handler runs PrepareForm, which
 * builds grid columns from the static COLUMN_NAMES table and starts the reload timer, and then
 * LoadData, which turns the checked resource types, statuses and retention period into SQL and
 * rebinds the grid. CacheView and RestoreView keep scroll, selection and filters across each
 * reload. Printing runs through GetFilterdRows, PrintRows and PrintToXslFo. The static
 * ArchiveAndDeleteExpired saves older rows as PDF per date and type on a background task, then
 * deletes expired rows.
 */
namespace MilleImporter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml;
    using DataGridViewAutoFilter;
    using DAO.Millewin;
    using Beans;
    using Eu.Teltaza.MilleCommons.Utility;
    using ElveTia.Fo;
    using MilleBridge;
    using MilleMessage;
    using Elvetia.Millewin.Contract;
    using PdfiumViewer;
    using Utility;

    public class MilleReporter : Form
    {
        #region Variables

        /// <summary>
        /// Default reload period of 10,000 ms, i.e. 10 seconds, passed to
        /// MilleImporter.GetTimerInterval as the fallback when the regional setting gives no value.
        /// </summary>
        private const int TIMER_INTERVAL_BETWEEN_REPORT_UPDATES = 1000 * 10;

        /// <summary>
        /// Fallback day counts, used when the regional property is missing or does not parse as an
        /// integer; see GetReportDaysBeforeDELETE and GetReportDaysBeforeARCHIVE.
        /// </summary>
        internal const int DEFAULT_REPORTS_DAYS_BEFORE_DELETE = 30;
        internal const int DEFAULT_REPORTS_DAYS_BEFORE_ARCHIVE = 1;

        /// <summary>
        /// Millewin option key read by BtnInfo_Click for how long archived PDF files are kept; when
        /// it is missing or not an integer, the info text uses 365.
        /// </summary>
        private const string OPTION_REPORTS_DAYS_BEFORE_EXTINCT = "report_cancella_archiviati";

        /// <summary>
        /// Each entry drives both the query and the grid. name is the source column and the grid
        /// column name. header is the SQL alias and also the grid DataPropertyName, so binding only
        /// works while the two match. renamedColumn, when set, is the SQL expression selected in
        /// place of the column; the TO_CHAR entries make dates arrive as yyyy-MM-dd text. The three
        /// width-0 entries are the ones PrepareForm hides by name. The list is static, and
        /// PrepareForm removes the Medico entry from it, which changes every later query in the
        /// process.
        /// </summary>
        private static readonly List<(string name, string header, int width, string renamedColumn)> COLUMN_NAMES =
        new List<(string, string, int, string)>
        {
            ("rowid", "ID riga", 0, null),
            ("attribute_id_paziente_mw", "ID paziente", 0, null),
            ("codice_fiscale_medico_destinatario", "Medico", 120,
                "TRIM(CONCAT(UPPER(cognome_medico_destinatario), ' ', INITCAP(nome_medico_destinatario)))"),
            ("import_timestamp", "Data notifica", 0, "TO_CHAR(import_timestamp, 'yyyy-MM-dd')"),
            ("file_timestamp", "Data ricezione", 100, "TO_CHAR(file_timestamp, 'yyyy-MM-dd')"),
            ("tipo_risorsa", "Tipo", 100, null),
            ("cognome", "Cognome", 95, null),
            ("nome_persona", "Nome", 95, "INITCAP(nome_persona)"),
            ("descrizione_risorsa", "Descrizione", 110, null),
            ("dettaglio", "Dettaglio", 230, null),
            ("info_aggiuntive", "Info aggiuntive", 185, null),
            ("status", "Status", 90, null),
            ("nota_status", "Nota", 200, null)
        };

        /// <summary>
        /// Evaluated once when the type is initialised: it is true if some importer instance is
        /// processing a file at that moment. LoadData sets it when a timer tick finds no file in
        /// progress. While it is true, later timer ticks skip the reload; manual reloads ignore it.
        /// </summary>
        internal static bool _isFinalIterationOnTimerDone = (MilleImporter._isAnyIstanceProcessingFile > 0);

        /// <summary>
        /// Day counts cached by GetReportDaysBeforeDELETE and GetReportDaysBeforeARCHIVE. The first
        /// call fills them from its own region's property, and later calls return the cached value
        /// whatever region they pass.
        /// </summary>
        private static int? _doNotUse_GiorniPrimaDiCancellareReport;
        private static int? _doNotUse_GiorniPrimaDiArchiviareReport;

        /// <summary>
        /// Static, so every new window replaces the value for the whole class. The info box, the
        /// double-click into Millewin and the close handler all read it, and may see null.
        /// </summary>
        private static IMillewin _dataManager;

        /// <summary>
        /// Italian wording pieces chosen in the constructor from which resource types are active.
        /// They are reused by the header label and by the info message.
        /// </summary>
        private string resDescription, resDetail, resPreposition, resArticle, resAttribute;

        #endregion Variables


        #region Properties

        private readonly IUser _utenteConnesso;
        private readonly List<IUser> _mediciDestinatari;
        private readonly string _regionCode;

        /// <summary>
        /// Null until the first load. Once set, LoadDataGridView knows a previous view exists and
        /// caches its state before rebinding.
        /// </summary>
        private BindingSource bindingSource;

        private bool _autoFilter;

        /// <summary>
        /// View state carried across a reload. CacheView fills these fields before the grid is
        /// rebound, and RestoreView consumes them in DataBindingComplete. The two queues hold one
        /// entry per auto-filter header, in column index order.
        /// </summary>
        private bool _isReloading = false;
        private int _firstRow;
        private List<string> _selectedRowids;
        private Queue<System.Collections.Specialized.OrderedDictionary> _filters;
        private Queue<string> _selectedFilterValues;

        /// <summary>
        /// Single window kept by GetInstance; replaced only after it has been disposed.
        /// </summary>
        private static MilleReporter _instance;

        #endregion Properties


        #region Controls

        private IContainer components;
        private DataGridView dgv;
        private Panel pnlFooter;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lblRecords;
        private ToolStripStatusLabel lblFilterStatus;
        private ToolStripStatusLabel lblShowAll;
        private Panel pnlHeader;
        private Panel pnlButtons;
        private Button btnPrint;
        private System.Windows.Forms.Timer timer;
        private Button btnInfo;
        private Label lblDescription;
        private Button btnClose;
        private Panel pnlResources;
        private CheckBox chkVaccinazioni;
        private CheckBox chkReferti;
        private CheckBox chkAnagrafiche;

        #endregion Controls


        #region Constructor

        /// <summary>
        /// Returns the existing window, or builds a new one when none exists or the old one was
        /// disposed. A reused window is restored from minimised and raised. In that case the
        /// arguments are ignored, so the first caller's user and data manager stay in effect.
        /// Errors are logged and rethrown.
        /// </summary>
        internal static MilleReporter GetInstance(string cfUtenteConnesso, IMillewin dataManager = null)
        {
            try
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new MilleReporter(cfUtenteConnesso, dataManager);
                }

                if (_instance.WindowState == FormWindowState.Minimized) _instance.WindowState = FormWindowState.Normal;
                _instance.BringToFront();
            }
            catch (Exception ex)
            {
                MilleImporter.LogError(ex.Message, ex);
                throw;
            }
            return _instance;
        }

        /// <summary>
        /// Resolves the connected user from the fiscal code, the recipient doctors and the region,
        /// then builds the wording. Example: only referti active gives countActive 1, "referti", no
        /// detail, and "dei"/"i"/"scaricati". Anagrafiche plus vaccinazioni gives "dati" and "
        /// (anagrafiche e vaccinazioni )". When no type is active, countActive 0 falls to the
        /// default branch, so the detail lists all three while the description is "anagrafiche".
        /// </summary>
        public MilleReporter(string cfUtenteConnesso, IMillewin dataManager = null)
        {
            try
            {
                InitializeComponent();

                _utenteConnesso = cfUtenteConnesso.GetUserFromCF();
                _mediciDestinatari = _utenteConnesso.GetMediciDestinatariPerMilleReporter();
                _regionCode = _utenteConnesso.CodiceRegione;
                // Overwrites the static data manager shared by every window, and it may be null.
                // The calls that use it guard with ?. or a null check.
                _dataManager = dataManager;

                var isVaccActive = ResourceType.VACCINAZIONE.IsImportActive(_regionCode);
                var isReferActive = ResourceType.REFERTO.IsImportActive(_regionCode);
                var isAnagActive = ResourceType.ANAGRAFICA.IsImportActive(_regionCode);
                var countActive = 0;
                countActive += isVaccActive ? 1 : 0;
                countActive += isReferActive ? 1 : 0;
                countActive += isAnagActive ? 1 : 0;

                resDescription = countActive > 1 ? "dati" : isVaccActive ? "vaccinazioni" : isReferActive ? "referti" : "anagrafiche";
                switch (countActive)
                {
                    case 1:
                        resDetail = "";
                        break;
                    case 2:
                        resDetail = isAnagActive
                            ? $" (anagrafiche e {(isReferActive ? "referti" : "vaccinazioni")} )"
                            : " (referti e vaccinazioni)";
                        break;
                    default:
                        resDetail = " (anagrafiche, referti e vaccinazioni)";
                        break;
                }
                // Masculine plural forms are used when more than one type is active or referti is
                // active; otherwise the feminine forms fit vaccinazioni or anagrafiche alone.
                resPreposition = (countActive > 1) || isReferActive ? "dei" : "delle";
                resArticle = (countActive > 1) || isReferActive ? "i" : "le";
                resAttribute = (countActive > 1) || isReferActive ? "scaricati" : "scaricate";
            }
            catch (Exception) { throw; }
        }

        #endregion Constructor


        #region Events

        /// <summary>
        /// Order matters here. PrepareForm must create the columns and the timer before LoadData
        /// binds rows, and BringOnFront then clears the TopMost flag the designer set.
        /// </summary>
        private void MilleReporter_Shown(object sender, EventArgs e)
        {
            PrepareForm();
            LoadData();
            BringOnFront();
        }

        #endregion Events


        #region private methods

        /// <summary>
        /// Builds the help text from the retention settings and shows it in a MilleMessage dialog.
        /// deleteDays above 1 adds "negli ultimi N giorni", exactly 1 adds "oggi", and 0 or less
        /// adds nothing. With _dataManager null, GetOpzione is skipped, int.TryParse gets null and
        /// fails, and the extinct period falls back to 365.
        /// </summary>
        private void BtnInfo_Click(object sender, EventArgs e)
        {
            var archiveDays = GetReportDaysBeforeARCHIVE(_regionCode);
            var deleteDays = GetReportDaysBeforeDELETE(_regionCode);
            var exctinctArchivedDaysCount =
                int.TryParse(_dataManager?.GetOpzione(TipoOpzione.MILLEWIN, OPTION_REPORTS_DAYS_BEFORE_EXTINCT), out var res) ? res : 365;

            var retention = (deleteDays > 1) ? $" negli ultimi {deleteDays} giorni" : (deleteDays == 1) ? " oggi" : string.Empty;
            var msg = $"Questa finestra mostra la lista {resPreposition} {resDescription}{resDetail} {resAttribute}{retention}." +
                      $"{Environment.NewLine}{Environment.NewLine}" +
                      $"Per {resArticle} {resDescription} {resAttribute} più volte viene mostrata solo l'ultima ricezione." +
                      $"{Environment.NewLine}{Environment.NewLine}" +
                      $"È possibile accedere alle cartelle dei pazienti in Millewin facendo doppio click sulle righe {resPreposition} {resDescription} {resAttribute}.{Environment.NewLine}";

            // The separator and the archive and deletion paragraphs are added only when at least
            // one of the two periods is positive. Each paragraph is then added on its own
            // condition.
            if (archiveDays > 0 || exctinctArchivedDaysCount > 0)
            {
                msg +=
                    $"{Environment.NewLine}               ----------------------------------------               {Environment.NewLine}";

                if (archiveDays > 0)
                {
                    msg +=
                        $"{Environment.NewLine}Il riepilogo {resPreposition} {resDescription} {resAttribute}" +
                        $"{(archiveDays > 1 ? $" da più di {archiveDays} giorni" : "")} " +
                        $"viene inoltre salvato giornalmente come file PDF nel menu di Millewin:" +
                        $"{Environment.NewLine}{Environment.NewLine}   Scambio Dati -> Report archiviati{Environment.NewLine}";
                }

                if (exctinctArchivedDaysCount > 0)
                {
                    msg +=
                        $"{Environment.NewLine}" +
                        $"Dopo {exctinctArchivedDaysCount} {(exctinctArchivedDaysCount > 1 ? "giorni" : "giorno")} " +
                        $"i file PDF archiviati vengono cancellati per evitare il riempimento della memoria del computer. " +
                        $"È possibile modificare questo periodo di tempo dal menu di Millewin:" +
                        $"{Environment.NewLine}{Environment.NewLine}" +
                        $"   Medico -> Opzioni -> Cancella 'Report archiviati' dopo (giorni){Environment.NewLine}";
                }
            }

            MilleMessage msgBox = new MilleMessage(MilleMessageType.LOCAL_FREEFORM, _dataManager, new string[] { msg });
            msgBox.ShowDialog();
        }

        /// <summary>
        /// Sets up the window once per instance: title, size, grid options, columns, filtering and
        /// the reload timer. The size is half of 2560x1400, i.e. 1280x700, clipped to the current
        /// screen. DataBindingComplete and MouseWheel are attached here, so calling this method
        /// twice would attach them twice.
        /// </summary>
        public void PrepareForm()
        {
            Text = "Report Dati Scaricati";
            lblDescription.Text = $"Elenco {resPreposition} {resDescription} {resAttribute}{resDetail}.";

            Height = Math.Min(1400 / 2, Screen.FromControl(this).Bounds.Height);
            Width = Math.Min(2560 / 2, Screen.FromControl(this).Bounds.Width);
            MinimumSize = new Size(800, 600);
            CenterToScreen();

            statusStrip.Width = this.Width;

            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToOrderColumns = true;
            dgv.AllowUserToResizeColumns = true;
            dgv.AllowUserToResizeRows = false;
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            dgv.RowHeadersVisible = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.ScrollBars = ScrollBars.Both;
            dgv.Dock = DockStyle.None;
            dgv.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgv.DataBindingComplete += Dgv_DataBindingComplete;
            dgv.MouseWheel += Dgv_MouseWheel;

            // With a single recipient doctor the Medico column is removed from the static list.
            // From then on GetSqlForReportDataTable finds no Medico entry, so both the grid and
            // every later SELECT leave it out for the rest of the process.
            if (_mediciDestinatari.Count == 1)
            {
                var indexMedico = COLUMN_NAMES.FindIndex(c => c.name.Equals("codice_fiscale_medico_destinatario"));

                if (indexMedico >= 0) COLUMN_NAMES.RemoveAt(indexMedico);
            }

            // Decides whether the columns get auto-filter headers; see IsAutoFilterActive for how
            // a missing property is handled.
            _autoFilter = IsAutoFilterActive(_regionCode);

            if (_autoFilter)
            {
                // Both branches build the same columns. Only the auto-filter branch uses
                // filterable headers, and filtering is switched on afterwards by EnableGridFilter.
                // The ID, patient-ID and notification-date columns stay in the grid hidden,
                // because double-click, selection restore and deletion read them.
                // A width below the minimum (5) stands for the minimum, as .NET takes it; Mono's
                // setter throws instead.
                dgv.Columns.AddRange(COLUMN_NAMES.Select(i => new DataGridViewAutoFilterTextBoxColumn
                {
                    Name = i.name,
                    HeaderText = i.header,
                    DataPropertyName = i.header,
                    Width = Math.Max(i.width, 5),
                    ReadOnly = true,
                    Resizable = DataGridViewTriState.True,
                    Visible = !i.name.Equals("rowid") && !i.name.Equals("attribute_id_paziente_mw") && !i.name.Equals("import_timestamp"),
                    FilteringEnabled = false
                }).ToArray());
            }
            else
            {
                // Plain columns, used when auto filter is off. They follow the same naming,
                // binding and hidden-column rules as the auto-filter branch.
                dgv.Columns.AddRange(COLUMN_NAMES.Select(i => new DataGridViewTextBoxColumn
                {
                    Name = i.name,
                    HeaderText = i.header,
                    DataPropertyName = i.header,
                    Width = Math.Max(i.width, 5),
                    ReadOnly = true,
                    Resizable = DataGridViewTriState.True,
                    Visible = !i.name.Equals("rowid") && !i.name.Equals("attribute_id_paziente_mw") && !i.name.Equals("import_timestamp")
                }).ToArray());
            }

            // Every column ends with a width of at least 5 after Math.Max, so this check passes
            // for each one and all columns get a 75-pixel minimum.
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                if (column.Width != 0) column.MinimumWidth = 75;
            }

            // Turns filtering on only after all columns exist; the columns were created with
            // FilteringEnabled false.
            EnableGridFilter(_autoFilter);

            // A value of 0 or less leaves the timer stopped. A positive value reloads through
            // LoadData with isFromTimer set, which applies the processing checks in LoadData.
            var timerInterval = MilleImporter.GetTimerInterval("MILLE_IMPORTER_timer_aggiornamento_report", TIMER_INTERVAL_BETWEEN_REPORT_UPDATES, _regionCode);
            if (timerInterval > 0)
            {
                timer.Interval = timerInterval;
                timer.Tick += (object sender, EventArgs e) => LoadData(isFromTimer: true);
                timer.Start();
            }
        }

        /// <summary>
        /// Static and callable without a window. The day counts are read on the calling thread,
        /// then the work runs on a background task that the caller does not wait for. Errors inside
        /// the task are logged per step and not rethrown. Example with archive 1 and delete 30:
        /// rows received up to yesterday and not yet archived go to PDF, then rows 30 or more days
        /// old are deleted.
        /// </summary>
        internal static void ArchiveAndDeleteExpired(IUser medicoDestinatario, ResourceType resourceType)
        {
            try
            {
                var sort = "Cognome ASC, Nome ASC";
                var regionCode = medicoDestinatario?.CodiceRegione;

                var daysBeforeARCHIVE = GetReportDaysBeforeARCHIVE(regionCode);
                var daysBeforeDELETE = GetReportDaysBeforeDELETE(regionCode);

                Task.Factory.StartNew(() =>
                {
                    // With archive days of 0 or less the filter is empty and GetWhereForSql drops
                    // it, so every row not yet archived for this doctor and type is selected.
                    var sqlFilter = (daysBeforeARCHIVE > 0) ? $"DATE(file_timestamp) <= current_date - {daysBeforeARCHIVE}" : string.Empty;
                    var dt = GetReportDataTable(
                        GetSqlForReportDataTable(new List<IUser> { medicoDestinatario }, new List<ResourceType> { resourceType }, new List<string> { sqlFilter, "COALESCE(archiviato, '') != 'true'" }),
                        sort);

                    if (dt.Rows.Count > 0)
                    {
                        try
                        {
                            // When archiving and deletion use the same age, rows still SOSPESO are
                            // about to be deleted. They are relabelled SCARTATO in this in-memory
                            // copy only, so the PDF shows that status; the database value is not
                            // changed here.
                            if (daysBeforeARCHIVE == daysBeforeDELETE)
                            {
                                dt.Rows.Cast<DataRow>().ToList().Where(r => r["Status"].Equals(ResourceStatus.SOSPESO.ToString())).ToList()
                                  .ForEach(r => r["Status"] = ResourceStatus.SCARTATO.ToString());
                            }

                            // Rows are split into one PDF per pair of distinct reception date and
                            // type. Since the query is for a single type, this is one file per
                            // date.
                            var distinctDates = dt.DefaultView.ToTable(true, "Data ricezione").Rows;
                            var distinctTypes = dt.DefaultView.ToTable(true, "Tipo").Rows;

                            foreach (DataRow date in distinctDates)
                            {
                                foreach (DataRow type in distinctTypes)
                                {
                                    // The two values are quoted with ToQuote to build a
                                    // DataTable.Select expression. The bracketed name is needed
                                    // because the header "Data ricezione" contains a space.
                                    var selectedRows = dt.Select("[Data ricezione] = " + date.ItemArray[0].ToString().ToQuote() +
                                                                 " AND Tipo = " + type.ItemArray[0].ToString().ToQuote());

                                    // autoSave true skips all dialogs and writes the file into the
                                    // archive folder of this single doctor.
                                    PrintRows(selectedRows.CopyToDataTable(), false, true, new List<IUser> { medicoDestinatario });

                                    // Marks exactly the printed rows as archived, by their "ID
                                    // riga" alias of rowid, so the next run's COALESCE(archiviato,
                                    // '') != 'true' filter skips them.
                                    MilleImporter.UpdateRows("SET archiviato = 'true'", $"WHERE rowid in ({string.Join(", ", selectedRows.Select(r => r.Field<int>("ID riga")))})", "imp_4_reports");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MilleImporter.LogError(ex.Message, ex);
                        }
                    }

                    // The deletion query has no archived condition, so rows old enough are deleted
                    // whether or not their PDF was written. The "<=" filter here is the complement
                    // of the ">" filter LoadData uses to display rows.
                    sqlFilter = (daysBeforeDELETE > 0) ? $"DATE(file_timestamp) <= current_date - {daysBeforeDELETE}" : string.Empty;
                    dt = GetReportDataTable(
                        GetSqlForReportDataTable(new List<IUser> { medicoDestinatario }, new List<ResourceType> { resourceType }, new List<string> { sqlFilter }),
                        sort);

                    // An empty filter, from delete days of 0 or less, skips deletion entirely
                    // instead of deleting every row of the doctor and type.
                    if (dt.Rows.Count > 0 && !string.IsNullOrWhiteSpace(sqlFilter))
                    {
                        try
                        {
                            // First removes the report rows by rowid from imp_4_reports. Then the
                            // second call deletes rows of the same doctor, type and age from the
                            // type's own table, given by GetTableName.
                            DeleteRows(dt, manualSelected: false, showMessage: false);

                            DeleteRows(new List<IUser> { medicoDestinatario }, new List<ResourceType> { resourceType }, new List<string> { sqlFilter }, tableName: resourceType.GetTableName());
                        }
                        catch (Exception ex)
                        {
                            MilleImporter.LogError(ex.Message, ex);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                MilleImporter.LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// A manual call always reloads. A timer call reloads only while no importer instance is
        /// processing a file and the final-iteration flag is still false. The first idle tick sets
        /// that flag, so later ticks stop reloading. A manual call restarts the timer, so the next
        /// automatic reload comes a full interval later.
        /// </summary>
        private void LoadData(bool isFromTimer = false)
        {
            try
            {
                if (!isFromTimer || (MilleImporter._isAnyIstanceProcessingFile == 0 && !MilleReporter._isFinalIterationOnTimerDone))
                {
                    if (isFromTimer && MilleImporter._isAnyIstanceProcessingFile == 0) MilleReporter._isFinalIterationOnTimerDone = true;

                    if (!isFromTimer)
                    {
                        timer.Stop();
                        timer.Start();
                    }

                    // The text is appended and the form repainted before the query blocks the UI
                    // thread, so the user sees the update in progress.
                    lblRecords.Text += " (in aggiornamento...)";
                    Refresh();

                    // Checkbox visibility follows the types active for the region. Hidden or
                    // unchecked types are left out of the query.
                    chkAnagrafiche.Visible = ResourceType.ANAGRAFICA.IsImportActive(_regionCode);
                    chkReferti.Visible = ResourceType.REFERTO.IsImportActive(_regionCode);
                    chkVaccinazioni.Visible = ResourceType.VACCINAZIONE.IsImportActive(_regionCode);

                    // If no type ends up in the list, GetWhereForSql produces an empty type clause
                    // and drops it, so the query is not restricted by type at all.
                    var resourceTypes = new List<ResourceType>();
                    if (chkAnagrafiche.Visible && chkAnagrafiche.Checked) resourceTypes.Add(ResourceType.ANAGRAFICA);
                    if (chkReferti.Visible && chkReferti.Checked) resourceTypes.Add(ResourceType.REFERTO);
                    if (chkVaccinazioni.Visible && chkVaccinazioni.Checked) resourceTypes.Add(ResourceType.VACCINAZIONE);

                    // Returns no clause when every ResourceStatus name is active. Otherwise it
                    // returns an OR list, e.g. "STATUS = 'ACQUISITO' OR STATUS = 'SOSPESO'".
                    Func<string, string> GetSqlClauseStatusList = (regionCode) =>
                    {
                        var activeStatusList = GetActiveStatusList(regionCode);
                        if (activeStatusList.Count == Enum.GetNames(typeof(ResourceStatus)).Length) return string.Empty;
                        return string.Join(" OR ", activeStatusList.Select(s => $"STATUS = '{s}'").ToArray());
                    };

                    // With a retention of 30 this gives "DATE(file_timestamp) > current_date -
                    // 30". A retention of 0 or less shows rows of any age.
                    Func<string, string> GetSqlDataFilter = (regionCode) =>
                    {
                        var maxRetention = GetReportDaysBeforeDELETE(regionCode);
                        return (maxRetention <= 0) ? string.Empty : $"DATE(file_timestamp) > current_date - {maxRetention}";
                    };

                    // Newest reception date first. The sort key must be a header alias, because
                    // GetReportDataTable sorts the DataTable after the aliases are applied.
                    var dt = GetReportDataTable(
                        GetSqlForReportDataTable(_mediciDestinatari, resourceTypes, new List<string> { GetSqlDataFilter(_regionCode), GetSqlClauseStatusList(_regionCode) }),
                        "[Data ricezione] DESC");

                    LoadDataGridView(dt);
                    lblRecords.Text = $"Righe: {dt.Rows.Count}";

                    Refresh();
                    // Runs the layout again, because the checkbox visibility set above decides the
                    // resource panel's width and whether it is shown.
                    Form_Resize(this, null);

                    // The last visible column fills any remaining grid width.
                    var lastColumn = dgv.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                    if (lastColumn != null) lastColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Raises the window: TopMost is set, DoEvents lets the message queue process the change,
        /// then TopMost is cleared so the window no longer stays above others.
        /// </summary>
        private void BringOnFront()
        {
            Activate();
            TopMost = true;
            BringToFront();
            Application.DoEvents();
            TopMost = false;
        }

        /// <summary>
        /// Appends to the caller's list, then joins the non-empty entries with AND, each wrapped in
        /// parentheses. Example: filters {"A", ""}, type REFERTO and one doctor give WHERE (A) AND
        /// (tipo_risorsa = 'REFERTO') AND (codice_fiscale_medico_destinatario = '...'). Apostrophes
        /// in a fiscal code are doubled. The list passed in is changed, so callers pass a fresh
        /// list each time.
        /// </summary>
        private static string GetWhereForSql(List<IUser> mediciDestinatari, List<ResourceType> resourceTypes, List<string> filterList)
        {
            filterList.Add(string.Join(" OR ", resourceTypes.Select(r => string.Format("tipo_risorsa = '{0}'", r)).ToArray()));

            if (mediciDestinatari.Count > 0)
            {
                filterList.Add(string.Join(" OR ", mediciDestinatari.Select(m => "codice_fiscale_medico_destinatario = '" + m.CodiceFiscale?.Replace("'", "''") + "'").ToArray()));
            }

            return filterList.Count > 0 ? "WHERE " + string.Join(" AND ", filterList.Where(f => !string.IsNullOrEmpty(f)).Select(f => "(" + f + ")")) : string.Empty;
        }

        /// <summary>
        /// Selects every COLUMN_NAMES entry under its header alias, from imp_4_reports, with the
        /// WHERE from GetWhereForSql. With one doctor the Medico entry, if still present, is
        /// skipped. After PrepareForm has removed it, FindIndex returns -1 and nothing is skipped.
        /// </summary>
        private static string GetSqlForReportDataTable(List<IUser> mediciDestinatari, List<ResourceType> resourceTypes, List<string> filterList)
        {
            string sql;
            try
            {
                var where = GetWhereForSql(mediciDestinatari, resourceTypes, filterList);
                var indexMedico = (mediciDestinatari.Count == 1) ? COLUMN_NAMES.FindIndex(c => c.name.Equals("codice_fiscale_medico_destinatario")) : -1;
                sql = "SELECT " + string.Join(", ", COLUMN_NAMES.Where((_, index) => index != indexMedico).Select((cn, index) => (cn.renamedColumn ?? cn.name) + " AS \"" + cn.header + "\"")) + " FROM imp_4_reports " + where;
            }
            catch (Exception) { throw; }
            return sql;
        }

        /// <summary>
        /// Opens its own connection from the Millewin DSN for each call and loads the whole result.
        /// Setting DefaultView.Sort only orders the view; ToTable copies the rows into a new table
        /// in that order, which dt.Rows, Select and the printing code then see. Connection or query
        /// errors are logged and rethrown.
        /// </summary>
        private static DataTable GetReportDataTable(string sql, string sort)
        {
            DataTable result = new("imp_4_reports");
            try
            {
                var connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                using (MilleDbStorage storage = new(connectionParams))
                {
                    using (DbConnection connection = storage.ProviderFactory.CreateConnection())
                    {
                        connection.ConnectionString = connectionParams.ConnectionString();
                        connection.Open();
                        using (DbCommand command = connection.CreateCommand())
                        {
                            command.CommandText = sql;
                            using (DbDataReader reader = command.ExecuteReader())
                            {
                                result.Load(reader);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MilleImporter.LogError(ex.Message, ex);
                throw;
            }

            result.DefaultView.Sort = sort;
            result = result.DefaultView.ToTable(); // Please do not remove it, wonder DataView... ;-)

            return result;
        }

        /// <summary>
        /// On a reload, the previous view state and the column showing a sort glyph are captured
        /// before the new BindingSource replaces the old one. Assigning DataSource raises
        /// DataBindingComplete, which restores the cached view.
        /// </summary>
        private void LoadDataGridView(DataTable dt)
        {
            try
            {
                DataGridViewColumn orderingColumn = null;
                if (bindingSource != null)
                {
                    CacheView();
                    orderingColumn = dgv.Columns.Cast<DataGridViewColumn>().Where(c => !c.HeaderCell.SortGlyphDirection.Equals(SortOrder.None)).FirstOrDefault();
                }

                bindingSource = new BindingSource();
                bindingSource.DataSource = dt;

                if (orderingColumn != null)
                {
                    // The user's sort is reapplied on dt.DefaultView, which the BindingSource
                    // binds through, so the column order survives the reload. The name is
                    // bracketed because headers contain spaces.
                    dt.DefaultView.Sort = $"[{orderingColumn.HeaderText}] {(orderingColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? "ASC" : "DESC")}";
                    dt = dt.DefaultView.ToTable();
                }

                dgv.DataSource = bindingSource;
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Records the first visible row index, the rowids of the selected rows, and each
        /// auto-filter header's filter list and selected value. _isReloading tells RestoreView that
        /// there is state to apply.
        /// </summary>
        private void CacheView()
        {
            try
            {
                _isReloading = true;
                _firstRow = (dgv.FirstDisplayedCell == null) ? 0 : dgv.FirstDisplayedCell.RowIndex;
                _selectedRowids = dgv.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.Cells["rowid"].Value.ToString()).ToList();
                _filters = new();
                _selectedFilterValues = new();
                foreach (var headerCell in dgv.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderCell))
                {
                    var headerCellEx = headerCell as DataGridViewAutoFilterColumnHeaderCell;
                    if (headerCellEx == null) continue;
                    _filters.Enqueue(headerCellEx.filters);
                    _selectedFilterValues.Enqueue(headerCellEx.selectedFilterValue);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Runs once per reload, because it clears _isReloading at the start. Filters are restored
        /// only when one was queued for every column, that is when all columns have auto-filter
        /// headers; with plain columns the queue is empty and this step is skipped. A null selected
        /// value counts as "(Tutti)".
        /// </summary>
        private void RestoreView()
        {
            try
            {
                if (_isReloading)
                {
                    _isReloading = false;

                    if ((_filters?.Count == dgv.Columns.Count))
                    {
                        foreach (DataGridViewColumn column in dgv.Columns)
                        {
                            var headerCell = column.HeaderCell as DataGridViewAutoFilterColumnHeaderCell;
                            if (headerCell != null)
                            {
                                headerCell.filters = _filters?.Dequeue();
                                var filter = _selectedFilterValues?.Dequeue() ?? "(Tutti)";

                                if (!string.IsNullOrWhiteSpace(filter))
                                {
                                    headerCell.PopulateFilters();
                                    headerCell.UpdateFilter(filter);
                                }
                            }
                        }
                    }

                    // Rows are matched by rowid rather than by position, so a selection still
                    // follows its rows after new data shifts them.
                    if (_selectedRowids?.Count > 0)
                    {
                        foreach (var row in dgv.Rows.Cast<DataGridViewRow>().Where(r => _selectedRowids.Contains(r.Cells["rowid"].Value.ToString())))
                        {
                            row.Selected = true;
                        }
                    }

                    // The scroll position is kept only if that index still exists. Example:
                    // scrolled to row 40, and the reload returns 35 rows, so the grid stays at the
                    // top.
                    if (dgv.Rows.Count > 0 && _firstRow < dgv.Rows.Count) dgv.FirstDisplayedScrollingRowIndex = _firstRow;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Selection is cleared before RestoreView so that only the rows cached before the reload
        /// end up selected. The filter status text from the auto-filter library has its English
        /// phrases replaced with Italian ones. It is shown together with the "Mostra Tutti" link
        /// only when auto filter is on and a filter is active.
        /// </summary>
        private void Dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                dgv.ClearSelection();
                RestoreView();

                var message = DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(dgv);

                if (!_autoFilter || string.IsNullOrEmpty(message))
                {
                    lblShowAll.Visible = false;
                    lblFilterStatus.Visible = false;
                }
                else
                {
                    lblShowAll.Visible = true;
                    lblFilterStatus.Visible = true;
                    lblFilterStatus.Text = message.Replace("of", "di").Replace("records found", "righe trovate   ");
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Deletes from imp_4_reports the rows of the given table by the value in column 0, which
        /// is "ID riga", the rowid alias that COLUMN_NAMES lists first. When showMessage is set, an
        /// empty table only shows a notice, and otherwise the user must confirm. Without
        /// showMessage the rows are deleted directly. Errors are logged and rethrown.
        /// </summary>
        private static void DeleteRows(DataTable filteredDt, bool manualSelected, bool showMessage)
        {
            try
            {
                var answerYes = true;
                if (showMessage)
                {
                    var rowsCount = filteredDt.Rows.Count;
                    var selectedDescription = manualSelected
                                              ? (rowsCount == 1 ? "la riga selezionata" : $"le {rowsCount} righe selezionate")
                                              : (rowsCount == 1 ? "la riga visualizzata" : $"le {rowsCount} righe visualizzate");

                    if (rowsCount == 0)
                    {
                        TopMostMessageBox.Show($"Nessuna riga selezionata.", "MilleImporter");
                        answerYes = false;
                    }
                    else
                    {
                        answerYes = TopMostMessageBox.Show(
                                        $"ATTENZIONE: stai eliminando {selectedDescription}." +
                                        $"{Environment.NewLine}Le righe cancellate non possono più essere recuperate.{Environment.NewLine}{Environment.NewLine}Continuare?",
                                        "MilleImporter",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning) == DialogResult.Yes;
                    }
                }

                if (answerYes)
                {
                    var ids = filteredDt.Rows.Cast<DataRow>().Select(r => r[0].ToString());

                    // Each id is quoted as a string literal inside the IN list, e.g. WHERE rowid
                    // IN ('12', '15').
                    DeleteRows("WHERE rowid IN (" + string.Join(", ", ids.Select(r => "'" + r + "'").ToArray()) + ")", "imp_4_reports");
                }
            }
            catch (Exception ex)
            {
                MilleImporter.LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Deletes by doctor, type and filters instead of by row id, in whichever table is named.
        /// The where clause is built by GetWhereForSql, which also adds the type clause.
        /// </summary>
        private static void DeleteRows(List<IUser> mediciDestinatari, List<ResourceType> resourceTypes, List<string> filterList, string tableName)
        {
            DeleteRows(GetWhereForSql(mediciDestinatari, resourceTypes, filterList), tableName);
        }

        /// <summary>
        /// Opens its own connection and runs the where clause exactly as given. Callers must pass a
        /// non-empty clause, since an empty one would make the DELETE apply to the whole table.
        /// </summary>
        private static void DeleteRows(string where, string tableName)
        {
            var connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            using (MilleDbStorage storage = new(connectionParams))
            {
                using (DbConnection connection = storage.ProviderFactory.CreateConnection())
                {
                    connection.ConnectionString = connectionParams.ConnectionString();
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = $"DELETE FROM {tableName} {@where}";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// In manual mode, asks for confirmation with a page estimate of 28 rows per A4 page.
        /// Example: 100 rows gives ceil(3.57) = 4 pages; more than 280 rows switches to the warning
        /// icon. Then it drops the hidden columns from the passed table, which changes the caller's
        /// copy, builds the default file name and renders through PrintToXslFo.
        /// </summary>
        private static void PrintRows(DataTable filteredDt, bool manualSelected, bool autoSave, List<IUser> mediciDestinatari)
        {
            try
            {
                var answerYes = true;
                if (!autoSave)
                {
                    var rowsCount = filteredDt.Rows.Count;
                    var selectedDescription = manualSelected
                                              ? (rowsCount == 1 ? "la riga selezionata" : $"le {rowsCount} righe selezionate")
                                              : (rowsCount == 1 ? "la riga visualizzata" : $"le {rowsCount} righe visualizzate");

                    if (rowsCount == 0)
                    {
                        TopMostMessageBox.Show($"Nessuna riga selezionata.", "MilleImporter");
                        answerYes = false;
                    }
                    else
                    {
                        answerYes = TopMostMessageBox.Show(
                            $"{(rowsCount > 280 ? "ATTENZIONE: stai mandando in stampa " + selectedDescription + ". " : "Stai mandando in stampa " + selectedDescription + ". ")}{(rowsCount > 28 ? $"Corrispondono a {Math.Ceiling(rowsCount / 28.0)} pagine (in formato A4) da inviare alla stampante o su file PDF." : string.Empty)}" +
                            Environment.NewLine + Environment.NewLine +
                            "Continuare?",
                            "MilleImporter",
                            MessageBoxButtons.YesNo,
                            rowsCount > 280 ? MessageBoxIcon.Warning : MessageBoxIcon.Information) == DialogResult.Yes;
                    }
                }

                if (answerYes)
                {
                    filteredDt.Columns.Remove("ID riga");
                    filteredDt.Columns.Remove("ID paziente");
                    filteredDt.Columns.Remove("Data notifica");

                    string defaultFileName;
                    if (autoSave)
                    {
                        // The automatic name uses the first three letters of the type and the
                        // reception date of the first row, e.g. REF_<date>.pdf. The Tipo column is
                        // then dropped, because ArchiveAndDeleteExpired passes one type per table.
                        var type = filteredDt.Rows[0].Field<string>("Tipo").Substring(0, 3);
                        var date = filteredDt.Rows[0].Field<string>("Data ricezione");
                        defaultFileName = $"{type}_{date}.pdf";

                        filteredDt.Columns.Remove("Tipo");
                    }
                    else
                    {
                        // The manual name starts with "Report_manuale" and adds each detail that
                        // has a single value in the rows. A doctor or type with a single value is
                        // also dropped as a column, because it is in the name. Example: one
                        // doctor, two types and one date give Report_manuale_<doctor>_<date>.pdf,
                        // keeping the Tipo column.
                        var filenames = new List<string> { "Report_manuale" };

                        if (filteredDt.Columns.Contains("Medico"))
                        {
                            var distinctValues = filteredDt.DefaultView.ToTable(true, "Medico").Rows;
                            var removeColumn = distinctValues.Count == 1;

                            if (removeColumn) filenames.Add(distinctValues[0].ItemArray[0].ToString().Replace(' ', '_'));

                            if (removeColumn) filteredDt.Columns.Remove("Medico");
                        }

                        if (filteredDt.Columns.Contains("Tipo"))
                        {
                            var distinctValues = filteredDt.DefaultView.ToTable(true, "Tipo").Rows;
                            var removeColumn = distinctValues.Count == 1;

                            if (removeColumn) filenames.Add(distinctValues[0].ItemArray[0].ToString().Substring(0, 3));

                            if (removeColumn) filteredDt.Columns.Remove("Tipo");
                        }

                        if (filteredDt.Columns.Contains("Data ricezione"))
                        {
                            var distinctValues = filteredDt.DefaultView.ToTable(true, "Data ricezione").Rows;

                            if (distinctValues.Count == 1) filenames.Add(distinctValues[0].ItemArray[0].ToString());
                        }

                        defaultFileName = $"{string.Join("_", filenames)}.pdf";
                    }

                    PrintToXslFo(
                        filteredDt,
                        autoSave,
                        GetArchivedPdfPath(mediciDestinatari),
                        defaultFileName);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Wraps the table in a DataSet named "Elenco_report" as table REPORT, writes it as XML and
        /// renders it with the REPORT_to_PDF.xsl resource through FOEngine. The table must not
        /// already belong to another DataSet, since a DataTable can be added to only one. Auto mode
        /// writes a unique file in the archive folder. Manual mode goes through a temporary file
        /// and the print dialog.
        /// </summary>
        private static void PrintToXslFo(DataTable filteredDt, bool autoSave, string defaultPath, string defaultFileName)
        {
            try
            {
                using (StringWriter sw = new StringWriter())
                {
                    #region Cursori

                    // The wait cursor is only used interactively. In auto mode this runs on a
                    // background task, where no UI feedback is wanted.
                    if (!autoSave)
                    {
                        Application.UseWaitCursor = true;
                        Cursor.Current = Cursors.WaitCursor;
                        Application.DoEvents();
                    }

                    #endregion Cursori

                    using (XmlWriter sr = XmlWriter.Create(sw))
                    {
                        DataSet ds = new DataSet("Elenco_report");
                        filteredDt.TableName = "REPORT";
                        ds.Tables.Add(filteredDt);
                        ds.WriteXml(sr);
                    }
                    string xslFileString = ManagerProxy.getInstance().XsltManager.getResource("REPORT_to_PDF.xsl");
                    string xmlString = sw.ToString();
                    FOEngine engine = new FOEngine();
                    var pdfBytes = engine.RenderToBytes(xslFileString, xmlString);
                    if (autoSave)
                    {
                        Directory.CreateDirectory(defaultPath);
                        // GetUniqueFilename is applied to the full target path, so an earlier
                        // archive file with the same name is not overwritten.
                        File.WriteAllBytes(Tools.GetUniqueFilename(Path.Combine(defaultPath, defaultFileName)), pdfBytes);
                    }
                    else
                    {
                        var tempPdfFullPath = Tools.GetUniqueFilename(Path.Combine(Path.GetTempPath(), "tempReport.pdf"));
                        File.WriteAllBytes(tempPdfFullPath, pdfBytes);

                        #region Stampante

                        Application.UseWaitCursor = false;
                        Cursor.Current = Cursors.Hand;
                        Application.DoEvents();
                        var fullPathFileNameForCustomPrint = string.Empty;

                        using (PdfDocument document = PdfDocument.Load(tempPdfFullPath))
                        {
                            using (PrintDocument pd = document.CreatePrintDocument())
                            {
                                PrintDialog pdg = new PrintDialog();
                                pdg.Document = pd;
                                // Choosing "Microsoft Print to PDF" opens a save dialog in the
                                // archive folder instead of printing, and the rendered temp file
                                // is later moved to the chosen name. Any other printer prints the
                                // PDF. Cancelling either dialog leaves no path, so the temp file
                                // is deleted.
                                if (pdg.ShowDialog() == DialogResult.OK)
                                {
                                    if (pdg.PrinterSettings.PrinterName == "Microsoft Print to PDF")
                                    {
                                        pd.PrinterSettings.PrintToFile = true;

                                        var dlgSaveFile = new SaveFileDialog();
                                        Directory.CreateDirectory(defaultPath);
                                        dlgSaveFile.InitialDirectory = defaultPath;
                                        dlgSaveFile.FileName = defaultFileName;
                                        dlgSaveFile.Filter = "PDF Document|*.pdf";
                                        if (dlgSaveFile.ShowDialog() != DialogResult.Cancel) { fullPathFileNameForCustomPrint = dlgSaveFile.FileName; }
                                    }
                                    else { pd.Print(); }
                                }
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(fullPathFileNameForCustomPrint))
                        {
                            // An existing file at the chosen path is removed first, because
                            // File.Move does not overwrite.
                            if (File.Exists(fullPathFileNameForCustomPrint)) File.Delete(fullPathFileNameForCustomPrint);
                            File.Move(tempPdfFullPath, fullPathFileNameForCustomPrint);
                        }
                        else
                        {
                            File.Delete(tempPdfFullPath);
                        }

                        #endregion Stampante
                    }
                }
            }
            catch (Exception ex)
            {
                // A message containing "cannot access", the text of the IOException for a file in
                // use, is reported as an open document. Every other error is rethrown.
                if (ex.Message.Contains("cannot access"))
                {
                    TopMostMessageBox.Show("ATTENZIONE: impossibile salvare il documento. Il documento risulta già aperto. Chiudere il documento prima di riprovare.",
                                                "MilleImporter",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Stop);
                }
                else { throw; }
            }
        }

        /// <summary>
        /// Same flow as PrintToXslFo, with a different renderer. The table's own XML is transformed
        /// by the REPORT_to_HTML.xsl file in the application's XSLT folder, and PdfUtils.XmlToPdfA2
        /// produces the PDF. Auto-save writes to the full file name passed in, made unique. The
        /// manual save dialog starts in the given folder without a default name.
        /// </summary>
        private static void PrintToPdfiumViewer(DataTable filteredDt, bool autoSave, string defaultPdfPathForManualSave, string filenameForAutoSave)
        {
            try
            {
                using (StringWriter sw = new StringWriter())
                {
                    #region Cursori

                    if (!autoSave)
                    {
                        Application.UseWaitCursor = true;
                        Cursor.Current = Cursors.WaitCursor;
                        Application.DoEvents();
                    }

                    #endregion Cursori

                    using (XmlWriter sr = XmlWriter.Create(sw))
                    {
                        filteredDt.WriteXml(sr);
                    }

                    var xmlString = sw.ToString();
                    var xslFullPathFileName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XSLT"), "REPORT_to_HTML.xsl");
                    var pdfBytes = PdfUtils.XmlToPdfA2(xmlString, xslFullPathFileName);
                    if (autoSave)
                    {
                        File.WriteAllBytes(Tools.GetUniqueFilename(filenameForAutoSave), pdfBytes);
                    }
                    else
                    {
                        var tempPdfFullPath = Tools.GetUniqueFilename(Path.Combine(Path.GetTempPath(), "tempReport.pdf"));

                        File.WriteAllBytes(tempPdfFullPath, pdfBytes);

                        #region Stampante

                        Application.UseWaitCursor = false;
                        Cursor.Current = Cursors.Hand;
                        Application.DoEvents();
                        var fullPathFileNameForCustomPrint = string.Empty;

                        using (PdfDocument document = PdfDocument.Load(tempPdfFullPath))
                        {
                            using (PrintDocument pd = document.CreatePrintDocument())
                            {
                                PrintDialog pdg = new PrintDialog();
                                pdg.Document = pd;
                                if (pdg.ShowDialog() == DialogResult.OK)
                                {
                                    if (pdg.PrinterSettings.PrinterName == "Microsoft Print to PDF")
                                    {
                                        pd.PrinterSettings.PrintToFile = true;

                                        var dlgSaveFile = new SaveFileDialog();
                                        Directory.CreateDirectory(defaultPdfPathForManualSave);
                                        dlgSaveFile.InitialDirectory = defaultPdfPathForManualSave;
                                        dlgSaveFile.Filter = "PDF Document|*.pdf";
                                        if (dlgSaveFile.ShowDialog() != DialogResult.Cancel) { fullPathFileNameForCustomPrint = dlgSaveFile.FileName; }
                                    }
                                    else { pd.Print(); }
                                }
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(fullPathFileNameForCustomPrint))
                        {
                            if (File.Exists(fullPathFileNameForCustomPrint)) File.Delete(fullPathFileNameForCustomPrint);
                            File.Move(tempPdfFullPath, fullPathFileNameForCustomPrint);
                        }
                        else
                        {
                            File.Delete(tempPdfFullPath);
                        }

                        #endregion Stampante
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("cannot access"))
                {
                    TopMostMessageBox.Show("ATTENZIONE: impossibile salvare il documento. Il documento risulta già aperto. Chiudere il documento prima di riprovare.",
                                                "MilleImporter",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Stop);
                }
                else { throw; }
            }
        }

        /// <summary>
        /// Paints an off-screen grid page by page into a PrintDocument. The grid is bound to the
        /// table and placed on a form that is shown once, so its layout exists for DrawToBitmap,
        /// and then hidden. Rows are fixed at 42 pixels under a 32-pixel header, and 27 rows fit a
        /// page. The form is closed in the finally block whatever happens.
        /// </summary>
        private static void PrintByBitmap(DataTable filteredDt, bool autoSave, string defaultPdfPathForManualSave, string filenameForAutoSave)
        {
            try
            {
                BindingSource bindsrc = new BindingSource();
                bindsrc.DataSource = filteredDt;

                DataGridView printDgv = new DataGridView();
                printDgv.DataSource = bindsrc;

                Form form = new Form();
                try
                {
                    form.Controls.Add(printDgv);
                    printDgv.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                    printDgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    printDgv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    printDgv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    printDgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                    printDgv.RowTemplate.Height = 42;
                    printDgv.ColumnHeadersHeight = 32;
                    printDgv.RowHeadersVisible = false;
                    form.Name = "Print preview";
                    form.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
                    form.AutoScaleMode = AutoScaleMode.Font;
                    form.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    form.Show();
                    form.Visible = false;

                    // Auto-saved pages give the surname and name columns 120 pixels. Dettaglio
                    // takes the remaining width, and the other unnamed columns size to their
                    // cells.
                    foreach (DataGridViewColumn column in printDgv.Columns)
                    {
                        column.MinimumWidth = 75;

                        if (column.Name.Equals("Cognome"))
                        {
                            column.Width = autoSave ? 120 : 100;
                        }
                        else if (column.Name.Equals("Nome"))
                        {
                            column.Width = autoSave ? 120 : 80;
                        }
                        else if (column.Name.Equals("Descrizione"))
                        {
                            column.Width = 80;
                        }
                        else if (column.Name.Equals("Info aggiuntive"))
                        {
                            column.Width = 75;
                        }
                        else if (!column.Name.Equals("Dettaglio"))
                        {
                            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
                        }
                        else
                        {
                            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }
                    }
                    printDgv.ScrollBars = ScrollBars.None;
                    printDgv.Columns.Cast<DataGridViewColumn>().ToList().ForEach(f => f.SortMode = DataGridViewColumnSortMode.NotSortable);
                    printDgv.ClearSelection();

                    PrintDocument printDoc = new PrintDocument();
                    var pageIndex = 1;

                    // evento del printDocument che cattura il momento in cui deve stampare la pagina i-esima
                    printDoc.PrintPage += new PrintPageEventHandler(delegate (object sender, PrintPageEventArgs e)
                    {
                        try
                        {
                            // The count leaves out the trailing new-row placeholder that a new
                            // DataGridView shows by default. Example with 60 rows: page 1 starts
                            // at 0, page 2 at 27, page 3 at 54. 60 > 81 is false on page 3, so
                            // that page is (60 - 54) * 42 + 32 = 284 pixels high and ends the job.
                            var rowCount = printDgv.Rows.Count - 1;
                            var firstDisplayedRowIndex = (pageIndex - 1) * 27; // Number of rows that fit the page
                            var morePages = rowCount > (pageIndex * 27); // Number of rows that fit the page
                            printDgv.Width = (int)Math.Floor((decimal)e.PageSettings.PrintableArea.Width);
                            printDgv.Height = morePages
                                            ? (int)Math.Floor((decimal)e.PageSettings.PrintableArea.Height)
                                            : ((rowCount - firstDisplayedRowIndex) * 42) + 32; // Last page to print
                            Bitmap bitmap = new Bitmap(printDgv.Width, printDgv.Height);
                            if (0 <= firstDisplayedRowIndex && firstDisplayedRowIndex < rowCount)
                                printDgv.FirstDisplayedScrollingRowIndex = firstDisplayedRowIndex;
                            printDgv.DrawToBitmap(bitmap, new Rectangle(0, 0, printDgv.Width, printDgv.Height));
                            // draw the bitmap without margins
                            e.Graphics.DrawImage(bitmap, e.PageSettings.PrintableArea.Left, e.PageSettings.PrintableArea.Top, printDgv.Width, printDgv.Height);
                            e.HasMorePages = morePages;
                            pageIndex++;
                        }
                        catch (Exception ex)
                        {
                            MilleImporter.LogError(ex.Message, ex);
                            throw;
                        }
                    });

                    if (autoSave)
                    {
                        // StandardPrintController prints without the progress dialog, and the
                        // output goes to a uniquely named file through "Microsoft Print to PDF".
                        printDoc.PrintController = new StandardPrintController();
                        printDoc.PrinterSettings.PrinterName = "Microsoft Print to PDF";
                        printDoc.PrinterSettings.PrintToFile = true;
                        printDoc.PrinterSettings.PrintFileName = Tools.GetUniqueFilename(filenameForAutoSave);
                        printDoc.Print();
                    }
                    else
                    {
                        PrintDialog dg = new PrintDialog();
                        dg.Document = printDoc;
                        if (dg.ShowDialog() == DialogResult.OK)
                        {
                            if (dg.PrinterSettings.PrinterName == "Microsoft Print to PDF")
                            {
                                printDoc.PrinterSettings.PrintToFile = true;

                                var dlgSaveFile = new SaveFileDialog();
                                dlgSaveFile.InitialDirectory = defaultPdfPathForManualSave;
                                dlgSaveFile.Filter = "PDF Document|*.pdf";
                                if (dlgSaveFile.ShowDialog() != DialogResult.Cancel)
                                {
                                    printDoc.PrinterSettings.PrintFileName = dlgSaveFile.FileName;
                                    printDoc.Print();
                                }
                            }
                            else
                            {
                                printDoc.Print();
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    if (ex.Message.Contains("cannot access"))
                    {
                        TopMostMessageBox.Show("ATTENZIONE: impossibile salvare il documento. Il documento risulta già aperto. Chiudere il documento prima di riprovare.",
                                                    "MilleImporter",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Stop);
                    }
                    else { throw; }
                }
                finally
                {
                    form.Close();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Renders the table through REPORT_to_HTML.xsl and PdfUtils.XmlToPdfA2 straight to the
        /// given file, made unique, with no dialogs or cursor changes. A file in use is reported,
        /// and other errors are rethrown.
        /// </summary>
        private static void PrintToPdf(DataTable filteredDt, bool autoSave, string defaultPdfPathForManualSave, string filenameForAutoSave)
        {
            try
            {
                using (StringWriter sw = new StringWriter())
                {
                    using (XmlWriter sr = XmlWriter.Create(sw))
                    {
                        filteredDt.WriteXml(sr);
                    }

                    var xmlString = sw.ToString();
                    var xslFullPathFileName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XSLT"), "REPORT_to_HTML.xsl");
                    var pdfBytes = PdfUtils.XmlToPdfA2(xmlString, xslFullPathFileName);
                    File.WriteAllBytes(Tools.GetUniqueFilename(filenameForAutoSave), pdfBytes);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("cannot access"))
                {
                    TopMostMessageBox.Show("ATTENZIONE: impossibile salvare il documento. Il documento risulta già aperto. Chiudere il documento prima di riprovare.",
                                                "MilleImporter",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Stop);
                }
                else { throw; }
            }
        }

        /// <summary>
        /// Starts from a copy of the rows the bound view currently exposes, so active filters
        /// apply. If rows are selected, the copy is emptied and refilled from those rows. Cells are
        /// copied by column index, which ignores the user's display order and relies on grid
        /// columns and table columns both following COLUMN_NAMES. The result is then sorted by the
        /// glyph column, or by surname and name.
        /// </summary>
        private DataTable GetFilterdRows(out bool manualSelected)
        {
            DataTable result;
            try
            {
                result = (dgv.DataSource as BindingSource).DataSource as DataTable;
                result = result.DefaultView.ToTable(); // we have to copy the DataTable

                manualSelected = false;
                if (dgv.SelectedRows.Count > 0)
                {
                    manualSelected = true;
                    result.Rows.Clear();

                    foreach (DataGridViewRow row in dgv.SelectedRows)
                    {
                        DataRow dr = result.Rows.Add();

                        var arrayElement = 0;
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            dr[arrayElement++] = cell.Value;
                        }
                    }
                }

                var orderingColumn = dgv.Columns.Cast<DataGridViewColumn>().Where(c => !c.HeaderCell.SortGlyphDirection.Equals(SortOrder.None)).FirstOrDefault();
                if (orderingColumn != null)
                {
                    result.DefaultView.Sort = $"[{orderingColumn.HeaderText}] {(orderingColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? "ASC" : "DESC")}";
                }
                else
                {
                    result.DefaultView.Sort = "Cognome ASC, Nome ASC";
                }
                // ToTable is needed so that the returned rows themselves follow the sort, not just
                // the view over them.
                result = result.DefaultView.ToTable(); // Please do not remove it, wonder DataView... ;-)
            }
            catch (Exception) { throw; }
            return result;
        }

        /// <summary>
        /// Only auto-filter columns are touched, so this does nothing on plain columns.
        /// </summary>
        private void EnableGridFilter(bool isEnabled)
        {
            try
            {
                foreach (var column in dgv.Columns)
                {
                    if (column is DataGridViewAutoFilterTextBoxColumn)
                        ((DataGridViewAutoFilterTextBoxColumn)column).FilteringEnabled = isEnabled;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Removes all auto-filters on the grid. The rebinding then updates the status labels
        /// through DataBindingComplete.
        /// </summary>
        private void ShowAllLabel_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridViewAutoFilterColumnHeaderCell.RemoveFilter(dgv);
                dgv.ClearSelection();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The folder name is built from the first doctor: "Dati scaricati per SURNAME Name" when
        /// there is only one doctor, otherwise "Dati scaricati". It sits under the regional
        /// archive-path property when set, or under Reports in the Millewin directory. Example: one
        /// doctor named Rossi Anna gives &lt;Millewin&gt;/Reports/Dati scaricati per ROSSI Anna.
        /// The list must not be empty.
        /// </summary>
        private static string GetArchivedPdfPath(List<IUser> mediciDestinatari)
        {
            try
            {
                var regionCode = mediciDestinatari[0].CodiceRegione;

                var folderName = (mediciDestinatari.Count == 1)
                               ? "Dati scaricati" + $" per {mediciDestinatari[0].Cognome?.ToUpper() + " " +
                                                            CultureInfo.CurrentCulture.TextInfo.ToTitleCase(mediciDestinatari[0].Nome?.ToLower()) + ""}"
                               : "Dati scaricati";
                var customDefaultFolder = (string)ManagerProxy.getInstance()
                                                              .PropertiesManager
                                                              .getResourceForRegion("mw_gate", "MILLE_IMPORTER_path_cartella_pdf_archiviati_automaticamente", regionCode);

                return Path.Combine(!string.IsNullOrWhiteSpace(customDefaultFolder)
                                    ? customDefaultFolder
                                    : Path.Combine(Tools.GetMillewinDir(), "Reports"), folderName);
            }
            catch (Exception) { throw; }
        }

        private static bool IsAutoFilterActive(string regionCode)
        {
            try
            {
                // A missing property turns auto filter on. Any set value other than exactly "yes"
                // turns it off.
                return ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_IMPORTER_mostra_filtro", regionCode))?.Equals("yes") ?? true;
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// "ALL", or a missing property, gives every ResourceStatus name. Otherwise the value is
        /// split on "|" and names that are not enum members are dropped. Example:
        /// "ACQUISITO|XYZ|SOSPESO" gives ACQUISITO and SOSPESO. If nothing valid remains, five
        /// default statuses are returned instead of an empty list.
        /// </summary>
        private static List<string> GetActiveStatusList(string regionCode)
        {
            var activeStatusList = new List<string>();
            try
            {
                var activeStatusListString = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_IMPORTER_lista_status_visualizzati", regionCode) ?? "ALL";
                if (activeStatusListString.Equals("ALL"))
                {
                    activeStatusList = Enum.GetNames(typeof(ResourceStatus)).ToList();
                }
                else
                {
                    activeStatusList = activeStatusListString.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).Where(s => Enum.IsDefined(typeof(ResourceStatus), s)).ToList();
                }
            }
            catch (Exception) { throw; }

            if (activeStatusList.Count <= 0) return new List<string> { $"{ResourceStatus.ACQUISITO}", $"{ResourceStatus.AGGIORNATO}", $"{ResourceStatus.INVARIATO}", $"{ResourceStatus.DA_APPROVARE}", $"{ResourceStatus.IN_ELABORAZIONE}" }; // Default status list if empty
            return activeStatusList;
        }

        /// <summary>
        /// Returns the cached value if there is one. Otherwise it parses the regional property,
        /// falling back to 30 when it is absent or not an integer, and caches the result for every
        /// later call, whichever region is passed.
        /// </summary>
        private static int GetReportDaysBeforeDELETE(string regionCode)
        {
            try
            {
                var res = _doNotUse_GiorniPrimaDiCancellareReport ??
                          (int.TryParse(
                             (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_IMPORTER_giorni_prima_di_cancellare_REPORT", regionCode), out var tryPars)
                           ? tryPars : DEFAULT_REPORTS_DAYS_BEFORE_DELETE);
                _doNotUse_GiorniPrimaDiCancellareReport = res;
                return res;
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Same caching as GetReportDaysBeforeDELETE, for the archive age, with a fallback of 1
        /// day.
        /// </summary>
        private static int GetReportDaysBeforeARCHIVE(string regionCode)
        {
            try
            {
                var res = _doNotUse_GiorniPrimaDiArchiviareReport ??
                          (int.TryParse(
                             (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_IMPORTER_giorni_prima_di_archiviare_REPORT", regionCode), out var tryPars)
                           ? tryPars : DEFAULT_REPORTS_DAYS_BEFORE_ARCHIVE);
                _doNotUse_GiorniPrimaDiArchiviareReport = res;
                return res;
            }
            catch (Exception) { throw; }
        }

        #endregion private methods


        #region form/control events

        private void Form_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called on resize and after every load. The grid takes the height left by the header and
        /// footer, minus 36 pixels. Visible checkboxes are packed left to right with 10-pixel gaps;
        /// e.g. widths 94 and 64 place them at 10 and 114, and the panel is 188 wide. The panel is
        /// centred, and shown only when more than one type is visible.
        /// </summary>
        private void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                #region Grid, buttons and status bar

                dgv.Height = Height - pnlHeader.Height - pnlFooter.Height - 36;
                dgv.Width = this.Width - 15;

                statusStrip.Width = this.Width;

                #endregion Grid, buttons and status bar

                #region Resources panel

                var resourceCount = 0;
                var x = 10;
                if (chkAnagrafiche.Visible) { resourceCount++; chkAnagrafiche.Left = x; x += chkAnagrafiche.Width + 10; }
                if (chkReferti.Visible) { resourceCount++; chkReferti.Left = x; x += chkReferti.Width + 10; }
                if (chkVaccinazioni.Visible) { resourceCount++; chkVaccinazioni.Left = x; x += chkVaccinazioni.Width + 10; }
                pnlResources.Width = x;
                pnlResources.Left = (Width - pnlResources.Width) / 2;
                pnlResources.Visible = resourceCount > 1;

                #endregion Resources panel
            }
            catch (Exception) { throw; }
        }

        private void Form_Closed(object sender, FormClosedEventArgs e)
        {
            // Only a close by the user resets the vaccination status and refreshes it in Millewin.
            // Closes for other reasons leave the status as it is.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                MilleImporter._nextStatusToShowForVaccinations = ImportStatus.NO_ACTION;
                MilleImporter.RefreshStatusOnMillewin(_dataManager);
            }
        }

        /// <summary>
        /// Opens the patient's record in Millewin when Millewin is running, a data manager exists
        /// and the click is on a data row. The patient id and type come from hidden or visible
        /// cells by column name. An empty id shows a notice. The type selects the second argument:
        /// "13" for vaccinations, "21" for referti, empty otherwise.
        /// </summary>
        private void Dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (MilleImporter.IsProcessRunning("millewin") && _dataManager != null && e.RowIndex >= 0)
            {
                var columnIndex = dgv.Columns.IndexOf(dgv.Columns["attribute_id_paziente_mw"]);
                var attributeIdPazienteMw = dgv.Rows[e.RowIndex].Cells[columnIndex].Value.ToString();

                if (string.IsNullOrWhiteSpace(attributeIdPazienteMw))
                {
                    TopMostMessageBox.Show($"Assistito non presente in Millewin.{Environment.NewLine}{Environment.NewLine}Non è possibile accedere alla cartella clinica del paziente.",
                                            "MilleImporter",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Asterisk);
                    return;
                }

                // The window is minimised before the call so Millewin can come forward. A result
                // of 0 is reported as open windows in Millewin, and -1 as a function reserved to
                // doctors.
                WindowState = FormWindowState.Minimized;
                var columnIndex1 = dgv.Columns.IndexOf(dgv.Columns["tipo_risorsa"]);
                var resourceTypeCellValue = dgv.Rows[e.RowIndex].Cells[columnIndex1].Value.ToString();

                var res = _dataManager.SetCurrentPatient(
                            new IdMwPatient(attributeIdPazienteMw),
                            resourceTypeCellValue.Equals(ResourceType.VACCINAZIONE.ToString()) ? "13" : resourceTypeCellValue.Equals(ResourceType.REFERTO.ToString()) ? "21" : "");

                if (res == 0)
                {
                    TopMostMessageBox.Show($"Accesso non consentito alla cartella del paziente.{Environment.NewLine}{Environment.NewLine}Ci sono finestre aperte in Millewin: per non perdere il lavoro in corso, non è consentito l'accesso alla cartella dell'assistito.",
                                            "MilleImporter",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Asterisk);
                }
                else if (res == -1)
                {
                    TopMostMessageBox.Show($"Accesso non consentito alla cartella del paziente.{Environment.NewLine}{Environment.NewLine}Funzione riservata ai medici.",
                                            "MilleImporter",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Asterisk);
                }
            }
        }

        private void Dgv_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            try
            {
                // Keeps the row count label in line with the grid after a row is removed from it.
                lblRecords.Text = $"Righe: {dgv.Rows.Count}";
            }
            catch (Exception) { throw; }
        }

        private void Dgv_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Alt with Up or Down opens the filter list of the current cell's column when it
                // has an auto-filter header, and consumes the key. F5 reloads.
                if (e.Alt)
                {
                    if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                    {
                        if (dgv.CurrentCell != null)
                        {
                            var headerCell = dgv.CurrentCell.OwningColumn.HeaderCell as DataGridViewAutoFilterColumnHeaderCell;
                            if (headerCell != null)
                            {
                                headerCell.ShowDropDownList();
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                }

                if (e.KeyCode == Keys.F5)
                {
                    LoadData();
                }
            }
            catch (Exception) { throw; }
        }

        private void Dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A click on a header row, such as a sort click, restarts the timer, so the next
                // automatic reload waits a full interval.
                if (e.RowIndex == -1)
                {
                    timer.Stop();
                    timer.Start();
                }
            }
            catch (Exception) { throw; }
        }

        private void Dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Colours the status cell by value. RIFIUTATO and SCARTATO share the same colour, and
            // other values keep the default colour.
            if (dgv.Columns[e.ColumnIndex].Name == "status")
            {
                if (e.Value.ToString().Equals(ResourceStatus.ACQUISITO.ToString())) e.CellStyle.BackColor = Color.MediumSpringGreen;
                if (e.Value.ToString().Equals(ResourceStatus.AGGIORNATO.ToString())) e.CellStyle.BackColor = Color.PaleGreen;
                if (e.Value.ToString().Equals(ResourceStatus.INVARIATO.ToString())) e.CellStyle.BackColor = Color.Aquamarine;
                if (e.Value.ToString().Equals(ResourceStatus.SOSPESO.ToString())) e.CellStyle.BackColor = Color.LightYellow;
                if (e.Value.ToString().Equals(ResourceStatus.DA_APPROVARE.ToString())) e.CellStyle.BackColor = Color.Yellow;
                if (e.Value.ToString().Equals(ResourceStatus.RIFIUTATO.ToString())) e.CellStyle.BackColor = Color.LightSalmon;
                if (e.Value.ToString().Equals(ResourceStatus.SCARTATO.ToString())) e.CellStyle.BackColor = Color.LightSalmon;
            }
        }

        private void Dgv_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // Scrolls by the system's lines per notch, clamped to the first and last rows,
                // instead of the grid's own scrolling. Example: with 3 lines per notch, scrolling
                // up from row 2 lands on row 0.
                if (dgv.Rows.Count > 0)
                {
                    int currentIndex = dgv.FirstDisplayedScrollingRowIndex;
                    int scrollLines = SystemInformation.MouseWheelScrollLines;

                    if (e.Delta > 0)
                        dgv.FirstDisplayedScrollingRowIndex = Math.Max(0, currentIndex - scrollLines);
                    else if (e.Delta < 0)
                        dgv.FirstDisplayedScrollingRowIndex = Math.Min(dgv.Rows.Count - 1, currentIndex + scrollLines);
                }
            }
            catch (Exception) { throw; }
        }

        private void BtnReload_Click(object sender, EventArgs e)
        {
            // Stops the timer during the reload so no tick overlaps it, and restarts it only if it
            // was running.
            var restartTimer = timer.Enabled;
            if (restartTimer) timer.Stop();

            LoadData();

            if (restartTimer) timer.Start();
        }

        private void BtnPrint_Click(object sender, EventArgs e)
        {
            // Prints the selected rows, or all rows in the current view when none are selected.
            var dt = GetFilterdRows(out var manualSelected);
            PrintRows(dt, manualSelected, autoSave: false, _mediciDestinatari);
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the selected rows, or all rows in the current view, after the confirmation
            // in DeleteRows. The grid keeps showing them until the next load.
            var dt = GetFilterdRows(out var manualSelected);
            DeleteRows(dt, manualSelected, showMessage: true);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Dgv_Sorted(object sender, EventArgs e)
        {
            dgv.ClearSelection();
        }

        private void PnlFooter_MouseClick(object sender, MouseEventArgs e)
        {
            dgv.ClearSelection();
        }

        private void PnlHeader_Click(object sender, EventArgs e)
        {
            dgv.ClearSelection();
        }

        private void LblDescription_Click(object sender, EventArgs e)
        {
            dgv.ClearSelection();
        }

        /// <summary>
        /// A click outside any cell or header clears the selection, like the clicks on the panels
        /// and the label above.
        /// </summary>
        private void Dgv_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                var hitTestInfo = dgv.HitTest(e.X, e.Y);
                if (hitTestInfo.Type == DataGridViewHitTestType.None)
                {
                    dgv.ClearSelection();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Each checkbox change reloads at once with the new set of types.
        /// </summary>
        private void ChkResource_CheckedChange(object sender, EventArgs e)
        {
            LoadData();
        }

        #endregion form/control events


        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. PrepareForm overrides several of these grid settings later, such as
        /// column resizing. The window starts TopMost, which BringOnFront clears after it is first
        /// shown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MilleReporter));
            dgv = new DataGridView();
            pnlFooter = new Panel();
            pnlButtons = new Panel();
            btnClose = new Button();
            btnPrint = new Button();
            pnlResources = new Panel();
            chkVaccinazioni = new CheckBox();
            chkReferti = new CheckBox();
            chkAnagrafiche = new CheckBox();
            statusStrip = new StatusStrip();
            lblRecords = new ToolStripStatusLabel();
            lblFilterStatus = new ToolStripStatusLabel();
            lblShowAll = new ToolStripStatusLabel();
            pnlHeader = new Panel();
            btnInfo = new Button();
            lblDescription = new Label();
            timer = new System.Windows.Forms.Timer(components);
            ((ISupportInitialize)dgv).BeginInit();
            pnlFooter.SuspendLayout();
            pnlButtons.SuspendLayout();
            pnlResources.SuspendLayout();
            statusStrip.SuspendLayout();
            pnlHeader.SuspendLayout();
            SuspendLayout();
            // 
            // dgv
            // 
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToOrderColumns = true;
            dgv.AllowUserToResizeColumns = false;
            dgv.AllowUserToResizeRows = false;
            dgv.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            dgv.Location = new Point(0, 50);
            dgv.Name = "dgv";
            dgv.ReadOnly = true;
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgv.Size = new Size(1265, 540);
            dgv.TabIndex = 0;
            dgv.CellClick += Dgv_CellClick;
            dgv.CellDoubleClick += Dgv_CellDoubleClick;
            dgv.CellFormatting += Dgv_CellFormatting;
            dgv.Sorted += Dgv_Sorted;
            dgv.UserDeletedRow += Dgv_UserDeletedRow;
            dgv.KeyDown += Dgv_KeyDown;
            dgv.MouseClick += Dgv_MouseClick;
            // 
            // pnlFooter
            // 
            pnlFooter.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            pnlFooter.Controls.Add(pnlButtons);
            pnlFooter.Controls.Add(pnlResources);
            pnlFooter.Controls.Add(statusStrip);
            pnlFooter.Location = new Point(0, 590);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(1265, 70);
            pnlFooter.TabIndex = 2;
            pnlFooter.MouseClick += PnlFooter_MouseClick;
            // 
            // pnlButtons
            // 
            pnlButtons.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            pnlButtons.Controls.Add(btnClose);
            pnlButtons.Controls.Add(btnPrint);
            pnlButtons.Location = new Point(1060, 37);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(195, 30);
            pnlButtons.TabIndex = 6;
            // 
            // btnClose
            // 
            btnClose.Location = new Point(105, 4);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(87, 23);
            btnClose.TabIndex = 8;
            btnClose.Text = "Chiudi";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += BtnClose_Click;
            // 
            // btnPrint
            // 
            btnPrint.Location = new Point(3, 4);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new Size(87, 23);
            btnPrint.TabIndex = 6;
            btnPrint.Text = "Stampa";
            btnPrint.UseVisualStyleBackColor = true;
            btnPrint.Click += BtnPrint_Click;
            // 
            // pnlResources
            // 
            pnlResources.Controls.Add(chkVaccinazioni);
            pnlResources.Controls.Add(chkReferti);
            pnlResources.Controls.Add(chkAnagrafiche);
            pnlResources.Location = new Point(472, 10);
            pnlResources.Name = "pnlResources";
            pnlResources.Size = new Size(320, 25);
            pnlResources.TabIndex = 7;
            // 
            // chkVaccinazioni
            // 
            chkVaccinazioni.AutoSize = true;
            chkVaccinazioni.Checked = true;
            chkVaccinazioni.CheckState = CheckState.Checked;
            chkVaccinazioni.Location = new Point(216, 4);
            chkVaccinazioni.Name = "chkVaccinazioni";
            chkVaccinazioni.Size = new Size(95, 17);
            chkVaccinazioni.TabIndex = 2;
            chkVaccinazioni.Text = "Vaccinazioni";
            chkVaccinazioni.UseVisualStyleBackColor = true;
            chkVaccinazioni.CheckedChanged += ChkResource_CheckedChange;
            // 
            // chkReferti
            // 
            chkReferti.AutoSize = true;
            chkReferti.Checked = true;
            chkReferti.CheckState = CheckState.Checked;
            chkReferti.Location = new Point(128, 4);
            chkReferti.Name = "chkReferti";
            chkReferti.Size = new Size(64, 17);
            chkReferti.TabIndex = 1;
            chkReferti.Text = "Referti";
            chkReferti.UseVisualStyleBackColor = true;
            chkReferti.CheckedChanged += ChkResource_CheckedChange;
            // 
            // chkAnagrafiche
            // 
            chkAnagrafiche.AutoSize = true;
            chkAnagrafiche.Checked = true;
            chkAnagrafiche.CheckState = CheckState.Checked;
            chkAnagrafiche.Location = new Point(10, 4);
            chkAnagrafiche.Name = "chkAnagrafiche";
            chkAnagrafiche.Size = new Size(94, 17);
            chkAnagrafiche.TabIndex = 0;
            chkAnagrafiche.Text = "Anagrafiche";
            chkAnagrafiche.UseVisualStyleBackColor = true;
            chkAnagrafiche.CheckedChanged += ChkResource_CheckedChange;
            // 
            // statusStrip
            // 
            statusStrip.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            statusStrip.Dock = DockStyle.None;
            statusStrip.Items.AddRange(new ToolStripItem[] { lblRecords, lblFilterStatus, lblShowAll });
            statusStrip.Location = new Point(0, 48);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new Size(217, 22);
            statusStrip.TabIndex = 3;
            // 
            // lblRecords
            // 
            lblRecords.AutoSize = false;
            lblRecords.Name = "lblRecords";
            lblRecords.Size = new Size(200, 17);
            // 
            // lblFilterStatus
            // 
            lblFilterStatus.Name = "lblFilterStatus";
            lblFilterStatus.Size = new Size(0, 17);
            lblFilterStatus.Visible = false;
            // 
            // lblShowAll
            // 
            lblShowAll.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblShowAll.IsLink = true;
            lblShowAll.LinkBehavior = LinkBehavior.HoverUnderline;
            lblShowAll.Name = "lblShowAll";
            lblShowAll.Size = new Size(75, 15);
            lblShowAll.Text = "Mostra &Tutti";
            lblShowAll.Visible = false;
            lblShowAll.Click += ShowAllLabel_Click;
            // 
            // pnlHeader
            // 
            pnlHeader.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            pnlHeader.Controls.Add(btnInfo);
            pnlHeader.Controls.Add(lblDescription);
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(1265, 50);
            pnlHeader.TabIndex = 3;
            pnlHeader.Click += PnlHeader_Click;
            // 
            // btnInfo
            // 
            btnInfo.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnInfo.AutoSize = true;
            btnInfo.Image = global::MilleImporter.Properties.Resources.information_32x32;
            btnInfo.Location = new Point(1210, 5);
            btnInfo.Name = "btnInfo";
            btnInfo.Size = new Size(38, 38);
            btnInfo.TabIndex = 1;
            btnInfo.UseVisualStyleBackColor = true;
            btnInfo.Click += BtnInfo_Click;
            // 
            // lblDescription
            // 
            lblDescription.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lblDescription.Font = new Font("Verdana", 8.5F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblDescription.Location = new Point(0, 0);
            lblDescription.Name = "lblDescription";
            lblDescription.Padding = new Padding(100, 0, 100, 0);
            lblDescription.Size = new Size(1265, 50);
            lblDescription.TabIndex = 2;
            lblDescription.Text = "Elenco delle ultime vaccinazioni scaricate.";
            lblDescription.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MilleReporter
            // 
            AutoScaleDimensions = new SizeF(7F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1264, 661);
            Controls.Add(pnlHeader);
            Controls.Add(dgv);
            Controls.Add(pnlFooter);
            Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "MilleReporter";
            Text = "Report dati scaricati";
            TopMost = true;
            FormClosed += Form_Closed;
            Load += Form_Load;
            Shown += MilleReporter_Shown;
            Resize += Form_Resize;
            ((ISupportInitialize)dgv).EndInit();
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            pnlButtons.ResumeLayout(false);
            pnlResources.ResumeLayout(false);
            pnlResources.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
