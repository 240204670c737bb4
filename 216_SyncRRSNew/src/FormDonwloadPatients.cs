/*
 * Searches a remote patient list, lets the user tick patients, and downloads the ticked ones into
 * the local PostgreSQL database. The constructor opens one Npgsql connection and picks whose
 * credentials to use: the caller's own, or a titolare linked to the caller. It then creates the
 * session-scoped temporary table list_patients_memory and builds the remote client _remote and the
 * local client _local. btCerca_Click bulk-copies the remote list into that table, load_data binds
 * it to the grid, and set_rowfilter hides rows according to the two checkboxes. Ticks are stored
 * in the table, and btDownload_Click reads them back to fetch users, user options, tokens and
 * patients. brRinvia_Click runs a static background task that resends guest doctors and then
 * closes both clients.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using Npgsql;
using Serilog;
using Utility;
using NewRRS;


namespace SyncRRS_New
{
    internal partial class FormDonwloadPatients : Form
    {
        /// <summary>
        /// The one open connection for the whole form. list_patients_memory is a temporary table,
        /// so it exists only inside this session, which is why every query in the form goes through
        /// this connection and not a new one.
        /// </summary>
        private NpgsqlConnection _SourceConnection;
        /// <summary>
        /// Result for the opener: the codice of the patient to open after the download, a text
        /// starting with "Error" when construction gives up, or "" when the download throws.
        /// </summary>
        public string codePatient { get; set; } = "";
        /// <summary>
        /// Whole seconds spent in a successful btDownload_Click, as text; 75.9 seconds becomes "75"
        /// because of the int cast.
        /// </summary>
        public string downloadSecondsTime { get; set; } = "";
        /// <summary>
        /// Starts as the caller's userid. For a caller who is not a titolare it becomes the chosen
        /// titolare's fi_medi at the end of that branch. It is also passed by ref to
        /// CreateInstance, so that call may change it too.
        /// </summary>
        private string _pa_medi = "";
        /// <summary>
        /// Remote client; stays null if construction stops before CreateInstance or CreateInstance
        /// returns null.
        /// </summary>
        private ClientLibNewRRS.ClientNewRRS _remote = null;
        /// <summary>
        /// Local sync client built on _SourceConnection; it is closed either by FormClosed or by
        /// the resend task.
        /// </summary>
        private MilleRRS _local = null;
        private Microsoft.Extensions.Logging.ILogger _logger;
        /// <summary>
        /// Keeps the caller's own userid, even after _pa_medi has been switched to a titolare.
        /// </summary>
        private string _pa_mediForFigure;
        /// <summary>
        /// Static, so a resend started by one instance of the form is still seen by the next one.
        /// btDownload_Click and brRinvia_Click wait for it, and FormClosed leaves the clients open
        /// while it runs.
        /// </summary>
        private static Task _t;    //Task per rinvio dei pazienti ospiti   

        /// <summary>
        /// Setup runs in one transaction: logger, connection, credential owner, temporary table,
        /// then the remote and local clients. Failures that can be handled set codePatient and call
        /// Close. Exceptions roll back, are logged, and propagate to the caller.
        /// </summary>
        public FormDonwloadPatients(string pa_medi, string MilleDSN)
        {
            // Declared before the try so that the catch can roll back the transaction and log the
            // command text.
            NpgsqlTransaction transaction = null;
            NpgsqlCommand command = null;
            InitializeComponent();
            _pa_mediForFigure = _pa_medi=pa_medi;
            var MinimumLevel = SyncRRS_New.getLogLevel();
            // The userid goes through Tools.SanitizeFileName before it is used in the path, so
            // each user writes a separate file under the log folder next to the executable.
            var fileName = AppDomain.CurrentDomain.BaseDirectory + "/log/" + Tools.SanitizeFileName(_pa_medi) + "_downloadPatients.log";
            // Each file is capped at 1,048,576 bytes. Files roll on that size and on each month,
            // only 5 are kept, and shared: true lets several processes append to the same file.
            var serilogLoggerTarget = new LoggerConfiguration().MinimumLevel.Is(MinimumLevel).WriteTo.File(fileName, MinimumLevel,
               outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, shared: true, rollOnFileSizeLimit: true, rollingInterval: RollingInterval.Month, retainedFileCountLimit: 5).CreateLogger();

            serilogLoggerTarget.Information($"Loglevel = {MinimumLevel}");
            // Wraps the Serilog logger as a Microsoft.Extensions.Logging ILogger. The false
            // argument keeps the factory from disposing the Serilog logger.
            ILoggerFactory loggerFactory = LoggerFactory.Create(builder => builder.AddSerilog(serilogLoggerTarget, false));
            _logger = loggerFactory.CreateLogger<LibNewRRS.Logger>();

            // The designer file already subscribes this handler, so each formatting event runs it
            // twice. It only sets colors and a tooltip, so a second run gives the same result.
            dataGridViewListPatients.CellFormatting += dataGridViewListPatients_CellFormatting;
            this.Text = "Scarico dei pazienti dalla medicina di rete";
            try
            {
                // Builds the Npgsql connection string from the settings found under the DSN name
                // passed in.
                string connString = GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString();
                _SourceConnection = new NpgsqlConnection(connString);
                _SourceConnection.Open();
                // verifichiamo se il driver è già stato instanziato
                if (MillewinDB.GetIstance() == null)
                {
                    // Only the first form to find no instance creates it. It gets this connection,
                    // a do-nothing View and the form's logger.
                    MillewinDB.GetIstance(_SourceConnection, new FormDonwloadPatients.View(), _logger);
                }
                string titolareSpecifico = null;
                bool isTitolare = true;
                // Covers the lookups and the temporary table. The catch rolls it back, and a clean
                // run commits it at the end of the try.
                transaction = _SourceConnection.BeginTransaction();
                // A row comes back only when pa_medi is a user of type 'T' that has the PSSP_RRS_9
                // option.
                using (command = new NpgsqlCommand(@"SELECT  users.nomepass  FROM users JOIN user_opzioni ON users.userid = user_opzioni.userid 
                                                                  WHERE  users.userid = @pa_medi AND users.tipo_utente = 'T'  AND user_opzioni.opzione = 'PSSP_RRS_9'", _SourceConnection, transaction))
                {
                    command.Parameters.AddWithValue("pa_medi", _pa_medi);
                    //prendiamo la password del medico corrente,  verifichiamo se è la pasword di un titolare
                    using (NpgsqlDataReader r = command.ExecuteReader())
                    {
                        // Read is called before HasRows. HasRows tells whether the query returned
                        // any row at all, so a missing row leaves isTitolare false.
                        r.Read();
                        isTitolare = r.HasRows;
                    }
                    //vale per titolare e centro servici
                    _pa_mediForFigure = _pa_medi;

                    // Callers with no titolare row of their own must be linked through figure to
                    // at least one titolare that has the option. If none is found, the form stops.
                    if (!isTitolare)//se non è una password di un titolare è un collaboratore/segretaria
                    {
                        //il collaboratore potrebbe essere associato a più titolari.
                        command.CommandText = @"SELECT  SUBSTR( valore, 1, POSITION( '|' IN valore) - 1 ), figure.fi_medi  FROM figure JOIN user_opzioni ON figure.fi_medi = user_opzioni.userid JOIN users u ON u.userid = figure.fi_medi
                                                                      WHERE COALESCE(u.sono_ospite,'') != 'S' AND figure.fi_funz in ( 'C', 'S', 'T' ) AND ut_code = @pa_medi AND user_opzioni.opzione = 'PSSP_RRS_9'";

                        //Rileviamo l'utente titolare
                        using (var readerColl = command.ExecuteReader())
                        {
                            // Each row gives the option value cut before its first '|' (so
                            // "abc|def" gives "abc") and the titolare's fi_medi. Guests are
                            // skipped, and only fi_funz C, S or T count.
                            readerColl.Read();
                            if (readerColl.HasRows)
                            {
                                var titolari = new Dictionary<string, string>();
                                // The cut value is the key and fi_medi the value. If two titolari
                                // share the same cut value, the later row overwrites the earlier
                                // one, so only one of them can be chosen.
                                titolari[readerColl.GetString(0)] = readerColl.GetString(1);
                                while (readerColl.Read())
                                {
                                    titolari[readerColl.GetString(0)] = readerColl.GetString(1);
                                }
                                // With more than one titolare, the user picks a key in
                                // FormChoiceOwner. An empty result means the choice was cancelled,
                                // so the form stops.
                                if (titolari.Count > 1)
                                {
                                    var formChoiceOwner = new FormChoiceOwner(titolari.Keys.ToList());
                                    formChoiceOwner.ShowDialog();
                                    if (string.IsNullOrEmpty(formChoiceOwner.result))
                                    {
                                        codePatient = "Error: operazione annullata.";
                                        Close();
                                        return;
                                    }
                                    else
                                    {
                                        titolareSpecifico = formChoiceOwner.result;
                                    }
                                }
                                else
                                {
                                    // A single titolare is used without asking.
                                    titolareSpecifico = titolari.First().Key;
                                }
                                // Closed before any other command runs on this connection, because
                                // Npgsql allows only one open reader per connection.
                                readerColl.Close();
                                _logger.LogDebug("The partner is downloading patients for doctor: " + titolareSpecifico);
                                // From here on every query, the credentials and the remote client
                                // use the titolare's fi_medi and not the caller's userid.
                                _pa_medi = titolari[titolareSpecifico];
                            }
                            else
                            {
                                // No linked titolare with credentials: the caller is told, and
                                // codePatient records why the form closed.
                                MessageBox.Show("Non si è  abilitati allo scarico pazienti dalla medicina di rete, impossibile procedere con l'operazione richiesta.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                codePatient = "Error: collaboratore/segretaria non abilitato/a o titolare senza credenziali.";
                                Close();
                                return;
                            }
                        }
                    }
                    // creiamo la tabella temporanea list_patients_memory se non esiste
                    command.CommandText = @"CREATE TEMPORARY TABLE IF NOT EXISTS list_patients_memory 
                                                                (
                                                                checked          boolean     DEFAULT  'f',
                                                                privacy          varchar(1)  ,
                                                                nominativo       varchar(50) ,
                                                                nascita          varchar(10) ,
                                                                codice_fiscale   varchar(16) ,
                                                                titolare         varchar(25) NOT NULL,
                                                                codice           varchar(22) NOT NULL,
                                                                userid           varchar(7)  NOT NULL,
                                                                revoca           varchar(10) 
                                                               
                                                                ); DELETE FROM list_patients_memory;";
                    // One command both creates the table when this session lacks it and empties
                    // it. A form reopened on a session that already has the table therefore starts
                    // with an empty list. checked defaults to false, and titolare, codice and
                    // userid may not be null.
                    command.ExecuteNonQuery();
                    // controlliamo se sono create credenziali per connessione al CLOUD
                    command.CommandText = @"SELECT  CONCAT( (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @pa_medi), " +
                                                            @" (CASE WHEN (SELECT COUNT(*) FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2' and userid = @pa_medi ) > 0 " +
                                             @"THEN (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2'  and userid = @pa_medi)   ELSE ''    END)   ) AS password_completa;";
                    // The command object is reused, so the old parameter is removed before the
                    // same name is bound again.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("pa_medi", _pa_medi);

                    // The query returns the PSSP_RRS_9 value followed by the PSSP_RRS_9_2 value,
                    // or followed by nothing when PSSP_RRS_9_2 is absent. CONCAT treats a missing
                    // value as empty, so with neither option set the result is "".
                    using (NpgsqlDataReader credenziali = command.ExecuteReader())
                    {
                        credenziali.Read();
                        if (credenziali.HasRows)
                        {
                            string concatenatedPassword = credenziali.GetString(0);
                            credenziali.Close();
                            // Passes the combined value, the logger and titolareSpecifico, which
                            // is null when the caller is a titolare. _pa_medi goes by ref.
                            _remote = ClientLibNewRRS.ClientNewRRS.CreateInstance(ref _pa_medi, concatenatedPassword, true, _logger, titolareSpecifico);

                            //   apriamo la connessione al CLOUD
                            if (_remote == null)
                            {
                                MessageBox.Show("Impossibile connettersi al CLOUD", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                codePatient = "Error";
                                Close();
                            }
                            // apriamo la connesione a MILLE che esegue la syncro
                            _local = new MilleRRS(_SourceConnection, logger: _logger);
                            // Checks that the local client can work on the connection before the
                            // form is used.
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
                // Reached after every branch of the try, including those that called Close, so the
                // temporary table is committed in all of them.
                transaction?.Commit();
            }
            catch (Exception ex)
            {
                // The message is lowercased and matched against three credential phrases. On a
                // match the stored PSSP_RRS_9 option for _pa_medi, which may be the titolare's, is
                // deleted.
                if (ex.Message.ToLower().Contains("password scaduta") || ex.Message.ToLower().Contains("password invalida") || ex.Message.ToLower().Contains("credenziali bloccate"))
                {
                    ShowBaloon("Attenzione errore << NewRRS >>", "Non è stato possibile effettuare il collegamento al Cloud per errore durante la validazione delle credenziali: " + ex.Message);
                    // The rollback comes first because the DELETE below runs outside any
                    // transaction and must persist. Setting the variable to null makes the
                    // rollback at the end of the catch a no-op.
                    transaction?.Rollback();
                    transaction = null;
                    using (var cmd = new NpgsqlCommand("DELETE FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @pa_medi", _SourceConnection))
                    {
                        cmd.Parameters.AddWithValue("pa_medi", _pa_medi);
                        cmd.ExecuteNonQuery();
                    }
                    _logger.LogInformation("Delete from user_opzioni invalid credential, userid:" + _pa_medi + ".");
                }
                else
                {
                    string messaggio;
                    // An authentication timeout gets a clearer message. Any other error shows its
                    // own message.
                    if (ex.Message.Contains("Timeout dell'operazione"))
                    {
                        messaggio = "Connessione non riuscita, causa timeout in fase di autenticazione.";
                    }
                    else
                    {
                        messaggio = ex.Message;
                    }
                    ShowBaloon("Attenzione", messaggio);
                    _logger.LogError($"Error in Create Temporary Table: SQL: {command?.CommandText} {ex.Message}  {ex.StackTrace.ToString()} {ex.Data} {ex.ToString()} ");
                }
                // Only has an effect on paths that have not already rolled back. The exception
                // then reaches whoever constructs the form.
                transaction?.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Shows the text in a modal BaloonTip and blocks until the user closes it.
        /// </summary>
        private void ShowBaloon(string title, string msg)
        {
            var balloon = new BaloonTip();
            balloon.Text = title;
            balloon.richTextBox1.Text = msg;
            balloon.ShowDialog();
        }

        private void Annulla_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Evidenzia in rosa le revoche <todasy, in rosso chiaro le revoche passate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewListPatients_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Controlla se stai formattando la cella della colonna "Revoca"
            if (e.RowIndex > -1 && e.ColumnIndex == dataGridViewListPatients.Columns["Data_revoca"].Index && e.Value != null)
            {
                // Prova a convertire il valore della cella in una data
                DateTime valoreData;
                // Only the row of a date that parses gets a color, and the whole row is colored,
                // not just the cell. An empty revoca does not parse and leaves the row as it is. A
                // revoca dated today parses to midnight, which is earlier than Now, so it gets
                // LightCoral and not LightSalmon.
                if (DateTime.TryParse(e.Value.ToString(), out valoreData))
                {
                    // Controlla se la data è successiva a oggi
                    if (valoreData >= DateTime.Now)
                    {
                        // Cambia il colore di sfondo della cella a orange se la data è successiva a oggi
                        dataGridViewListPatients.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightSalmon;
                    }
                    else if (valoreData < DateTime.Now)
                    {

                        // Cambia il colore di sfondo della cella a rosso se la data è precedente a oggi
                        dataGridViewListPatients.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightCoral;
                    }
                }
            }

            // checkbox
            if (e.RowIndex > -1 && e.ColumnIndex == dataGridViewListPatients.Columns["Selezionato"].Index && e.Value != null)
            {
                //Checkbox
                dataGridViewListPatients.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Seleziona paziente da scaricare.";
            }
        }

        /// <summary>
        /// A checkbox edit otherwise stays uncommitted until the cell loses focus. Committing at
        /// once makes CellValueChanged fire on the click itself, so the table is updated right
        /// away.
        /// </summary>
        private void dataGridViewListPatients_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // necessario per notificare corretamente il cambiamento
            if (dataGridViewListPatients.IsCurrentCellDirty)
            {
                dataGridViewListPatients.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        // il le checbox si aggiorna il db
        public void dataGridViewListPatients_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // checkbox
            if (dataGridViewListPatients.Columns[e.ColumnIndex].Name == "Selezionato")
            {
                // The grid row is mapped back to the table through the hidden codice column.
                var rowIndex = e.RowIndex;
                string codice = dataGridViewListPatients.Rows[rowIndex].Cells["Codice"].Value.ToString();
                // The table value is flipped with NOT, not set from the cell. This keeps table and
                // grid in step only because each click fires exactly one change. Every row sharing
                // the codice flips together.
                using (NpgsqlCommand command = new NpgsqlCommand("UPDATE list_patients_memory SET checked = NOT checked WHERE codice = @codice;", _SourceConnection))
                {
                    command.Parameters.AddWithValue("codice", codice);
                    command.ExecuteNonQuery(); // Esegue l'aggiornamento dello stato
                }
            }
        }

        /// <summary>
        /// Flow: check that a criterion was given, drop unticked rows, fetch the remote list,
        /// bulk-copy it into the table, merge duplicates, then reload the grid and apply the
        /// filter.
        /// </summary>
        private void btCerca_Click(object sender, EventArgs e)
        {
            // With all three boxes empty the search asks for the whole list, which may be slow, so
            // the user must confirm first.
            if (string.IsNullOrEmpty(textBoxCognome.Text) && string.IsNullOrEmpty(textBoxNome.Text) && string.IsNullOrEmpty(textBoxCodiceFiscale.Text))
            {
                if (MessageBox.Show("E' necessario impostare  un criterio di ricerca prima di procedere allo scarico della lista dei pazienti,  l'operazione potrebbe richiedere alcuni minuti, proseguire lo stesso ?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            Application.UseWaitCursor = true;
            Application.DoEvents();
            try
            {
                // Only unticked rows are removed, so patients ticked in earlier searches stay in
                // the list.
                using (NpgsqlCommand command = new NpgsqlCommand("DELETE FROM list_patients_memory where checked = false;", _SourceConnection))
                {
                    command.ExecuteNonQuery();
                    var par = new NewRRS.Box();
                    par.Parameters["cognome"] = textBoxCognome.Text.Trim();
                    par.Parameters["nome"] = textBoxNome.Text.Trim();
                    // Spaces and line breaks are stripped, so a pasted "A,\r\nB" becomes "A,B".
                    // Trim alone would keep the inner breaks that a Multiline box allows.
                    par.Parameters["codice_fiscale"] = textBoxCodiceFiscale.Text.Replace(" ", "").Replace("\r", "").Replace("\n", "");
                    par.Parameters["pa_medi"] = _pa_medi;
                    // LP and H12 are sent with fixed values, no matter what the checkboxes show.
                    par.Parameters["LP"] = "NO";
                    par.Parameters["H12"] = "YES";
                    // .Result blocks the UI thread until the remote call returns.
                    var result = _remote.get_download_patients_list(par).Result;

                    // When the key is absent, nothing is copied and the grid keeps its previous
                    // contents.
                    if (result.Data.ContainsKey("list_patients")) // è possibile che non ci siano pazienti in attesa
                    {
                        // scriviamo sul db i dati
                        using (var writer = _SourceConnection.BeginRawBinaryCopy("COPY list_patients_memory( privacy, nominativo, nascita, codice_fiscale, titolare, codice, userid, revoca ) FROM  STDin BINARY"))
                        {
                            // The bytes are sent as PostgreSQL binary COPY data, so their fields
                            // must match the eight listed columns in that order. checked is not
                            // listed and takes its default false.
                            byte[] copyData = result.Data["list_patients"].ToByteArray(); writer.Write(copyData, 0, copyData.Length);
                            //riprendiamo e ordiniamo i dati
                        }
                        // If a patient was ticked before and the new copy brings the same codice
                        // again unticked, only the new unticked row is deleted. The patient then
                        // appears once, still ticked.
                        command.CommandText = "DELETE FROM list_patients_memory WHERE codice IN (SELECT codice FROM list_patients_memory WHERE checked = true) and checked = false";
                        command.ExecuteNonQuery();
                        // A comma means a list of codice_fiscale was searched. In that case every
                        // row in the table is ticked, including rows kept from earlier searches.
                        if (par.Parameters["codice_fiscale"].Contains(","))
                        {
                            //se c'è una lista di codici fiscali
                            command.CommandText = "UPDATE list_patients_memory SET checked = true;";
                            command.ExecuteNonQuery();
                        }

                        // The filter is applied after the load because load_data replaces the
                        // DataSource, and with it the old view's RowFilter.
                        load_data(command);
                        set_rowfilter();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, and the rest of the method does not run.
                _logger.LogError($"get_list_patients: {ex.Message}");
                throw ex;
            }
            Application.UseWaitCursor = false;
            dataGridViewListPatients.Cursor = this.Cursor;
        }

        /// <summary>
        /// Rebinds the grid to a fresh DataTable read from list_patients_memory. The aliases become
        /// grid column names, and other methods use them by name: Selezionato, Paziente,
        /// Data_revoca, Codice and userid. ORDER BY 2 sorts by nominativo.
        /// </summary>
        private void load_data(NpgsqlCommand command)
        {
            command.CommandText = "SELECT checked as \"Selezionato\", nominativo AS \"Paziente\", nascita AS \"Nato il\", codice_fiscale AS \"Cod fiscale\", privacy AS \"Privacy\", titolare AS \"Titolare\" , revoca AS  \"Data_revoca\", codice, userid FROM list_patients_memory ORDER BY 2";
                using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
                {

                    DataTable dataTable = new DataTable();
                    adapter.Fill(dataTable);
                    dataGridViewListPatients.DataSource = dataTable;
                // Without this the grid would show an empty row for adding records, which the
                // table never receives.
                dataGridViewListPatients.AllowUserToAddRows = false;

                // Imposta le larghezze delle colonne
                foreach (DataGridViewColumn column in dataGridViewListPatients.Columns)
                    {
                        // Selezionato is the only editable column. Ticks reach the table through
                        // CellValueChanged, never through the DataTable.
                        if (column.Name != "Selezionato")
                        {
                            column.ReadOnly = true;

                            // Imposta la larghezza in base al nome della colonna
                            switch (column.Name)
                            {
                                case "Paziente":
                                    column.Width = 200;
                                    break;
                                case "Privacy":
                                    column.Width = 55;
                                    break;
                                case "Nato il":
                                    column.Width = 80;
                                    break;
                                case "Titolare":
                                    column.Width = 130;
                                    break;
                                case "Data_revoca":
                                    column.Width = 90;
                                    break;
                            }
                        }
                        else
                        {
                            column.ReadOnly = false;
                            column.Width = 80;  // Imposta una larghezza per la colonna Selezionato
                        }
                    }

                    // Nasconde le colonne codice e userid
                    dataGridViewListPatients.Columns["codice"].Visible = false;  // Nasconde la colonna codice
                    dataGridViewListPatients.Columns["userid"].Visible = false;  // Nasconde la colonna userid
                }
            
        }

        /// <summary>
        /// Filtra la lista in visualizzazione  secondo i parametri scelti 
        /// </summary>
        private void set_rowfilter()
        {
            // Also guards the cast below, since an empty grid may still have no DataTable bound.
            if (dataGridViewListPatients.Rows == null || dataGridViewListPatients.Rows.Count == 0)
            {
                return;
            }
            DateTime today = DateTime.Today;
            // This is a DataView expression, not SQL. Empty revoca dates always pass, and dates
            // are compared as #yyyy/MM/dd# literals. The test is strictly greater than today, so a
            // revoca dated today is hidden unless "Mostra revocati" is checked.
            string valueRevoca = checkBoxRevoca.Checked ?
                                "(1=1)" :
                                "( Data_revoca = '' OR Convert(Data_revoca, 'System.DateTime') > #"+ today.ToString("yyyy/MM/dd") + "#)";
            // Unchecked, rows owned by _pa_medi itself are hidden. Single quotes are doubled so
            // the userid stays a valid literal; O'X becomes O''X.
            string valueH12 = checkBox_H12.Checked ? "(1=1)" : "Not(userid = '" + _pa_medi.Replace("'", "''") + "')";
            // Rows with Privacy '1' are hidden whatever the checkboxes say. The three parts are
            // joined with AND.
            string[] criteri = { valueRevoca, valueH12, "Not(Privacy = '1')" };
            (dataGridViewListPatients.DataSource as System.Data.DataTable).DefaultView.RowFilter = string.Join(" AND ", criteri);
            dataGridViewListPatients.Cursor = this.Cursor;
        }

        /// <summary>
        /// Reloads from the table and then reapplies the filter. Ticks survive because they live in
        /// the table, not in the grid.
        /// </summary>
        private void checkBoxRevoca_CheckedChanged(object sender, EventArgs e)
        {
            using (NpgsqlCommand command = new NpgsqlCommand(null, _SourceConnection))
            {
                load_data(command);
            }
            set_rowfilter();
        }

        /// <summary>
        /// Same reload and filter as the revoca checkbox, since the H12 state only changes the
        /// filter expression.
        /// </summary>
        private void checkBox_H12_CheckedChanged(object sender, EventArgs e)
        {
            using (NpgsqlCommand command = new NpgsqlCommand(null, _SourceConnection))
            {
                load_data(command);
            }
            set_rowfilter();
        }

        /// <summary>
        /// Reapplies the filter without reloading the table.
        /// </summary>
        private void checkBoxLP_CheckedChanged(object sender, EventArgs e)
        {
            set_rowfilter();
        }

        /// <summary>
        /// Works out which patient to open, waits for any running resend, then runs the download in
        /// stages, reporting progress in a FormSynchro window. On success it records the elapsed
        /// time and closes the dialog with OK.
        /// </summary>
        private async void btDownload_Click(object sender, EventArgs e)
        {
            if (dataGridViewListPatients.Rows == null || dataGridViewListPatients.Rows.Count == 0)
            {
                return;  // Se la dataGridView è null o vuota, esci dalla funzione
            }
            DateTime timeStart = DateTime.Now;
            // The codice of every ticked row, read from the table, which is the source of truth
            // for ticks.
            List<string> listRowid = new List<string>();
            string sql = "SELECT codice FROM list_patients_memory WHERE checked = true";
            using (var command = new NpgsqlCommand(sql, _SourceConnection))
            {
                using (NpgsqlDataReader r = await command.ExecuteReaderAsync())
                {
                    while (await r.ReadAsync())
                    {
                        listRowid.Add(r[0].ToString());
                    }
                }
            }

            // With exactly one tick, that patient is the one to open. Otherwise the highlighted
            // row decides, as long as it is ticked.
            if (listRowid.Count == 1)
            {
                this.codePatient = listRowid[0];
            }
            else
            {
                int rowIndex = dataGridViewListPatients.CurrentCell.RowIndex;
                if (
                    (bool)dataGridViewListPatients.Rows[rowIndex].Cells["Selezionato"].Value
                   )
                {
                    this.codePatient = dataGridViewListPatients.Rows[rowIndex].Cells["Codice"].Value.ToString();
                }
                else
                {
                    // Any answer other than No, meaning Yes, sends the user back to the list. No
                    // goes ahead without changing codePatient.
                    if (MessageBox.Show("Il paziente evidenziato non è stato selezionato per lo scarico. Premere SI per tornare alla selezione dei pazienti, NO per procedere allo scarico degli altri pazienti selezionati.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No) return;
                }
            }

            // Attendere se il Task _t è in esecuzione
            if (_t != null)
            {
                // Wait blocks the UI thread until the resend ends. A task that failed makes Wait
                // throw an AggregateException.
                if (!_t.IsCompleted)
                {
                    if (MessageBox.Show("Rinvio pazienti al CLOUD in corso, lo scarico dei pazienti si avvierà automaticamente al termine della procedura. Premere Ok per attendere... Cancel per tornare alla finestra di scarico.", "Attenzione", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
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
            }

            // Eseguo la syncro dei soli pazienti  da scaricare.
            try
            {
                // scarichiamo i dati dei pazienti
                NewRRS.Box recivedIDSataws = new NewRRS.Box();
                NewRRS.Box recivedUser_Options = new NewRRS.Box();
                NewRRS.Box param = new NewRRS.Box();

                this.UseWaitCursor = true;

                // Gets a timestamp from the local client. The same value is later used as
                // time_rilascio for the tokens and passed to updating_data.
                var box = await _local.now_ts(recivedIDSataws);
                string now_ts = box.Parameters["now_ts"];

                // Ottieni l'elenco dei medici dei pazienti selezionati
                sql = @"SELECT  userid FROM list_patients_memory WHERE checked = true GROUP BY userid";

                using (var command = new NpgsqlCommand(sql, _SourceConnection))
                {
                    using (NpgsqlDataReader r = await command.ExecuteReaderAsync())
                    {
                        List<string> list_medici = new List<string>();
                        while (await r.ReadAsync())
                        {
                            // GROUP BY makes each userid appear once. The Codes keys carry the
                            // userids to the remote side, and their values are left empty.
                            recivedIDSataws.Codes[r.GetString(0)] = "";
                            list_medici.Add(r.GetString(0));
                        }
                        r.Close();
                        // No ticked rows remain, so the user is told and the method returns before
                        // any remote call.
                        if (recivedIDSataws.Codes.Count == 0)
                        {
                            MessageBox.Show("Non hai selezionato nessun paziente da scaricare.", "Attenzione", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                            this.UseWaitCursor = false;
                            return;
                        }

                        //lavoro da fare = medici + 4
                        int pb_toplevel_value = 1;
                        // The progress total is the number of doctors plus 4. With 2 doctors, the
                        // values set are 1 and 2 for users, 3 and 4 in the doctor loop, and 5 and
                        // 6 in the options block, reaching the total of 6.
                        FormSynchro f = new FormSynchro();
                        f.set_label_text("Medico ospite");
                        f.count_records(list_medici.Count + 4);
                        Synchro s = new Synchro(_logger, f);
                        f.Show();

                        f.set_label_description("Recupero dal CLOUD i dati del Medico ospite.");
                        recivedIDSataws.Parameters["table"] = "users";
                        // Asks the remote side for the users rows of the selected userids. They
                        // are saved locally below, with ut_code set to _pa_medi.
                        NewRRS.Box emitted = await _remote.emit_table(recivedIDSataws);

                        f.set_value(pb_toplevel_value++);
                        emitted.Parameters["ut_code"] = _pa_medi;

                        await _local.received_table(emitted);

                        f.set_value(pb_toplevel_value++);

                        //vengono richieste le opzioni PSSP_RRS_9 ecc
                        foreach (string pa_medi in list_medici)
                        {
                            f.set_value(pb_toplevel_value++);
                            f.set_view_name("Recupero dati del Medico con userid: " + pa_medi);
                            //chiedo il rilascio del gettoni

                            f.set_label_description("CLOUD emette i gettoni delle opzioni utente.");

                            // For each doctor, tokens of tipo "6" are requested. The local client
                            // checks them against stored tokens, and the remote returns the rowids
                            // of the user_opzioni rows that changed.
                            param.Parameters["tipo"] = "6";
                            param.Parameters["info_id"] = pa_medi;
                            NewRRS.Box emitted_tokens = await _remote.get_emit_tokens(param);

                            f.set_label_description("I gettoni emessi dal CLOUD vengono confrontati con quelli salvati localmente.");
                            NewRRS.Box recivedTokens = await _local.check_received_tokens(emitted_tokens);

                            recivedTokens.Parameters["table"] = "user_opzioni";
                            recivedTokens.Parameters["pa_medi"] = pa_medi;

                            f.set_label_description("Vengono salvate le opzioni utente da scaricare localmente dal CLOUD.");
                            NewRRS.Box rowIDList = await _remote.get_rowid_of_records_changed(recivedTokens);
                            foreach (var key in rowIDList.Codes.Keys)
                            {
                                // Rowids from all doctors are merged into one box. A key returned
                                // twice keeps the last value.
                                recivedUser_Options.Codes[key] = rowIDList.Codes[key];
                            }
                        }

                        // Options are fetched, saved and tokenised only when some rowid changed.
                        // Otherwise the last two progress steps are skipped.
                        if (recivedUser_Options.Codes.Count > 0)
                        {
                            f.set_label_description("Recupero da CLOUD delle opzioni utente.");
                            recivedUser_Options.Parameters["table"] = "user_opzioni";
                            NewRRS.Box user_options_emitted = await _remote.emit_table(recivedUser_Options);

                            f.set_label_description("Salvataggio locale delle opzioni utente recuperate da CLOUD.");
                            await _local.received_table(user_options_emitted);

                            // The box is reused: it is emptied and then given a new ShortGuid per
                            // downloaded doctor.
                            recivedUser_Options.Parameters.Clear();
                            recivedUser_Options.Codes.Clear();
                            foreach (string ut_code in list_medici)
                            {
                                var thisGuid = (CSharpVitamins.ShortGuid)Guid.NewGuid();
                                recivedUser_Options.Codes[ut_code] = thisGuid;
                            }

                            f.set_value(pb_toplevel_value++);

                            f.set_label_description("Inserisco gettoni locali OPTIONS_USER.");
                            recivedUser_Options.Parameters["tipo"] = "6";
                            recivedUser_Options.Parameters["origine"] = "E";
                            recivedUser_Options.Parameters["time_rilascio"] = now_ts;

                            // The same codes and time_rilascio are written first on the remote
                            // side with origine "E", then locally with origine "R".
                            await _remote.insert_tokens(recivedUser_Options);

                            f.set_value(pb_toplevel_value++);

                            f.set_label_description("Inserisco gettoni remoti OPTIONS_USER,");
                            recivedUser_Options.Parameters["origine"] = "R";
                            await _local.insert_tokens(recivedUser_Options);
                        }

                        f.set_label_description("Recupero da CLOUD dei pazienti selezionati.");
                        foreach (string pa_medi in list_medici)
                        {
                            f.set_view_name("Recupero dati del Medico con userid: " + pa_medi);
                            // Same command object as above. Its parameters are cleared each time,
                            // because the same name is bound again for every doctor.
                            command.CommandText = "SELECT  codice FROM list_patients_memory WHERE checked = true AND userid = @userid";
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("userid", pa_medi);
                            using (NpgsqlDataReader readerCodici = await command.ExecuteReaderAsync())
                            {
                                var param1 = new NewRRS.Box();
                                while (await readerCodici.ReadAsync())
                                {
                                    param1.Codes[readerCodici.GetString(0)] = "";
                                }
                                // The reader must be closed before the DELETE commands below can
                                // run on this connection.
                                readerCodici.Close();
                                foreach (var key in param1.Codes.Keys)
                                {
                                    //eliminare pazienti non nostri prima del download
                                    command.CommandText = @"DELETE FROM pazienti
                                                                WHERE codice = @codice
                                                                  AND NOT EXISTS (
                                                                    SELECT 1
                                                                    FROM nos_002
                                                                    WHERE nos_002.codice = pazienti.codice
                                                                  );";
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue("codice", key);
                                    int result = command.ExecuteNonQuery();
                                    _logger.LogDebug(string.Format("Download patients: Deleted {0} records in pazienti table for patient code: '{1}'", result, key));
                                }

                                // The same codes go in both code arguments.
                                // TOTAL_CONCURRENT_PATIENTS_EMIT comes from the library settings.
                                await s.updating_data(Synchro.synchro_type.Primo_Download, pa_medi, "pazienti", now_ts, _remote, _local, NewRRS.Settings.global.TOTAL_CONCURRENT_PATIENTS_EMIT,
                                                        System.DateTime.Now.ToString(), param1.Codes, param1.Codes, false);
                                // The box is cleared and reused to tell the local client which
                                // userid was synchronised.
                                param1.Codes.Clear();
                                param1.Parameters.Clear();
                                param1.Parameters["userid"] = pa_medi;
                                await _local.write_id_sincro(param1);
                            }
                        }
                        // Maps each other user that has a T, S or C figure row on _pa_medi to its
                        // fi_funz, with 'T' recorded as 'S'. The caller's own row is skipped.
                        var dictionaryTitolari = new Dictionary<string, string>();  //dizionario titolari-collaboratori
                        command.CommandText = "SELECT ut_code, fi_funz FROM figure WHERE fi_funz in ('T', 'S', 'C') and fi_medi = @pa_medi;";
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("pa_medi", _pa_medi);
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                if (reader.GetString(0) != _pa_medi)  //se sono io stesso salto la riga.
                                    dictionaryTitolari[reader.GetString(0)] = reader.GetString(1) == "T" ? "S" : reader.GetString(1);
                            }
                        }
                        foreach (string titolare in dictionaryTitolari.Keys)
                        {
                            foreach (string collaboratore in list_medici)
                            {
                                // Links each of those users to each downloaded doctor, unless a
                                // row for that pair already exists. A user U1 with 'T' and doctor
                                // D1 give the row (U1, D1, 'S').
                                command.CommandText = @"INSERT INTO FIGURE  ( ut_code, fi_medi, fi_funz, data_upd, time_last ) SELECT @titolare, @collaboratore, @fi_funz, now(), now()
                                        WHERE NOT EXISTS ( SELECT 1 FROM figure WHERE ut_code = @titolare AND fi_medi = @collaboratore) ;";
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("titolare", titolare);
                                command.Parameters.AddWithValue("collaboratore", collaboratore);
                                command.Parameters.AddWithValue("fi_funz", dictionaryTitolari[titolare]);
                                command.ExecuteNonQuery();
                            }
                        }

                        f.Close();
                        list_medici = null;
                        f = null;
                        s = null;
                    }
                }
                // Measured from the first line of the method, so the time spent waiting for the
                // resend is included.
                downloadSecondsTime = ((int)(DateTime.Now - timeStart).TotalSeconds).ToString();
                UseWaitCursor = false;
                // Setting DialogResult before Close tells the opener the download succeeded.
                DialogResult = DialogResult.OK;
                Close();
                // reset delle variabili
                recivedIDSataws = null;
                recivedUser_Options = null;
                param = null;
                now_ts = null;
            }
            catch (Exception ex)
            {
                // codePatient is cleared so that no patient is opened after a failed download.
                codePatient = "";
                _logger.LogError($"btDownload_Click: {ex.Message}");
                UseWaitCursor = false;
                throw ex;
            }
        }

        /// <summary>
        /// Waits for any earlier resend, starts a new one on the thread pool, and closes the form
        /// at once. FormClosed then sees the task still running and leaves the clients for the task
        /// to close.
        /// </summary>
        private void brRinvia_Click(object sender, EventArgs e)
        {
            if (_t != null)
            {
                // Se il Task è in esecuzione, attendo il suo completamento
                if (!_t.IsCompleted)
                {
                    // Blocks the UI thread until the earlier task ends.
                    _t.Wait(); // oppure `await _t` per sincronizzazione asincrona
                }
            }

            _t = Task.Run(async () =>
            {
                // The registry value abilita_postazione_H12 equal to "SI" in any letter case
                // enables the second pass below.
                bool abilita_H12 = Tools.getValueFromReg("", "abilita_postazione_H12", "NO").ToUpper() == "SI";  // dà la possibilità di riinvio pz stessa auslxx_xx.
                DateTime timeStart = DateTime.Now;
                try
                {
                    // Uses the do-nothing View because the resend runs with no progress window.
                    var synchro = new Synchro(_logger, new FormDonwloadPatients.View());
                    //cerchiamo pazienti ospiti sul mille_salute locale rinviandoli al cloud
                    NewRRS.Box param = new NewRRS.Box();
                    NewRRS.Box data = new NewRRS.Box();
                    param.Parameters["sono_ospite"] = "S";// se true tutti i pazienti ospiti sia della auslxx_xx che della ast + lab + ecc
                    NewRRS.Box ospiti = await ((RRS)_local).get_list_doctors(param);
                    if (ospiti.Parameters.Count >= 0) // se true medici ospiti locali su auslxx_xx ci sono medici ospiti locali
                    {
                        param.Parameters.Remove("sono_ospite");
                        // Lists the doctors known remotely. Only guests found in this list are
                        // resent.
                        data = _remote.get_list_doctors(param).Result;
                    }
                    foreach (var ospite in ospiti.Parameters.Keys)
                    {
                        if (!data.Parameters.ContainsKey(ospite)) continue;
                        // se il medico ospite gia presente sul cloud e il suo time_sincro è stato modificato nel locale rispetto al cloud può essere che il cloud 
                        // non possedga tutti i record ospiti. por questa ragione si procede all'invio di tutti i dati del medico ospite.
                        using (NpgsqlCommand query = new NpgsqlCommand("SELECT COALESCE( time_sincro, '1800-01-01' ) FROM users u, figure f    WHERE u.userid = f.fi_medi  AND  coalesce(u.sono_ospite, 'N') = 'S' AND u.userid = @ospite AND f.ut_code  = @pa_medi", _SourceConnection))
                        {
                            query.Parameters.AddWithValue("ospite", ospite);
                            query.Parameters.AddWithValue("pa_medi", _pa_medi);
                            // A guest is skipped when no figure row links it to _pa_medi.
                            using (NpgsqlDataReader time_sincro = query.ExecuteReader())
                            {
                                time_sincro.Read();
                                if (!time_sincro.HasRows) continue;
                            }
                        }
                        // The guest is sent to the remote side and then deleted locally.
                        await synchro.Synchro_Guest_Doctor(ospite, _local, _remote, Synchro.synchro_type.Guest_Multi, true);
                        await synchro.Delete_Doctor(ospite, _local);
                    }

                    // facciamo l'upload dei dati del medivo non si conta se soolo ospiti, se non ospiti  time_sincro viene aggiornato quando sicuri passaggi 
                    if (abilita_H12)
                    {
                        param.Parameters.Clear();
                        // With the flag set, the doctor list is requested again with no
                        // parameters, and each doctor it returns is synchronised.
                        ospiti = await ((RRS)_local).get_list_doctors(param);
                        foreach (var ospite in ospiti.Parameters.Keys)
                        {
                            await synchro.Synchro_Guest_Doctor(ospite, _local, _remote, Synchro.synchro_type.Guest_Multi, true);
                        }
                    }

                    // The clients are closed by the task, since FormClosed skipped them while it
                    // was running.
                    if (_remote != null) _remote.Close();
                    if (_local != null) _local.Close();

                    // fine syncro pzs ospiti

                    this.ShowBaloon("Attenzione NewRRS", $"I pazienti ospiti sono stati rinviati in {((int)(DateTime.Now - timeStart).TotalSeconds).ToString()} secondi." );
                    synchro = null;
                    param = null;
                    data = null;
                }
                catch (Exception ex)
                {
                    // The exception is logged and rethrown, which leaves _t faulted. The next Wait
                    // on it will throw.
                    _logger.LogError($"brRinvia_Click: {ex.Message}");
                    UseWaitCursor = false;
                    throw ex;
                }
            });
            this.Close();
        }

        /// <summary>
        /// Selects and scrolls to the first bound row whose Paziente starts with the text. Rows are
        /// sorted by nominativo, so this is the alphabetically first match, and the loop stops
        /// there.
        /// </summary>
        private void FindAndSelectRow(string valoreCriterio)
        {
            foreach (DataGridViewRow row in dataGridViewListPatients.Rows)
            {
                if (row.Cells["Paziente"].Value != null && row.Cells["Paziente"].Value.ToString().StartsWith(valoreCriterio))
                {
                    dataGridViewListPatients.ClearSelection();
                    row.Selected = true;
                    dataGridViewListPatients.FirstDisplayedScrollingRowIndex = row.Index; // Scorri per mostrare la riga (opzionale)
                    break; // Esci dal ciclo, dato che abbiamo trovato la prima corrispondenza
                }
            }
        }
        private void textBoxCognome_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke. The text box upper-cases its input, so typing "ro" searches
            // for "RO".
            FindAndSelectRow(textBoxCognome.Text);
        }

        /// <summary>
        /// Implements IView_Doctor with empty methods, for callers that need a view but must show
        /// nothing: MillewinDB and the background Synchro.
        /// </summary>
        public class View : IMVC_Doctor.IView_Doctor
        {
            void IMVC_Doctor.IView_Doctor.Show() { }

            void IMVC_Doctor.IView_Doctor.Close() { }

            void IMVC_Doctor.IView_Doctor.set_title_text(string text) { }

            public void set_view_name(string name) { }

            public void set_label_text(string text) { }

            public void next_record() { }

            public void set_value(int value) { }

            public void count_records(int count) { }

            public void set_control(IMVC_Doctor.IControl_Doctor doctor) { }

            public void set_label_description(string text) { }
        }

        private void FormDonwloadPatients_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The clients are closed only when no resend is running, because a running task still
            // uses them.
            if (_t == null || _t.IsCompleted)
            {
                if (_remote != null) _remote.Close();
                if (_local != null) _local.Close();
            }
        }

        private void FormDonwloadPatients_Load(object sender, EventArgs e)
        {
            // il riinvio ddel paziente e/o privacy in pending tra pz stessa auslxx_xx è abilitato da voce di registro
            if (Tools.getValueFromReg("", "abilita_postazione_H12", "NO").ToUpper() == "SI")
            {
                // Checking the box fires checkBox_H12_CheckedChanged. At load time the constructor
                // has just emptied the table, so an empty grid is bound and set_rowfilter returns
                // early.
                checkBox_H12.Checked = true;
            }
        }
    }
}
