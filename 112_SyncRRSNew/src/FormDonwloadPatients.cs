/*
 * Lets a user search the remote service for patients, check some in a grid, and download them into
 * the local PostgreSQL database; it can instead resend guest doctors' data in the background. The
 * constructor works out which doctor id to act for, opens one NpgsqlConnection, and builds the
 * remote client (_remote) and the local store (_local). Every later handler reuses that connection
 * and its session-scoped temporary table list_patients_memory, which records which rows are
 * checked. A search fills the table by binary COPY, the grid shows a filtered DataTable copy of
 * it, and the download reads the checked rows back from the table. The caller gets its results
 * through codePatient, downloadSecondsTime and DialogResult, while the static task _t orders
 * background resends and decides who closes the clients.
 */
using CSharpVitamins;
using Google.Protobuf.WellKnownTypes;
using IMVC_Doctor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static NewRRS.Settings;
using Npgsql;


using Google.Protobuf.Collections;
using System.Diagnostics;
using ClientLibNewRRS;
using Utility;
using Microsoft.Extensions.Logging;
using LibNewRRS;
using Serilog;

namespace SyncRRS_New
{
    internal partial class FormDonwloadPatients : Form
    {
        /// <summary>
        /// Static, so every instance of this form shares one background resend task. A new resend
        /// or a download waits for it, and FormClosed leaves the clients open while it runs.
        /// </summary>
        private static Task? _t;
        /// <summary>
        /// Read by the caller. It holds the code of the patient to open after a download, an
        /// "Error..." text when setup fails or is cancelled, or empty after a failed download.
        /// </summary>
        public string? codePatient { get; set; } = "";
        /// <summary>
        /// Whole seconds taken by the last successful download, as a string. It stays empty
        /// otherwise.
        /// </summary>
        public string? downloadSecondsTime { get; set; } = "";
        /// <summary>
        /// _pa_medi starts as the id passed in. It is replaced by the chosen owner's userid when
        /// that id is not itself an owner with credentials. _pa_mediForFigure keeps the id passed
        /// in, and _ut_cf holds the owner's fiscal code read under SSO.
        /// </summary>
        private string? _pa_medi, _pa_mediForFigure, _ut_cf;
        /// <summary>
        /// Opened in the constructor and used by every handler. The temporary table lives in this
        /// connection's session, so the connection must stay open for the form's lifetime.
        /// </summary>
        private NpgsqlConnection? _SourceConnection;
        private Microsoft.Extensions.Logging.ILogger? _logger;
        /// <summary>
        /// Both are created in the constructor. They are closed either by FormClosed or by the
        /// resend task, whichever runs last.
        /// </summary>
        private ClientNewRRS? _remote;
        private MilleRRS? _local;

        /// <summary>
        /// Performs all setup. On several failures it sets codePatient to an error text and calls
        /// Close, and some branches return early, so the caller should check codePatient after
        /// construction. Any exception is shown, logged and rethrown.
        /// </summary>
        public FormDonwloadPatients(string? pa_medi, string MilleDSN)
        {
            NpgsqlTransaction? transaction = null;
            NpgsqlCommand? command = null;

            InitializeComponent();
            Dictionary<string, string> codici_fiscali = new();

            // Only the exact registry text "yes" turns SSO on. A missing value defaults to "no".
            bool SSO_attiva = "yes".Equals(Tools.getValueFromReg("", "SSO_attiva", "no"));

            _pa_mediForFigure = _pa_medi = pa_medi;

            Serilog.Events.LogEventLevel logLevel = SyncRRS_New.getLogLevel();
            // The log file is named after the sanitized id passed in, so each doctor gets a
            // separate download log. Serilog rolls it monthly or at 1 MB, keeps 5 files, and
            // shared: true lets several processes append to it.
            string logPath = Tools.getMillewinPath() + "log/" + Tools.SanitizeFileName(_pa_medi) + "_downloadPatients.log";
            Serilog.Core.Logger serilogLoggerTarget = new LoggerConfiguration()
                .MinimumLevel.Is(logLevel)
                .WriteTo.File(logPath,
                              restrictedToMinimumLevel: logLevel,
                              outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                              fileSizeLimitBytes: 1048576L,
                              shared: true,
                              rollingInterval: RollingInterval.Month,
                              rollOnFileSizeLimit: true,
                              retainedFileCountLimit: 5)
                .CreateLogger();
            serilogLoggerTarget.Information($"Loglevel = {logLevel}");

            // Wraps the Serilog logger as a Microsoft.Extensions.Logging ILogger, the type the
            // library classes below expect.
            _logger = LoggerFactory.Create(builder => builder.AddSerilog(serilogLoggerTarget)).CreateLogger<LibNewRRS.Logger>();

            dataGridViewListPatients.CellFormatting += dataGridViewListPatients_CellFormatting;
            Text = "Scarico dei pazienti dalla medicina di rete";

            try
            {
                // RECUPERO IL CODICE FISCALE DEL TITOLARE E LA CHIAVE
                string connectionString = GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString();

                // The connection string is derived from the DSN name. The connection opened here
                // is the one every later query uses.
                _SourceConnection = new NpgsqlConnection(connectionString);
                _SourceConnection.Open();

                // The shared instance is created only when GetIstance() returns null. An existing
                // instance keeps whatever it was built with.
                if (NewRRS.MillewinDB.GetIstance() is null)
                {
                    NewRRS.MillewinDB.GetIstance(_SourceConnection, new view(), _logger);
                }

                string? result = null;
                bool anyOwnerWithNotEmptyValue = true;

                // Every step up to the commit at the end runs in one transaction, including the
                // temporary table creation. On error it is rolled back.
                transaction = _SourceConnection.BeginTransaction();

                // Checks whether the id is an owner (tipo_utente 'T'). Without SSO the owner must
                // also have a PSSP_RRS_9 option row, otherwise nothing matches. The join can
                // return one row per option, but only the first row is read.
                string selectsql = "SELECT  users.nomepass, COALESCE(users.ut_cf,'')  FROM users JOIN user_opzioni ON users.userid = user_opzioni.userid " +
                                                                  "WHERE  users.userid = @pa_medi AND users.tipo_utente = 'T'";
                if (!SSO_attiva) selectsql = "SELECT  users.nomepass, COALESCE(users.ut_cf,'')  FROM users JOIN user_opzioni ON users.userid = user_opzioni.userid " +
                                                                  "WHERE  users.userid = @pa_medi AND users.tipo_utente = 'T'  AND user_opzioni.opzione = 'PSSP_RRS_9'";


                using (command = new(selectsql, _SourceConnection, transaction))
                {
                    command.Parameters.AddWithValue("@pa_medi", _pa_medi ?? "");
                    using (NpgsqlDataReader reader2 = command.ExecuteReader())
                    {
                        // Read() is called so a first row can be fetched. HasRows then tells
                        // whether any matching row exists at all.
                        reader2.Read();
                        anyOwnerWithNotEmptyValue = reader2.HasRows;
                        if (SSO_attiva && anyOwnerWithNotEmptyValue)
                        {
                            _ut_cf = reader2.GetString(1);
                            // Under SSO, the owner's own fiscal code (an empty string when ut_cf
                            // is null) is the value later passed to the remote client.
                            codici_fiscali[_pa_medi] = _ut_cf;
                        }
                    }

                    _pa_mediForFigure = _pa_medi;
                    // The id is not an owner with credentials. The code therefore looks in figure
                    // for owners this user is linked to as C, S or T, skipping users marked as
                    // guests.
                    if (!anyOwnerWithNotEmptyValue)
                    {
                        if (SSO_attiva)
                        {
                            // Column 0 is the part of the option value before the first '|', used
                            // as the chooser label. Column 1 is the owner's userid and column 2 is
                            // that owner's fiscal code.
                            command.CommandText = "SELECT  SUBSTR( valore, 1, POSITION( '|' IN valore) - 1 ), figure.fi_medi, COALESCE(u.ut_cf, '')  FROM figure JOIN user_opzioni ON figure.fi_medi = user_opzioni.userid JOIN users u ON u.userid = figure.fi_medi\r\n" +
                                                  "                                                                  WHERE COALESCE(u.sono_ospite,'') != 'S' AND figure.fi_funz in ( 'C', 'S', 'T' ) AND ut_code = @pa_medi";
                        }
                        else
                        {
                            command.CommandText = "SELECT  SUBSTR( valore, 1, POSITION( '|' IN valore) - 1 ), figure.fi_medi, COALESCE(u.ut_cf, '')  FROM figure JOIN user_opzioni ON figure.fi_medi = user_opzioni.userid JOIN users u ON u.userid = figure.fi_medi\r\n" +
                                                  "                                                                  WHERE COALESCE(u.sono_ospite,'') != 'S' AND figure.fi_funz in ( 'C', 'S', 'T' ) AND ut_code = @pa_medi AND user_opzioni.opzione = 'PSSP_RRS_9'";

                        }
                        using (NpgsqlDataReader reader3 = command.ExecuteReader())
                        {
                            reader3.Read();
                            if (reader3.HasRows)
                            {
                                // owners maps each label to an owner userid, and a repeated label
                                // keeps the last userid read. codici_fiscali maps each owner
                                // userid to its fiscal code for the SSO branch below.
                                Dictionary<string, string> owners = new();
                                owners[reader3.GetString(0)] = reader3.GetString(1);
                                codici_fiscali[reader3.GetString(1)] = reader3.GetString(2);
                                while (reader3.Read())
                                {
                                    owners[reader3.GetString(0)] = reader3.GetString(1);
                                    codici_fiscali[reader3.GetString(1)] = reader3.GetString(2);
                                }
                                // With two or more distinct labels the user picks one. With
                                // exactly one label it is taken directly.
                                if (owners.Count > 1)
                                {
                                    FormChoiceOwner form = new(owners.Keys.ToList());
                                    try
                                    {
                                        var windowHandle = Tools.GetMainWindowHandle("millewin");
                                        // When the host main window handle is found, the chooser
                                        // is shown modal to it through a temporary NativeWindow,
                                        // and the handle is released afterwards. Otherwise it is
                                        // shown without an owner window.
                                        if (windowHandle != IntPtr.Zero)
                                        {
                                            NativeWindow wnd32 = new NativeWindow();
                                            wnd32.AssignHandle(windowHandle);
                                            form.ShowDialog(wnd32);
                                            wnd32.ReleaseHandle();
                                        }
                                        else
                                        {
                                            form.ShowDialog();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("Errore durante la creazione dell'handle della finestra.", ex.Message);
                                        throw ex;
                                    }
                                    // An empty choice cancels setup, and the caller then sees
                                    // codePatient starting with "Error".
                                    if (string.IsNullOrEmpty(form.result))
                                    {
                                        codePatient = "Error: operazione annullata.";
                                        Close();
                                        return;
                                    }
                                    result = form.result;
                                }
                                else
                                {
                                    result = owners.First().Key;
                                }
                                reader3.Close();
                                _logger.LogDebug("The partner is downloading patients for doctor: " + result);
                                // From here on, _pa_medi is the chosen owner's userid.
                                // Credentials, the remote client and all later queries act for
                                // that owner.
                                _pa_medi = owners[result];
                            }
                            else
                            {
                                // No figure row matched. Without SSO this includes links whose
                                // owner lacks the PSSP_RRS_9 option.
                                MessageBox.Show("Non si è  abilitati allo scarico pazienti dalla medicina di rete, impossibile procedere con l'operazione richiesta.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                codePatient = "Error: collaboratore/segretaria non abilitato/a o titolare senza credenziali.";
                                Close();
                                return;
                            }
                        }
                    }
                    //CREAZIONE TABELLA TEMPORANEA
                    command.Parameters.Clear();
                    // IF NOT EXISTS followed by the DELETE leaves an empty table whether or not
                    // the session already had one. checked starts false for every row loaded by
                    // COPY, codice is the patient key that every later update uses, and userid is
                    // the patient's owner.
                    command.CommandText = "CREATE TEMPORARY TABLE IF NOT EXISTS list_patients_memory " +
                                                                "(" +
                                                                "checked          boolean     DEFAULT  'f'," +
                                                                "privacy          varchar(1)  ," +
                                                                "nominativo       varchar(50) ," +
                                                                "nascita          varchar(10) ," +
                                                                "codice_fiscale   varchar(16) ," +
                                                                "titolare         varchar(25) NOT NULL," +
                                                                "codice           varchar(22) NOT NULL," +
                                                                "userid           varchar(7)  NOT NULL," +
                                                                "revoca           varchar(10) " +

                                                                "); DELETE FROM list_patients_memory;";

                    command.ExecuteNonQuery();
                    // Builds the credential by concatenating the PSSP_RRS_9 value with the
                    // PSSP_RRS_9_2 value, or with '' when the second option is absent. CONCAT
                    // treats a missing first value as empty as well.
                    command.CommandText = "SELECT  CONCAT( (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @pa_medi), " +
                                                                     " (CASE WHEN (SELECT COUNT(*) FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2' and userid = @pa_medi ) > 0 \r\n" +
                                             "                                         THEN (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2'  and userid = @pa_medi)   ELSE ''    END)   ) AS password_completa;";
                    command.Parameters.AddWithValue("@pa_medi", _pa_medi ?? "");
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        reader.Read();
                        if (reader.HasRows || SSO_attiva)
                        {
                            string fiscalCode = string.Empty;
                            bool endpointClient = true;

                            // Under SSO the fiscal code comes from the dictionary filled above for
                            // the current _pa_medi. A missing key means neither query stored one
                            // for this id, so setup stops.
                            if (SSO_attiva)
                            {
                                if (_pa_medi == null || !codici_fiscali.ContainsKey(_pa_medi))
                                {
                                    _logger.LogError($"StartAllineaCloud: pa_medi is {_pa_medi} codici_fiscali.ContainsKey:{_pa_medi != null && codici_fiscali.ContainsKey(_pa_medi)}");
                                    codePatient = "Error";
                                    Close();
                                    return;
                                }
                                fiscalCode = codici_fiscali[_pa_medi];
                            }
                            else
                            {
                                // Without SSO, the concatenated value from the query above is what
                                // gets passed as fiscalCode.
                                fiscalCode = reader.GetString(0);
                            }
                            // The reader must be closed before any other command runs on this
                            // connection, because Npgsql allows only one open reader per
                            // connection.
                            reader.Close();
                            // _pa_medi is passed by ref, so CreateInstance can change it. result
                            // is the chosen label, or null when the id passed in is itself an
                            // owner.
                            _remote = ClientNewRRS.CreateInstance(ref _pa_medi, fiscalCode, endpointClient, _logger, result, false, MilleDSN);
                            if (_remote is null)
                            {
                                MessageBox.Show("Impossibile connettersi al CLOUD", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                codePatient = "Error";
                                Close();
                            }
                            // The local store shares the same connection. A null remote client or
                            // a disabled local store shows a message and requests Close.
                            _local = new MilleRRS(_SourceConnection, false, _logger);
                            if (!_local.isEnabled())
                            {
                                MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                codePatient = "Error";
                                Close();
                            }
                        }
                        else
                        {
                            MessageBox.Show("Non sono state impostate credenziali CLOUD", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            codePatient = "Error";
                            Close();
                        }
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                // Credential errors are recognized by case-insensitive text in the exception
                // message: "password scaduta", "password invalida" or "credenziali bloccate".
                if (e.Message.ToLower().Contains("password scaduta") || e.Message.ToLower().Contains("password invalida") || e.Message.ToLower().Contains("credenziali bloccate"))
                {
                    ShowBaloon("Attenzione errore << NewRRS >>", "Non è stato possibile effettuare il collegamento al Cloud per errore durante la validazione delle credenziali: " + e.Message);
                    // eliminazione delle credenziali
                    transaction?.Rollback();
                    // The transaction is rolled back and nulled here, so the outer rollback below
                    // is skipped. The DELETE then runs without a transaction and takes effect at
                    // once, removing the stored PSSP_RRS_9 option for the current _pa_medi.
                    transaction = null;
                    using (NpgsqlCommand deleteCommand = new("DELETE FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @pa_medi", _SourceConnection))
                    {
                        deleteCommand.Parameters.AddWithValue("@pa_medi", _pa_medi ?? "");
                        deleteCommand.ExecuteNonQuery();
                    }
                    _logger.LogInformation("Delete from user_opzioni invalid credential, userid:" + _pa_medi + ".");
                }
                else
                {
                    string msg;
                    // A timeout message is replaced with a fixed text. Any other message is shown
                    // as it is.
                    if (e.Message.Contains("Timeout dell'operazione"))
                    {
                        msg = "Connessione non riuscita, causa timeout in fase di autenticazione.";
                    }
                    else
                    {
                        msg = e.Message;
                    }
                    ShowBaloon("Attenzione", msg);
                    _logger.LogError("Error in Create Temporary Table: SQL: " + command?.CommandText + " " + e.Message + "  " + e.StackTrace.ToString() + " " + e.Data + " " + e.ToString() + " ");

                }
                // After either branch the exception propagates to whoever constructed the form.
                transaction?.Rollback();
                throw e;

            }
        }

        /// <summary>
        /// Shows a modal BaloonTip with the given title and message. The call blocks until the tip
        /// is closed, including when it is called from the resend task.
        /// </summary>
        private void ShowBaloon(string title, string msg)
        {
            BaloonTip frmbaloon = new()
            {
                Text = title,
                richTextBox1 =
                {
                    Text = msg
                }
            };

            _ = frmbaloon.ShowDialog();
        }

        private void Annulla_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Colors whole rows by revocation date and adds a tooltip to checkbox cells. A revocation
        /// dated today parses to midnight, which is earlier than DateTime.Now, so it gets
        /// LightCoral; only later dates get LightSalmon. Text that does not parse leaves the color
        /// unchanged.
        /// </summary>
        private void dataGridViewListPatients_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex == dataGridViewListPatients.Columns["Data_revoca"].Index && e.Value != null)
            {
                if (DateTime.TryParse(e.Value.ToString(), out DateTime dataRevoca))
                {
                    if (dataRevoca >= DateTime.Now)
                    {
                        dataGridViewListPatients.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightSalmon;
                    }
                    else if (dataRevoca < DateTime.Now)
                    {
                        dataGridViewListPatients.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightCoral;
                    }
                }
            }
            if (e.RowIndex > -1 && e.ColumnIndex == dataGridViewListPatients.Columns["Selezionato"].Index && e.Value != null)
            {
                dataGridViewListPatients.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Seleziona paziente da scaricare.";
            }
        }

        /// <summary>
        /// Commits a pending checkbox edit right away, so CellValueChanged fires on the click
        /// itself rather than when the user leaves the cell. Without this, the temporary table
        /// would not follow each click.
        /// </summary>
        private void dataGridViewListPatients_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Se la cella corrente ha subito una modifica, eseguire il commit delle modifiche e aggiornare DataGridView
            if (dataGridViewListPatients.IsCurrentCellDirty)
            {
                dataGridViewListPatients.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Mirrors a click on "Selezionato" into the temporary table by flipping checked rather
        /// than writing the new value. The grid and the table therefore stay aligned only while
        /// each click raises exactly one change. Every row with the same codice flips together.
        /// </summary>
        public void dataGridViewListPatients_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Se la cella modificata è una checkbox
            if (dataGridViewListPatients.Columns[e.ColumnIndex].Name == "Selezionato")
            {
                int rowIndex = e.RowIndex;
                string codice = dataGridViewListPatients.Rows[rowIndex].Cells["Codice"].Value.ToString();
                using NpgsqlCommand updateCommand = new("UPDATE list_patients_memory SET checked = NOT checked WHERE codice = @codice;", _SourceConnection);
                updateCommand.Parameters.AddWithValue("@codice", codice ?? "");
                updateCommand.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Asks for confirmation when all three search fields are empty, since an unfiltered list
        /// can take minutes to fetch. Answering No aborts the search.
        /// </summary>
        private void btCerca_Click(object sender, EventArgs e)
        {
            // Controllo se i TextBox sono vuoti
            if (string.IsNullOrEmpty(textBoxCognome.Text) && string.IsNullOrEmpty(textBoxNome.Text) && string.IsNullOrEmpty(textBoxCodiceFiscale.Text) &&
                 MessageBox.Show("E' necessario impostare  un criterio di ricerca prima di procedere allo scarico della lista dei pazienti,  l'operazione potrebbe richiedere alcuni minuti, proseguire lo stesso ?",
                  "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No
             )
            {
                return;
            }

            // DoEvents lets the wait cursor appear before the blocking remote call below.
            Application.UseWaitCursor = true;
            Application.DoEvents();

            try
            {

                // Drops unchecked rows from the previous search but keeps checked ones, so
                // selections accumulate across searches.
                using (NpgsqlCommand command = new("DELETE FROM list_patients_memory where checked = false;", _SourceConnection))
                {
                    command.ExecuteNonQuery();
                    NewRRS.Box box = new();

                    box.Parameters["cognome"] = textBoxCognome.Text.Trim();
                    box.Parameters["nome"] = textBoxNome.Text.Trim();
                    // The fiscal code box is multiline. Removing spaces and line breaks turns
                    // pasted, comma-separated codes into one comma-separated list.
                    box.Parameters["codice_fiscale"] = textBoxCodiceFiscale.Text.Replace(" ", "").Replace("\r", "").Replace("\n", "");
                    box.Parameters["pa_medi"] = _pa_medi;
                    // These flags are fixed for every search. The H12 checkbox does not change the
                    // request; it only filters the grid in set_rowfilter.
                    box.Parameters["LP"] = "NO";
                    box.Parameters["H12"] = "YES";

                    // .Result blocks the UI thread until the remote list arrives.
                    NewRRS.Box result = _remote.get_download_patients_list(box).Result;

                    if (result.Data.ContainsKey("list_patients"))
                    {
                        // The returned bytes go straight into a binary COPY, so they must already
                        // be in PostgreSQL binary COPY format with the eight listed columns in
                        // this order. checked takes its default of false.
                        using (var writer = _SourceConnection.BeginRawBinaryCopy("COPY list_patients_memory( privacy, nominativo, nascita, codice_fiscale, titolare, codice, userid, revoca ) FROM  STDin BINARY"))
                        {
                            byte[] list = result.Data["list_patients"].ToByteArray(); writer.Write(list, 0, list.Length);
                        }

                        // Removes new unchecked duplicates of patients that were already checked,
                        // so such a patient appears once and stays selected. For example, if code
                        // X was checked before and the search returns X again, the new unchecked X
                        // row is deleted.
                        command.CommandText = "DELETE FROM list_patients_memory WHERE codice IN (SELECT codice FROM list_patients_memory WHERE checked = true) and checked = false";
                        command.ExecuteNonQuery();

                        // When several fiscal codes were searched (the list contains a comma),
                        // every row in the table is marked checked.
                        if (box.Parameters["codice_fiscale"].Contains(","))
                        {
                            command.CommandText = "UPDATE list_patients_memory SET checked = true;";
                            command.ExecuteNonQuery();
                        }
                        // load_data must run first, because set_rowfilter filters the DataTable
                        // that load_data binds.
                        load_data(command);
                        set_rowfilter();
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.LogError("get_list_patients: " + ex.Message);
                throw ex;
            }
            Application.UseWaitCursor = false;
            dataGridViewListPatients.Cursor = this.Cursor;
        }

        /// <summary>
        /// Replaces the command text and rebuilds the grid from the whole temporary table. The
        /// aliases become the grid column names that other handlers look up, such as "Selezionato",
        /// "Paziente" and "Data_revoca". ORDER BY 2 sorts by nominativo.
        /// </summary>
        private void load_data(NpgsqlCommand? command)
        {

            // fill table view
            command.CommandText = "SELECT checked as \"Selezionato\", nominativo AS \"Paziente\", nascita AS \"Nato il\", codice_fiscale AS \"Cod fiscale\", privacy AS \"Privacy\", titolare AS \"Titolare\" , revoca AS  \"Data_revoca\", codice, userid FROM list_patients_memory ORDER BY 2";
            using (var dataAdap = new NpgsqlDataAdapter(command))
            {
                DataTable tbl = new();
                dataAdap.Fill(tbl);
                dataGridViewListPatients.DataSource = tbl;
                dataGridViewListPatients.AllowUserToAddRows = false;
                // Only the checkbox column is editable, and it gets a fixed width of 80.
                foreach (DataGridViewColumn col in dataGridViewListPatients.Columns)
                {
                    if (col.Name != "Selezionato")
                    {
                        col.ReadOnly = true;

                    }
                    else
                    {
                        col.ReadOnly = false;
                        col.Width = 80;
                    }
                }
                // codice and userid are hidden from view but stay in the DataTable, where the row
                // filter and the download still use them.
                dataGridViewListPatients.Columns["codice"].Visible = false;
                dataGridViewListPatients.Columns["userid"].Visible = false;
            }
        }

        /// <summary>
        /// Builds a DataView RowFilter from three conditions joined with AND. Filtering only hides
        /// rows in the grid and never touches the temporary table, so checked rows that are hidden
        /// are still downloaded.
        /// </summary>
        private void set_rowfilter()
        {
            //Filtro dei pazienti tramite rowfilter
            if (dataGridViewListPatients.Rows == null || dataGridViewListPatients.Rows.Count == 0) return;

            DateTime today = DateTime.Today;
            // With "Mostra revocati" unchecked, a row shows only when Data_revoca is empty or
            // converts to a date after today, so revocations dated today or earlier are hidden.
            // "(1=1)" switches a condition off.
            string RevocaFilter = checkBoxRevoca.Checked ? "(1=1)" : "( Data_revoca = '' OR Convert(Data_revoca, 'System.DateTime') > #" + today.ToString("yyyy/MM/dd") + "#)";
            // With the H12 box unchecked, rows whose userid equals _pa_medi are hidden. With both
            // boxes unchecked the filter reads "( Data_revoca = '' OR Convert(...) > #...# ) AND
            // Not(userid = '<id>') AND Not(Privacy = '1')", so rows with Privacy '1' are always
            // hidden.
            string H12Filter = checkBox_H12.Checked ? "(1=1)" : "Not(userid = '" + _pa_medi + "')";

            string[] filters = new string[] {
                 RevocaFilter,
                 H12Filter,
                 "Not(Privacy = '1')",
             };
            // Combina i filtri con AND
            (dataGridViewListPatients.DataSource as System.Data.DataTable).DefaultView.RowFilter = string.Join(" AND ", filters);
            dataGridViewListPatients.Cursor = this.Cursor;
        }

        /// <summary>
        /// Reloads from the temporary table before refiltering, so the grid shows the checked
        /// values stored there. The command only carries the connection, because load_data sets its
        /// text.
        /// </summary>
        private void checkBoxRevoca_CheckedChanged(object sender, EventArgs e)
        {
            using (NpgsqlCommand command = new(null, _SourceConnection))
            {
                load_data(command);
            }
            set_rowfilter();
        }

        /// <summary>
        /// Follows the same reload-then-filter sequence as the revocation checkbox.
        /// </summary>
        private void checkBox_H12_CheckedChanged(object sender, EventArgs e)
        {
            using (NpgsqlCommand command = new(null, _SourceConnection))
            {
                load_data(command);
            }
            set_rowfilter();
        }

        /// <summary>
        /// Only reapplies the filter, without reloading the table.
        /// </summary>
        private void checkBoxLP_CheckedChanged(object sender, EventArgs e)
        {

            set_rowfilter();
        }


        /// <summary>
        /// Downloads the checked patients. It first chooses codePatient, then syncs the owners'
        /// users rows and user options, replaces each owner's patients, and writes reference rows
        /// in cart_virtual and figure. Success sets DialogResult.OK and closes the form; an
        /// exception clears codePatient and is rethrown.
        /// </summary>
        private async void btDownload_Click(object sender, EventArgs e)
        {
            if (dataGridViewListPatients.Rows == null || dataGridViewListPatients.Rows.Count == 0) return;
            DateTime start = DateTime.Now;
            List<string> codes = new();
            // Reads the checked codes from the temporary table, including rows the grid filter
            // hides.
            string sqlquery = "SELECT codice FROM list_patients_memory WHERE checked = true";
            using (NpgsqlCommand command = new(sqlquery, _SourceConnection))
            {
                using NpgsqlDataReader reader = await command.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                    codes.Add(reader[0].ToString());
            }
            // A single checked patient becomes codePatient directly. Otherwise the highlighted
            // grid row decides, matching the label shown under the grid.
            if (codes.Count == 1)
            {
                codePatient = codes[0];
            }
            else
            {

                int indiceRigaCorrente = dataGridViewListPatients.CurrentCell.RowIndex;
                if ((bool)dataGridViewListPatients.Rows[indiceRigaCorrente].Cells["Selezionato"].Value)
                {
                    codePatient = dataGridViewListPatients.Rows[indiceRigaCorrente].Cells["Codice"].Value.ToString();
                }
                else if (MessageBox.Show("Il paziente evidenziato non è stato selezionato per lo scarico. Premere SI per tornare alla selezione dei pazienti, NO per procedere allo scarico degli altri pazienti selezionati.",
                  "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                {
                    // Yes returns to the selection. No continues with codePatient unchanged, which
                    // is empty unless it was set earlier.
                    return;
                }
            }

            // A running resend must finish first. OK blocks the UI thread on _t.Wait(), while
            // Cancel leaves the dialog open.
            if (_t != null && !_t.IsCompleted)
            {
                if (MessageBox.Show("Rinvio pazienti al CLOUD in corso, lo scarico dei pazienti si avvierà automaticamente al termine della procedura. Premere Ok per attendere... Cancel per tornare alla finestra di scarico.",
                                 "Attenzione", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    Application.UseWaitCursor = true;
                    Application.DoEvents();
                    _t.Wait();
                    Application.UseWaitCursor = false;
                }
                else
                {
                    return;
                }
            }
            try
            {
                NewRRS.Box result_box_local = new();                     // resultado de LOCAL.
                NewRRS.Box result_box_remote = new();                   //resultado de REMOTO.
                NewRRS.Box result_box = new();                          //resultado del los tokens....
                UseWaitCursor = true;

                // One timestamp from the local database is used for every token written below and
                // for the patient sync, so they all share the same release time.
                NewRRS.Box result_box_now_ts = await _local.now_ts(result_box_local);
                string time_stamp = result_box_now_ts.Parameters["now_ts"];
                // Collects the distinct owners of the checked patients. Each owner becomes a key
                // in result_box_local.Codes, which selects the users rows to fetch.
                sqlquery = "SELECT  userid FROM list_patients_memory WHERE checked = true GROUP BY userid";
                using NpgsqlCommand command = new(sqlquery, _SourceConnection);
                using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    List<string> owners = new();
                    while (await reader.ReadAsync())
                    {
                        result_box_local.Codes[reader.GetString(0)] = "";
                        owners.Add(reader.GetString(0));

                    }
                    reader.Close();
                    // Stops with a warning when no row is checked at all.
                    if (result_box_local.Codes.Count == 0)
                    {
                        MessageBox.Show("Non hai selezionato nessun paziente da scaricare.", "Attenzione", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        UseWaitCursor = false;
                        return;
                    }
                    int step = 1;
                    FormSynchro form = new();
                    form.set_label_text("Medico ospite");
                    // Progress has 2 steps for users, one per owner, and 2 for option tokens. With
                    // 2 owners the count is 6; when no user option changed, the bar stops at 4.
                    form.count_records(owners.Count + 4);
                    Synchro synchro = new(_logger, form);
                    form.Show();
                    form.set_label_description("Recupero dal CLOUD i dati del Medico ospite.");

                    result_box_local.Parameters["table"] = "users";
                    // Fetches the owners' users rows from the remote side, then stores them
                    // locally with ut_code set to _pa_medi.
                    result_box_local = await _remote.emit_table(result_box_local);
                    form.set_value(step++);

                    result_box_local.Parameters["ut_code"] = _pa_medi;
                    await _local.received_table(result_box_local);
                    form.set_value(step++);
                    foreach (var owner in owners)
                    {
                        form.set_value(step++);
                        form.set_view_name("Recupero dati del Medico con userid: " + owner);
                        form.set_label_description("CLOUD emette i gettoni delle opzioni utente.");
                        // For each owner, tokens of type "6" are requested, compared with the
                        // local tokens, and turned into the rowids of changed user_opzioni
                        // records. These are merged into result_box_remote.Codes, where a later
                        // key overwrites an earlier one.
                        result_box.Parameters["tipo"] = "6";
                        result_box.Parameters["info_id"] = owner;
                        NewRRS.Box result_box_tokens = await _remote.get_emit_tokens(result_box);
                        form.set_label_description("I gettoni emessi dal CLOUD vengono confrontati con quelli salvati localmente.");
                        NewRRS.Box result_box_insert_tokens = await _local.check_received_tokens(result_box_tokens);
                        result_box_insert_tokens.Parameters["table"] = "user_opzioni";
                        result_box_insert_tokens.Parameters["pa_medi"] = owner;
                        form.set_label_description("Vengono salvate le opzioni utente da scaricare localmente dal CLOUD.");
                        NewRRS.Box result_box_newer_insert = await _remote.get_rowid_of_records_changed(result_box_insert_tokens);
                        foreach (string key in result_box_newer_insert.Codes.Keys)
                        {
                            result_box_remote.Codes[key] = result_box_newer_insert.Codes[key];
                        }
                    }
                    // Runs only when some option changed. It fetches and stores those user_opzioni
                    // rows, then records a new ShortGuid token per owner, first remotely with
                    // origine "E" and then locally with origine "R", both stamped with time_stamp.
                    if (result_box_remote.Codes.Count > 0)
                    {
                        form.set_label_description("Recupero da CLOUD delle opzioni utente.");
                        result_box_remote.Parameters["table"] = "user_opzioni";
                        NewRRS.Box result_box_received = await _remote.emit_table(result_box_remote);
                        form.set_label_description("Salvataggio locale delle opzioni utente recuperate da CLOUD.");
                        await _local.received_table(result_box_received);
                        // colonne secondarie sincro local
                        result_box_remote.Parameters.Clear();
                        result_box_remote.Codes.Clear();
                        foreach (string userid in owners)
                        {
                            ShortGuid code = (ShortGuid)Guid.NewGuid();
                            result_box_remote.Codes[userid] = code;
                        }
                        form.set_value(step++);
                        form.set_label_description("Inserisco gettoni locali OPTIONS_USER.");
                        result_box_remote.Parameters["tipo"] = "6";
                        result_box_remote.Parameters["origine"] = "E";
                        result_box_remote.Parameters["time_rilascio"] = time_stamp;
                        await _remote.insert_tokens(result_box_remote);
                        form.set_value(step++);
                        form.set_label_description("Inserisco gettoni remoti OPTIONS_USER,");
                        result_box_remote.Parameters["origine"] = "R";
                        await _local.insert_tokens(result_box_remote);
                    }

                    form.set_label_description("Recupero da CLOUD dei pazienti selezionati.");
                    foreach (string local_userid in owners)
                    {
                        form.set_view_name("Recupero dati del Medico con userid: " + local_userid);
                        // Collects each owner's checked codes. readerCode is closed before the
                        // same command runs the deletes, because the connection can hold only one
                        // open reader.
                        command.CommandText = "SELECT  codice FROM list_patients_memory WHERE checked = true AND userid = @userid";
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@userid", local_userid);
                        using NpgsqlDataReader readerCode = await command.ExecuteReaderAsync();

                        NewRRS.Box local_box = new();
                        while (await readerCode.ReadAsync())
                        {
                            local_box.Codes[readerCode.GetString(0)] = "";
                        }
                        readerCode.Close();
                        foreach (var code in local_box.Codes.Keys)
                        {
                            // Deletes the local patient row unless a nos_002 row references that
                            // code, so the sync below starts without the old row. Patients that
                            // have nos_002 rows keep their local row.
                            command.CommandText = "DELETE FROM pazienti\r\n                                                                WHERE codice = @codice\r\n                                                                  AND NOT EXISTS (\r\n                                                                    SELECT 1\r\n                                                                    FROM nos_002\r\n                                                                    WHERE nos_002.codice = pazienti.codice\r\n                                                                  );";
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@codice", code);
                            var rows = command.ExecuteNonQuery();
                            _logger.LogDebug($"Download patients: Deleted {rows} records in pazienti table for patient code: '{code}'");
                        }
                        // Downloads this owner's patients with type Primo_Download and the
                        // concurrency limit from settings. The same code set is passed for both
                        // code arguments.
                        await synchro.updating_data(Synchro.synchro_type.Primo_Download, local_userid, "pazienti", time_stamp, _remote, _local, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, DateTime.Now.ToString(), local_box.Codes, local_box.Codes, false);

                        // Patients of an owner other than _pa_medi get a cart_virtual entry
                        // TTFRMNT/titolare_riferimento, whose valore is that owner and whose
                        // userid is _pa_medi. An existing entry is updated rather than duplicated.
                        if (local_userid != _pa_medi)
                        {
                            foreach (string patientcode in local_box.Codes.Keys)
                            {
                                command.CommandText = "SELECT 1 FROM cart_virtual WHERE rowid = @rowid AND item_id = @item_id AND codice = @codice";
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("@rowid", "TTFRMNT");
                                command.Parameters.AddWithValue("@item_id", "titolare_riferimento");
                                command.Parameters.AddWithValue("@codice", patientcode);
                                // ExecuteScalar returns null when no row matches, which selects
                                // the insert; a match selects the update. The single
                                // ExecuteNonQuery after the branch runs whichever statement was
                                // set.
                                var result = command.ExecuteScalar();
                                if (result == null)
                                {
                                    command.CommandText = "INSERT INTO cart_virtual (codice, rowid, userid, virtual_id, virtual_sub_id, item_id, valore) VALUES (@codice, @rowid, @userid, @virtual_id, @virtual_sub_id, @item_id, @valore)";
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue("@codice", patientcode);
                                    command.Parameters.AddWithValue("@rowid", "TTFRMNT");
                                    command.Parameters.AddWithValue("@userid", _pa_medi);
                                    command.Parameters.AddWithValue("@virtual_id", "sys_option");
                                    command.Parameters.AddWithValue("@virtual_sub_id", "sys");
                                    command.Parameters.AddWithValue("@item_id", "titolare_riferimento");
                                    command.Parameters.AddWithValue("@valore", local_userid);
                                }
                                else
                                {
                                    command.CommandText = "UPDATE cart_virtual SET valore = @valore, userid = @userid WHERE rowid = @rowid AND item_id = @item_id AND codice = @codice";
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue("@valore", local_userid);
                                    command.Parameters.AddWithValue("@userid", _pa_medi);
                                    command.Parameters.AddWithValue("@rowid", "TTFRMNT");
                                    command.Parameters.AddWithValue("@item_id", "titolare_riferimento");
                                    command.Parameters.AddWithValue("@codice", patientcode);
                                }
                                command.ExecuteNonQuery();
                            }

                        }
                        local_box.Codes.Clear();
                        local_box.Parameters.Clear();

                        local_box.Parameters["userid"] = local_userid;

                        // Records sync ids for this owner. local_box was cleared first, so only
                        // userid is sent.
                        _ = await _local.write_id_sincro(local_box);

                    }
                    // Maps every other user linked to _pa_medi in figure to that user's function,
                    // turning 'T' into 'S'. Each such user is then tied to every downloaded owner
                    // unless a row for that pair already exists. For example, users A (T) and B
                    // (C) with owners X and Y give at most four rows: A-X S, A-Y S, B-X C and B-Y
                    // C.
                    Dictionary<string, string> codici_fiscali = new();
                    command.CommandText = "SELECT ut_code, fi_funz FROM figure WHERE fi_funz in ('T', 'S', 'C') and fi_medi = @pa_medi;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@pa_medi", _pa_medi ?? "");
                    using (var reader1 = command.ExecuteReader())
                    {
                        while (reader1.Read())
                        {
                            if (reader1.GetString(0) != _pa_medi)
                                codici_fiscali[reader1.GetString(0)] = reader1.GetString(1) == "T" ? "S" : reader1.GetString(1);    // se scarico da titolare imposto user a segretaria
                        }
                    }
                    foreach (string userid in codici_fiscali.Keys)
                        foreach (string userid_ospite in owners)
                        {
                            command.CommandText = "INSERT INTO FIGURE  ( ut_code, fi_medi, fi_funz, data_upd, time_last ) SELECT @ut_code, @fi_medi, @fi_funz, now(), now()\r\n                                                                        WHERE NOT EXISTS ( SELECT 1 FROM figure WHERE ut_code = @ut_code AND fi_medi = @fi_medi) ;";
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@ut_code", userid);
                            command.Parameters.AddWithValue("@fi_medi", userid_ospite);
                            command.Parameters.AddWithValue("@fi_funz", codici_fiscali[userid]);
                            command.ExecuteNonQuery();

                        }


                    form.Close();
                }
                // The elapsed time is truncated to whole seconds, so 95.7 s gives "95".
                downloadSecondsTime = ((int)(DateTime.Now - start).TotalSeconds).ToString();
                UseWaitCursor = false;
                DialogResult = DialogResult.OK;
                Close();

            }

            catch (Exception ex)
            {
                codePatient = "";
                _logger.LogError("btDownload_Click: " + ex.Message);
                UseWaitCursor = false;
                throw ex;
            }

        }

        /// <summary>
        /// Activates the form and raises it above other windows without leaving it pinned on top.
        /// </summary>
        private void BringOnFront()
        {
            Activate();

            TopMost = true;           // Forza come TopMost
            BringToFront();           // Porta davanti ad altre finestre
            Application.DoEvents();   // Forza redisegno
            TopMost = false;          // Rimozione TopMost, altrimenti rimarrà sempre fissata
        }

        /// <summary>
        /// Waits on the UI thread for any previous resend, starts a new one on the thread pool in
        /// the static _t, then closes the form at once. FormClosed sees the task still running and
        /// leaves _remote and _local for the task to close.
        /// </summary>
        private void brRinvia_Click(object sender, EventArgs e)
        {
            if (_t != null && !_t.IsCompleted)
            {
                _t.Wait();
            }

            _t = Task.Run(async () =>
            {
                {
                    // Reads the H12 workstation flag from the registry. Only "SI", in any letter
                    // case, enables the second pass below.
                    bool chkH12 = Tools.getValueFromReg("", "abilita_postazione_H12", "NO").ToUpper() == "SI";
                    DateTime inizio = System.DateTime.Now;
                    try
                    {
                        // View is a progress view that does nothing, since this task shows no
                        // progress window.
                        Synchro synchro = new(_logger, new View());
                        NewRRS.Box box_local = new();
                        NewRRS.Box box_remote_unused = new();
                        box_local.Parameters["sono_ospite"] = "S";
                        // The local list is filtered by sono_ospite "S", and its keys are used as
                        // userids in the loop.
                        NewRRS.Box result_box = await _local.get_list_doctors(box_local);
                        if (result_box.Parameters.Count >= 0)
                        {
                            box_local.Parameters.Remove("sono_ospite");
                            // The sono_ospite parameter is removed before asking the remote side.
                            // The remote list is used only to test which local guest userids also
                            // exist remotely.
                            box_remote_unused = await _remote.get_list_doctors(box_local);
                        }
                        foreach (string userid in result_box.Parameters.Keys)
                        {
                            if (box_remote_unused.Parameters.ContainsKey(userid))
                            {
                                bool hasRows;
                                // Only guest doctors linked to _pa_medi in figure are processed.
                                // The selected time_sincro is not read; only the presence of a row
                                // matters.
                                using (NpgsqlCommand command1 = new("SELECT COALESCE( time_sincro, '1800-01-01' ) FROM users u, figure f    WHERE u.userid = f.fi_medi  AND  coalesce(u.sono_ospite, 'N') = 'S' AND u.userid = @userid AND f.ut_code  = @pa_medi", _SourceConnection))
                                {
                                    command1.Parameters.AddWithValue("@userid", userid);
                                    command1.Parameters.AddWithValue("@pa_medi", _pa_medi ?? "");
                                    using NpgsqlDataReader reader = command1.ExecuteReader();
                                    reader.Read();
                                    hasRows = reader.HasRows;
                                }
                                if (hasRows)
                                {
                                    // Each matching guest is synced with Guest_Multi and then
                                    // removed locally through Delete_Doctor, in that order.
                                    await synchro.Synchro_Guest_Doctor(userid, _local, _remote, Synchro.synchro_type.Guest_Multi, true);
                                    await synchro.Delete_Doctor(userid, _local);
                                }
                            }
                        }
                        // With the flag on, every doctor returned by an unfiltered local
                        // get_list_doctors is synced as well, but none are deleted.
                        if (chkH12)
                        {
                            box_local.Parameters.Clear();
                            result_box = await _local.get_list_doctors(box_local);
                            foreach (string userid in result_box.Parameters.Keys)
                            {
                                await synchro.Synchro_Guest_Doctor(userid, _local, _remote, Synchro.synchro_type.Guest_Multi, true);
                            }
                        }

                        // The task closes the clients itself because the form has already closed.
                        if (_remote != null)
                            _remote.Close();
                        if (_local != null)
                            _local.Close();

                        TimeSpan timeSpan = System.DateTime.Now - inizio;
                        int seconds = (int)timeSpan.TotalSeconds;
                        // Reports the duration truncated to whole seconds, so 42.9 s shows "42".
                        ShowBaloon("Attenzione NewRRS", $@"I pazienti ospiti sono stati rinviati in {seconds} secondi.");

                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and rethrown inside the task. It surfaces only
                        // to code that waits on _t, such as the next resend or download.
                        _logger.LogError("brRinvia_Click: " + ex.Message);
                        UseWaitCursor = false;
                        throw ex;
                    }
                }
            });
            Close();
        }

        /// <summary>
        /// Selects and scrolls to the first row whose Paziente starts with the given text.
        /// StartsWith is case-sensitive, and the surname box forces upper case. Empty text matches
        /// the first row that has a value.
        /// </summary>
        private void FindAndSelectRow(string valoreCriterio)
        {
            foreach (DataGridViewRow row in dataGridViewListPatients.Rows)
            {
                if (row.Cells["Paziente"].Value != null && row.Cells["Paziente"].Value.ToString().StartsWith(valoreCriterio))
                {
                    // Deseleziona tutte le righe
                    dataGridViewListPatients.ClearSelection();

                    // Seleziona la riga trovata
                    row.Selected = true;

                    // Scrolla la DataGridView fino alla riga selezionata
                    dataGridViewListPatients.FirstDisplayedScrollingRowIndex = row.Index;

                    break;
                }
            }
        }

        /// <summary>
        /// Runs an incremental search over the rows already loaded, without sending a remote
        /// request.
        /// </summary>
        private void textBoxCognome_TextChanged(object sender, EventArgs e)
        {
            FindAndSelectRow(textBoxCognome.Text);
        }

        /// <summary>
        /// Closes the clients only when no resend task is running; otherwise that task closes them
        /// when it ends.
        /// </summary>
        private void FormDonwloadPatients_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_t == null || _t.IsCompleted)
            {
                if (_remote != null)
                    _remote.Close();

                if (_local != null)
                    _local.Close();
            }
        }

        private void FormDonwloadPatients_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking the H12 box here fires its CheckedChanged handler, which loads the grid from
        /// the still-empty temporary table.
        /// </summary>
        private void FormDonwloadPatients_Load(object sender, EventArgs e)
        {
            if (Tools.getValueFromReg("", "abilita_postazione_H12", "NO").ToUpper() == "SI")
            {
                checkBox_H12.Checked = true;
            }
        }

        /// <summary>
        /// An IView_Doctor whose members all do nothing. It is passed to Synchro where no progress
        /// output is wanted.
        /// </summary>
        public class View : IView_Doctor
        {
            void IView_Doctor.Show()
            {
            }

            void IView_Doctor.Close()
            {

            }

            void IView_Doctor.set_title_text(string text) { }

            public void set_view_name(string name)
            {
            }

            public void set_label_text(string text)
            {
            }

            public void next_record()
            {
            }

            public void set_value(int value)
            {

            }
            public void count_records(int count)
            {

            }

            public void set_control(IControl_Doctor doctor)
            {
            }

            public void set_label_description(string text)
            {

            }

        }
    }
}
