/*
 * Lets a user search patients held on the remote cloud service and copy the chosen ones into the
 * local PostgreSQL database. It can also push guest doctors' data back to the cloud. The
 * constructor opens one local connection and decides which doctor id to act for: the given user,
 * or an owning doctor picked in a dialog. It then creates the remote client and the local store,
 * and creates a session temporary table. Searches fill that table by binary COPY, the grid shows
 * it through a DataView row filter, and ticking rows flips its checked column. Download reads the
 * checked rows, pulls user options and patients for each doctor, then links figure rows. All
 * queries must share _SourceConnection, because the temporary table exists only on that session. A
 * search can only run after the constructor has finished without closing the form.
 */
using NewRRS.Service;
using Script_SetupOF.Windows;
using Serilog;
using Serilog.Extensions.Logging;
using Microsoft.Extensions.Logging;
using IMVC_Doctor;
using CSharpVitamins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Common;
using NewRRS.ServiceDb;
using Npgsql;
using Syncro.Definitions;


namespace SyncRRS_New;

internal class FormDonwloadPatients : Form
{
    /// <summary>
    /// Result read by the caller: the chosen patient code after a download, an "Error..." text when
    /// the constructor gives up, or "" when a download throws.
    /// </summary>
    public string codePatient { get; set; } = "";
    /// <summary>
    /// Whole seconds the last download took, as text; set only when the download completes.
    /// </summary>
    public string downloadSecondsTime { get; set; } = "";
    /// <summary>
    /// Background resend task started by brRinvia_Click. It is static, so every instance of the
    /// form sees the same task. Download waits on it, and FormClosed leaves the clients open while
    /// it runs.
    /// </summary>
    private static System.Threading.Tasks.Task _t;
    /// <summary>
    /// Doctor id used for every remote call and for the figure and cart_virtual writes. The
    /// constructor may replace it with an owning doctor's id, and CreateInstance receives it by
    /// ref.
    /// </summary>
    private string _pa_medi;
    /// <summary>
    /// Keeps the id passed to the constructor, since _pa_medi may later be swapped for an owner's
    /// id.
    /// </summary>
    private string _pa_mediForFigure;
    /// <summary>
    /// Tax code read from users for the logged-in user when single sign-on is on.
    /// </summary>
    private string _ut_cf;
    /// <summary>
    /// The one open local connection. The temporary table list_patients_memory lives only in this
    /// session, so each handler reuses this connection instead of opening another.
    /// </summary>
    private NpgsqlConnection _SourceConnection;
    private Microsoft.Extensions.Logging.ILogger _logger;
    /// <summary>
    /// Remote cloud client; created in the constructor and closed either in FormClosed or at the
    /// end of the resend task.
    /// </summary>
    private ClientLibNewRRS.ClientNewRRS _remote;
    /// <summary>
    /// Local database store built on _SourceConnection; closed the same way as _remote.
    /// </summary>
    private MilleRRS _local;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button Annulla;
    private System.Windows.Forms.CheckBox checkBox_H12;
    private System.Windows.Forms.TextBox textBoxCognome;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox textBoxNome;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox textBoxCodiceFiscale;
    private System.Windows.Forms.Button btCerca;
    private System.Windows.Forms.DataGridView dataGridViewListPatients;
    private System.Windows.Forms.CheckBox checkBoxRevoca;
    private System.Windows.Forms.Button btDownload;
    private System.Windows.Forms.Button brRinvia;
    private System.Windows.Forms.GroupBox Gruppo;
    private System.Windows.Forms.Label label4;


    /// <summary>
    /// View implementation whose members all do nothing. It is handed to Synchro during the resend,
    /// so progress calls made there produce no visible output.
    /// </summary>
    public class View : IMVC_Doctor.IView_Doctor
    {
        void IMVC_Doctor.IView_Doctor.Show()
        {
            // nop
        }

        void IMVC_Doctor.IView_Doctor.Close()
        {
            // nop
        }

        string IMVC_Doctor.IView_Doctor.title_text
        {
            set
            {
                // nop
            }
        }

        /// <summary>
        /// Like every member here this is intentionally empty; the background resend has no window
        /// to update.
        /// </summary>
        public void set_view_name(string name)
        {
            // nop
        }

        public void set_label_text(string text)
        {
            // nop
        }

        public void next_record()
        {
            // nop
        }

        public void set_value(int value)
        {
            // nop
        }

        public void count_records(int count)
        {
            // nop
        }

        public void set_control(IMVC_Doctor.IControl_Doctor doctor)
        {
            // nop
        }

        public void set_label_description(string text)
        {
            // nop
        }
    }

    /// <summary>
    /// Shows a modal BaloonTip with the given title and body. The call blocks until the user closes
    /// it.
    /// </summary>
    private void ShowBaloon(string title, string msg)
    {
        BaloonTip baloon_tip = new BaloonTip
        {
            Text = title
        };
        baloon_tip.richTextBox1.Text = msg;
        baloon_tip.ShowDialog();
    }

    /// <summary>
    /// Sets up logging and opens the local database. It resolves the doctor id and credentials,
    /// creates the temporary table, and connects both data clients, all inside one transaction.
    /// When setup cannot continue it fills codePatient, calls Close and returns. Any exception
    /// rolls the transaction back and is rethrown to the caller.
    /// </summary>
    public FormDonwloadPatients(string pa_medi, string MilleDSN)
    {
        NpgsqlTransaction transaction = null;
        NpgsqlCommand command = null;
        Dictionary<string, string> codici_fiscali = new Dictionary<string, string>();

        // Single sign-on counts as on only when the registry value is exactly "yes"; a missing
        // value defaults to "no".
        Boolean SSOattivo = "yes".Equals(Tools.getValueFromReg("", "SSO_attiva", "no"));
        InitializeComponent();
        _pa_mediForFigure = _pa_medi = pa_medi;

        var level = SyncRRS_New.getLogLevel();
        // One log file per doctor, named after the sanitized id. Files roll at 1 MiB or monthly,
        // five are kept, and shared: true lets other processes write to the same file.
        var fspath = Tools.getMillewinPath() + @"log/" + Tools.SanitizeFileName(_pa_medi) + "_downloadPatients.log";
        var serilogLoggerTarget = new LoggerConfiguration()
          .MinimumLevel.Is(level)
          .WriteTo.File(fspath,level, "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollOnFileSizeLimit: true, shared: true, rollingInterval: RollingInterval.Month, retainedFileCountLimit: 5)
          .CreateLogger();
        serilogLoggerTarget.Information($"Loglevel = {level}");

        var loggerFactory = Microsoft.Extensions.Logging.LoggerFactory.Create(builder =>
        {
            builder.AddSerilog(logger: serilogLoggerTarget, dispose:false);
        });
        // dispose: false in AddSerilog means disposing the factory does not dispose the Serilog
        // logger.
        _logger = loggerFactory.CreateLogger<global::Logger>();

        //register events
        dataGridViewListPatients.CellFormatting += dataGridViewListPatients_CellFormatting;

        this.Text = "Millecloud RRS.net: scarico pazienti dalla rete";

        try
        {
            var connection_string_builder = SQLUtility.GetParamsFromDSN(MilleDSN);

            _SourceConnection = new NpgsqlConnection($"{connection_string_builder.ConnectionString()}");
            _SourceConnection.Open();
            // The MillewinDB singleton is built on this connection only if no instance exists yet;
            // otherwise the existing one is kept.
            if (MillewinDB.GetIstance() == null)
            {
                MillewinDB holder = MillewinDB.GetIstance(_SourceConnection, new view(), _logger);
            }
            string result = null;
            bool HasRows_mediFiglio = true;
             
            // Covers the user lookups and the temporary table creation; committed after all setup
            // succeeds and rolled back in the catch.
            transaction = _SourceConnection.BeginTransaction();
            // se SSO_attiva è true non ci interessano le Opzioni o meno presenti in Db locale
            //  carico i dati relativi all'utente ed evntualmente  controllo se ha figlio e se il padre l'ha abilitato  
            using (command = new NpgsqlCommand( SSOattivo 
                                                ? @"SELECT  users.nomepass, COALESCE(users.ut_cf,'')  FROM users JOIN user_opzioni ON users.userid = user_opzioni.userid 
                                                              WHERE  users.userid = @pa_medi AND users.tipo_utente = 'T'"
                                                : @"SELECT  users.nomepass, COALESCE(users.ut_cf,'')  FROM users JOIN user_opzioni ON users.userid = user_opzioni.userid 
                                                              WHERE  users.userid = @pa_medi AND users.tipo_utente = 'T'  AND user_opzioni.opzione = 'PSSP_RRS_9'", _SourceConnection, transaction))
            {
                // With single sign-on the query only needs a type 'T' user row; without it the
                // user must also own option PSSP_RRS_9.
                command.Parameters.AddWithValue("@pa_medi", _pa_medi);
                using (NpgsqlDataReader reader = command.ExecuteReader(CommandBehavior.Default))
                {
                    // Read advances to the first row if there is one; HasRows then says whether
                    // the user matched, and no row means this user is not the credential holder.
                    reader.Read();
                    HasRows_mediFiglio = reader.HasRows;

                    if (SSOattivo && HasRows_mediFiglio)
                    { 
                        // Column 1 is the tax code, COALESCEd to "" in SQL. Under single sign-on
                        // it later serves as the cloud password.
                        _ut_cf = reader.GetString(1);
                        codici_fiscali[_pa_medi] =  _ut_cf;
                    }
                }
                // Reassigned while _pa_medi still equals the constructor argument, so both keep
                // the original id here.
                _pa_mediForFigure = _pa_medi;
                /* 19/01/2022  medi-ospite:  in alcuni caso capita che il padre  non abbia le credenziali  */
                if (!HasRows_mediFiglio)
                {
                    //if medi non si collega a nessuno, non ha le opzioni, controllo se lui padre
                    
                    if (SSOattivo)
                        command.CommandText = @"SELECT  SUBSTR( valore, 1, POSITION( '|' IN valore) - 1 ), figure.fi_medi, COALESCE(u.ut_cf, '')  FROM figure JOIN user_opzioni ON figure.fi_medi = user_opzioni.userid JOIN users u ON u.userid = figure.fi_medi
                                                                  WHERE COALESCE(u.sono_ospite,'') != 'S' AND figure.fi_funz in ( 'C', 'S', 'T' ) AND ut_code = @pa_medi";
                    else
                        command.CommandText = @"SELECT  SUBSTR( valore, 1, POSITION( '|' IN valore) - 1 ), figure.fi_medi, COALESCE(u.ut_cf, '')  FROM figure JOIN user_opzioni ON figure.fi_medi = user_opzioni.userid JOIN users u ON u.userid = figure.fi_medi
                                                                  WHERE COALESCE(u.sono_ospite,'') != 'S' AND figure.fi_funz in ( 'C', 'S', 'T' ) AND ut_code = @pa_medi AND user_opzioni.opzione = 'PSSP_RRS_9'";

                    // For each figure that links this user as ut_code to a non-guest doctor with
                    // role C, S or T, this returns three values. They are the part of the option
                    // value before the first '|', the doctor's id and that doctor's tax code.
                    using (NpgsqlDataReader reader_mediPadre = command.ExecuteReader(CommandBehavior.Default))
                    {
                        reader_mediPadre.Read();

                        // The first row was already consumed by Read above, so it is stored before
                        // the while loop reads the rest.
                        if (reader_mediPadre.HasRows)
                        {
                            // potrebbero esserci più padri disponibili per la condivisione agli stessi parametri di figliazione 
                            Dictionary<string, string> holders = new Dictionary<string, string>();
                            // holders maps that prefix to a doctor id, and codici_fiscali maps the
                            // doctor id to its tax code. Two rows with the same prefix leave only
                            // the last doctor.
                            holders[reader_mediPadre.GetString(0)] = reader_mediPadre.GetString(1);
                            codici_fiscali[reader_mediPadre.GetString(1)] = reader_mediPadre.GetString(2);
                            while (reader_mediPadre.Read())
                            {
                                holders[reader_mediPadre.GetString(0)] = reader_mediPadre.GetString(1);
                                codici_fiscali[reader_mediPadre.GetString(1)] = reader_mediPadre.GetString(2);
                            }

                            // Only when more than one distinct prefix was found does the user pick
                            // one; with a single entry it is chosen silently.
                            if (holders.Count > 1)
                            {
                                FormChoiceOwner frmSelOwner = new FormChoiceOwner(
                                                    ((IEnumerable<string>)holders.Keys).ToList());
                                
                                try
                                {
                                    // The dialog is parented to the main window found by the
                                    // helper, wrapped in a NativeWindow; the handle is released
                                    // after the dialog closes. A zero handle shows the dialog
                                    // without an owner.
                                    IntPtr ret = Tools.GetMainWindowHandle("millewin");
                                    if (ret != IntPtr.Zero)
                                    {
                                        NativeWindow nx = new NativeWindow();
                                        nx.AssignHandle(ret);
                                        frmSelOwner.ShowDialog(nx);
                                        nx.ReleaseHandle();
                                    }
                                    else
                                    {
                                        frmSelOwner.ShowDialog();
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Shows the error, then rethrows so the outer catch logs it
                                    // and rolls the transaction back.
                                    MessageBox.Show("Errore durante la creazione dell'handle della finestra.", ex.Message);
                                    throw ex;
                                }
                                // se ha scelto un collaboratore e non ha premuto cancel 
                                if (string.IsNullOrEmpty(frmSelOwner.result))
                                {
                                    //cancel
                                    codePatient = "Error: operazione annullata.";
                                    // Close inside the constructor followed by return; the caller
                                    // detects the cancel through the codePatient text.
                                    Close();
                                    return;

                                }

                                // result is the chosen prefix. It is also passed to CreateInstance
                                // and stays null when the user was found directly.
                                result = frmSelOwner.result;
                            }
                            else
                            {
                                result = holders.First().Key;
                            }

                            reader_mediPadre.Close();

                            _logger.LogDebug("The partner is downloading patients for doctor: " + result);
                            // The prefix maps to the owning doctor's id. For example, holders
                            // {"A":"D1","B":"D2"} with "B" picked sets _pa_medi to "D2", so
                            // credentials and patients then belong to D2.
                            _pa_medi =  holders[result];
                        }
                        else
                        {
                            // No figure link to a qualifying doctor: the user cannot download, so
                            // the form closes with an explanatory codePatient.
                            MessageBox.Show("Non si è  abilitati allo scarico pazienti dalla medicina di rete, impossibile procedere con l'operazione richiesta.",
                                            "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            codePatient = "Error: collaboratore/segretaria non abilitato/a o titolare senza credenziali.";
                            Close();
                            return;
                        }
                    }
                }

                // Drops the earlier @pa_medi parameter so the DDL runs without parameters; it is
                // added again for the credential query.
                command.Parameters.Clear();
                // IF NOT EXISTS followed by DELETE leaves the table empty whether or not it
                // already existed on this session. checked defaults to false because the COPY in
                // btCerca_Click fills only the other eight columns, in this order.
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

                command.ExecuteNonQuery();
                // caricamento credenziali per lo scarico pazienti
                var ql_scaricoPazienti = @"SELECT  CONCAT( (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @pa_medi),  (CASE WHEN (SELECT COUNT(*) FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2' and userid = @pa_medi ) > 0 
                                         THEN (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2'  and userid = @pa_medi)   ELSE ''    END)   ) AS password_completa;";

                command.CommandText = ql_scaricoPazienti;
                command.Parameters.AddWithValue("@pa_medi", _pa_medi);
                
                using (NpgsqlDataReader reader = command.ExecuteReader(CommandBehavior.Default))
                {
                    reader.Read();

                    // The non-short-circuit | evaluates both sides. With single sign-on on, the
                    // branch runs even without stored credentials.
                    if (reader.HasRows | SSOattivo)
                    {
                        NewRRS.Box args_ok = new NewRRS.Box();
                        String password_completa = string.Empty;
                        bool use_trace_log = false;
                        
                        if (SSOattivo)
                        {
                            /* 07/12/2021  medi-ospite: recuperare il cf dalla collection corretta ) */
                            if (_pa_medi == null || !codici_fiscali.ContainsKey(_pa_medi))
                            {
                                _logger.LogError($"StartAllineaCloud: pa_medi is {_pa_medi} codici_fiscali.ContainsKey:{_pa_medi != null && codici_fiscali.ContainsKey(_pa_medi)}");
                                codePatient = "Error";
                                Close();
                                return;
                            }
                            password_completa = codici_fiscali[_pa_medi];
                        }
                        else
                            password_completa = reader.GetString(0);

                        reader.Close();

                        // _pa_medi is passed by ref, so the client may rewrite it. The last three
                        // flags and the DSN are passed through as given.
                        _remote = ClientLibNewRRS.ClientNewRRS.CreateInstance(ref _pa_medi, password_completa, false,
                            _logger, result, false, MilleDSN, "");
                        // A null client means no cloud connection; the user is told and
                        // codePatient is set to "Error".
                        if (_remote == null)
                        {
                            MessageBox.Show("Impossibile connettersi al CLOUD", "Attenzione", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            codePatient = "Error";
                            Close();
                        }

                        // use_trace_log is false here, so the local store is created without trace
                        // logging.
                        _local = new MilleRRS(_SourceConnection, use_trace_log, _logger);

                        if (!_local.isEnabled())
                        {
                            MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            codePatient = "Error";
                            Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Non sono state impostate credenziali CLOUD", "Attenzione", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        codePatient = "Error";
                        Close();
                    }
                }
            }

            // Reached only if no step threw; early returns above leave the transaction open
            // without committing it.
            transaction.Commit();

        }
        catch (Exception e)
        {
            // Credential failures are recognised by lowercase substrings of the exception message.
            if (e.Message.ToLower().Contains("password scaduta") || e.Message.ToLower().Contains("password invalida") || e.Message.ToLower().Contains("credenziali bloccate"))
            {
                ShowBaloon("Attenzione errore << NewRRS >>", "Non è stato possibile effettuare il collegamento al Cloud per errore durante la validazione delle credenziali: " + e.Message);
                // Rolled back and nulled first so the rollback after this block does nothing. The
                // DELETE then runs outside any transaction.
                transaction?.Rollback();
                transaction = null;
                // Removes the stored PSSP_RRS_9 credential of the current doctor id after a
                // password or lock error.
                using var cmd = new NpgsqlCommand("DELETE FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @userid",_SourceConnection);
                cmd.Parameters.AddWithValue("@userid", _pa_medi);
                cmd.ExecuteNonQuery();
                _logger.LogInformation("Delete from user_opzioni invalid credential, userid:" + _pa_medi + ".");


            }
            else
            {
                string errMsg;
                // A timeout message is replaced by a clearer authentication-timeout text; any
                // other message is shown unchanged.
                if (e.Message.Contains("Timeout dell'operazione"))
                {
                    errMsg = "Connessione non riuscita, causa timeout in fase di autenticazione.";
                }
                else
                {
                    errMsg = e.Message;
                }
                ShowBaloon("Attenzione", errMsg);
                // Logs the last SQL text the shared command held, which shows the step that
                // failed.
                _logger.LogError($"Error in Create Temporary Table: SQL: {command?.CommandText} {e.Message}  {e.StackTrace.ToString()} {e.Data} {e.ToString()} ");
            }
            transaction?.Rollback();
            // Rethrown so whoever creates the form learns that setup failed.
            throw e;

        }
    }

    //disabilito il pulsante per ultimare il thread partito
    private void brRinvia_Click(object sender, EventArgs e)
    {
        // A second press first waits for the previous resend to finish; Wait blocks the UI thread
        // meanwhile.
        if (_t != null)
        { 
            if (!_t.IsCompleted)
            { 
                _t.Wait();
            }
        }

        //apro una task separata, lo rendo asincrono
       _t = Task.Run(async () =>
        {
            try
            {
                // H12 mode is on when the registry value is "SI", compared case-insensitively
                // through ToUpper.
                bool abilita_H12 = false;
                if (Tools.getValueFromReg("", "abilita_postazione_H12", "NO").ToUpper() == "SI")
                    abilita_H12 = true;
                DateTime starttime = DateTime.Now;

                List<string> list_medi = new List<string>();
                Synchro synchro = new Synchro(_logger, new View());
                NewRRS.Box args_remote = new NewRRS.Box();
                NewRRS.Box args_local = new NewRRS.Box();
                // sono_ospite = "S" asks the local store for guest doctors only.
                args_remote.Parameters["sono_ospite"] = "S";
                var task = _local.get_list_doctors(args_remote);
                var res = await task;
                if (res.Parameters.Count >= 0)
                {
                    // The flag is removed before the same box asks the remote side for its doctor
                    // list; .Result blocks this pool thread until it arrives.
                    args_remote.Parameters.Remove("sono_ospite");
                    args_local = _remote.get_list_doctors(args_remote).Result;
                }

                // A guest doctor is resent only if the remote list also contains it and a local
                // figure row links it to the current doctor.
                foreach (String item in res.Parameters.Keys)
                { 
                    if (!args_local.Parameters.ContainsKey(item))
                        continue;
                    // COALESCE supplies a default for a missing time_sincro. Only the existence of
                    // a row is used below.
                    using var command = new NpgsqlCommand("SELECT COALESCE( time_sincro, '1800-01-01' ) FROM users u, figure f    WHERE u.userid = f.fi_medi  AND  coalesce(u.sono_ospite, 'N') = 'S' AND u.userid = @userid AND f.ut_code  = @ut_code", _SourceConnection);
                    command.Parameters.AddWithValue("@userid", item);
                    command.Parameters.AddWithValue("@ut_code", _pa_medi);
                    using (var reader = command.ExecuteReader(CommandBehavior.Default))
                    {
                        reader.Read();
                        //se non ho righe su DB locale, non ne ho nemmeno in DB remoto   skippo 
                        if (!reader.HasRows)
                            continue;
                    }
                    // Pushes the guest doctor's local data to the cloud. Delete_Doctor then
                    // removes it locally; an exception in the sync skips the delete.
                    await synchro.Synchro_Guest_Doctor(item, _local, _remote, Synchro.synchro_type.da_locale_a_CLOUD, true);
                    await synchro.Delete_Doctor(item, _local);
                }

                // In H12 mode a second pass sends every local doctor, since the cleared parameters
                // ask for the full list.
                if (abilita_H12)
                {
                    args_remote.Parameters.Clear();
                    task = _local.get_list_doctors(args_remote);
                    res = await task;
                    foreach (String item in res.Parameters.Keys)
                    {
                        await synchro.Synchro_Guest_Doctor(item, _local, _remote, Synchro.synchro_type.da_locale_a_CLOUD, true);
                    }
                }



                // The task closes both clients itself, because FormClosed does not close them
                // while _t is still running.
                if (_remote != null)
                {
                    _remote.Close();
                }

                if (_local != null)
                {
                    _local.Close();
                }


                // Reports the elapsed time in whole seconds; for example, 95.7 seconds becomes 95.
                ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", $"I pazienti ospiti sono stati rinviati in {(int)(DateTime.Now - starttime).TotalSeconds} secondi.");
                synchro = null;
                args_remote = null;
                args_local = null;
            }
            catch (Exception ex)
            {
                // Logs the error and rethrows; the exception is stored in _t and surfaces when
                // that task is waited on.
                _logger.LogError($"brRinvia_Click: {ex.Message}");
                UseWaitCursor = false;
                throw ex;
            }
        });

        // The form closes at once while the resend continues in the background.
        Close();

    }

    private void Annulla_Click(object sender, EventArgs e)
    {

        Close();
    }
    /// <summary>
    /// Colours a whole row from its Data_revoca cell. A date at or after now gives LightSalmon, an
    /// earlier date gives LightCoral. A null or unparsable value keeps the default colour. Header
    /// rows, with RowIndex -1, are skipped.
    /// </summary>
    private void dataGridViewListPatients_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        if (e.RowIndex > -1) 
        { 
            if(e.ColumnIndex == dataGridViewListPatients.Columns["Data_revoca"].Index)
            {
                if (e.Value != null)
                {
                    DateTime dt;
                    if ( DateTime.TryParse(e.Value.ToString() , out dt))
                    { 
                        if (dt >= DateTime.Now)  
                        { 
                            dataGridViewListPatients.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightSalmon;
                        }
                        else if (dt < DateTime.Now)
                        {
                            dataGridViewListPatients.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightCoral;
                        }
                    }
                }
            }
        }
        // Adds a tooltip to each non-null cell of the Selezionato check column.
        if(e.RowIndex > -1 && e.ColumnIndex == dataGridViewListPatients.Columns["Selezionato"].Index)
        {
            if (e.Value != null)
            {
                dataGridViewListPatients.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Seleziona paziente da scaricare.";
            }
        }
    }
    /// <summary>
    /// A check box edit is committed immediately, so CellValueChanged fires on each click instead
    /// of only when the cell loses focus.
    /// </summary>
    private void dataGridViewListPatients_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        // Commit any changes on the current cell when the content changes
        if (this.dataGridViewListPatients.IsCurrentCellDirty)
        {
            this.dataGridViewListPatients.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }
    /// <summary>
    /// Mirrors a tick in the Selezionato column into the temporary table. Download reads checked
    /// from the table, not from the grid.
    /// </summary>
    public void dataGridViewListPatients_CellValueChanged(object sender, DataGridViewCellEventArgs e) 
    {
        if (dataGridViewListPatients.Columns[e.ColumnIndex].Name == "Selezionato")
        { 
            int rowIndex = e.RowIndex;
            string CodicePaziente = dataGridViewListPatients.Rows[rowIndex].Cells["Codice"].Value.ToString();

            // Toggling with NOT checked relies on exactly one CellValueChanged per click; it flips
            // every row sharing that code.
            using (var cmd_g = new NpgsqlCommand("UPDATE list_patients_memory SET checked = NOT checked WHERE codice = @codice;",  _SourceConnection))
            {
                cmd_g.Parameters.AddWithValue("@codice", CodicePaziente);
                cmd_g.ExecuteNonQuery();
            }
        }
    
    
    }
    /// <summary>
    /// Keeps ticked rows and replaces the rest with the remote search result, then reloads and
    /// filters the grid.
    /// </summary>
    private void btCerca_Click(object sender, EventArgs e)
    {
        // Searching with all three fields empty fetches the full list, so the user must confirm
        // first.
        if (string.IsNullOrEmpty(textBoxCognome.Text) &&
            string.IsNullOrEmpty(textBoxNome.Text) &&
            string.IsNullOrEmpty(textBoxCodiceFiscale.Text))
        {
            DialogResult dr = MessageBox.Show("E' necessario impostare  un criterio di ricerca prima di procedere allo scarico della lista dei pazienti,  l'operazione potrebbe richiedere alcuni minuti, proseguire lo stesso ?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.No)
            {
                return;
            }
        }

        // DoEvents lets the wait cursor appear before the blocking remote call below.
        Application.UseWaitCursor = true;
        Application.DoEvents();
        
        try
        {
            // Only unchecked rows are dropped, so patients ticked in earlier searches stay
            // selected.
            using (var command = new NpgsqlCommand("DELETE FROM list_patients_memory where checked = false;", _SourceConnection))
            {
                command.ExecuteNonQuery();

                var argsl = new NewRRS.Box();
                argsl.Parameters["cognome"] = textBoxCognome.Text.Trim();
                argsl.Parameters["nome"] = textBoxNome.Text.Trim();
                // The tax code box is multiline. Spaces and line breaks are removed, so pasted
                // codes become one comma-separated string.
                argsl.Parameters["codice_fiscale"] = textBoxCodiceFiscale.Text.Replace(" ","").Replace("\r","").Replace("\n","");
                argsl.Parameters["pa_medi"] = _pa_medi; 
                argsl.Parameters["LP"] = "NO";
                argsl.Parameters["H12"] = "YES";


                // .Result blocks the UI thread until the cloud returns the list.
                var CLOUD_response = _remote.get_download_patients_list(argsl);
                var res = CLOUD_response.Result;
                // popolo la tabella  temp con i dati   delle anagrafiche letti
                if (res.Data.ContainsKey("list_patients"))
                {
                    // The returned bytes are written unchanged through PostgreSQL binary COPY.
                    // They must match these eight columns in this order; checked takes its default
                    // of false.
                    using (var writer = _SourceConnection.BeginRawBinaryCopy("COPY list_patients_memory( privacy, nominativo, nascita, codice_fiscale, titolare, codice, userid, revoca ) FROM  STDin BINARY"))
                    {
                        writer.Write(res.Data["list_patients"].ToByteArray());
                    }

                    //se più di un codice cancello i checked false
                    command.CommandText = "DELETE FROM list_patients_memory WHERE codice IN (SELECT codice FROM list_patients_memory WHERE checked = true) and checked = false";
                    command.ExecuteNonQuery();

                    //setto il campo "checked" a True ( se abbiamo cercato per criterio CF)
                    if (argsl.Parameters["codice_fiscale"].Contains(","))
                    {
                        command.CommandText = "UPDATE list_patients_memory SET checked = true;";
                        command.ExecuteNonQuery();
                    }
                    // load_data replaces the command text, then the row filter is applied to the
                    // new DataTable.
                    load_data(command);
                    set_rowfilter();
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogError($"get_list_patients: {ex.Message}");
            throw ex;
        }

        // On an exception this reset is skipped, because the exception is rethrown before it.
        Application.UseWaitCursor = false;
        dataGridViewListPatients.Cursor = this.Cursor;
    }
    
    /// <summary>
    /// Rebinds the grid to the whole temporary table, ordered by name (ORDER BY 2). The aliases
    /// become the column names used by the formatting, filter and download code.
    /// </summary>
    private void load_data(NpgsqlCommand command) 
    { 
        command.CommandText = "SELECT checked as \"Selezionato\", nominativo AS \"Paziente\", nascita AS \"Nato il\", codice_fiscale AS \"Cod fiscale\", privacy AS \"Privacy\", titolare AS \"Titolare\" , revoca AS  \"Data_revoca\", codice, userid FROM list_patients_memory ORDER BY 2";
        List<String> selezionati = new List<String>();

        using (var da = new NpgsqlDataAdapter(command))
        {
            DataTable dt = new DataTable();
            da.Fill(dt);
            // Rebinding regenerates the columns, so read-only flags, widths and hidden columns are
            // set again on each load.
            dataGridViewListPatients.DataSource = dt;
            dataGridViewListPatients.AllowUserToAddRows = false;

            foreach (DataGridViewColumn column in dataGridViewListPatients.Columns)
            {
                if (column.Name != "Selezionato")
                {
                    // Every column except Selezionato is read-only, so the tick is the only edit a
                    // user can make.
                    column.ReadOnly = true;
                } else {
                    column.ReadOnly = false;
                    column.Width = 80;
                }
            }
            //nascondo colonne non utili all'utente
            dataGridViewListPatients.Columns["codice"].Visible = false;
            dataGridViewListPatients.Columns["userid"].Visible = false;

        }
    
    }

    /// <summary>
    /// Builds the DataView RowFilter from the two check boxes and applies it. A condition that is
    /// not wanted becomes "(1=1)". Rows with Privacy '1' are hidden in every case. Hidden rows keep
    /// their checked state in the table, so they are still downloaded.
    /// </summary>
    private void set_rowfilter() { 
        
        if (dataGridViewListPatients.Rows == null || dataGridViewListPatients.Rows.Count == 0)
            return;

        var today = DateTime.Today;
        // Without "Mostra revocati", a row is shown only if Data_revoca is empty or later than
        // today, which is written as a yyyy/MM/dd date literal.
        var filter_Revoca =  checkBoxRevoca.Checked == true ? "(1=1)"  : $"( Data_revoca = '' OR Convert(Data_revoca, 'System.DateTime') > #{today.ToString("yyyy/MM/dd")}#)";
        // Without "Mostra anche i tuoi pazienti", the current doctor's own rows are hidden. For
        // example, with _pa_medi "D1" this gives Not(userid = 'D1').
        var filter_H12 = checkBox_H12.Checked   == true ? "(1=1)" : "Not(userid = '" +_pa_medi + "')";
        string[] row_condition_filter = { filter_Revoca,  
                                          filter_H12, 
                                          "Not(Privacy = '1')"};

        (dataGridViewListPatients.DataSource as DataTable).DefaultView.RowFilter = string.Join(" AND ", row_condition_filter);

        dataGridViewListPatients.Cursor = this.Cursor;
    }
    
    /// <summary>
    /// Reloads the grid from the table with a fresh command on the shared connection, then
    /// reapplies the filter.
    /// </summary>
    private void checkBoxRevoca_CheckedChanged(object sender, EventArgs e)
    {
        using (var command = new NpgsqlCommand(null, _SourceConnection)) {
            load_data(command);
        }
        set_rowfilter();

    }
    private void checkBox_H12_CheckedChanged(object sender, EventArgs e)
    {
        using (var command = new NpgsqlCommand(null, _SourceConnection))
        {
            load_data(command);
        }
        set_rowfilter();
    }

    /// <summary>
    /// Only reapplies the filter, without reloading the data.
    /// </summary>
    private void checkBoxLP_CheckedChanged(object sender, EventArgs e)
    {
        set_rowfilter();
    }
    

    /// <summary>
    /// Downloads every checked patient. It first pulls the users rows and changed user options for
    /// each involved doctor and exchanges option tokens. It then replaces each doctor's patients
    /// locally and records reference owners and figure links. On success it sets codePatient and
    /// downloadSecondsTime and closes with DialogResult.OK.
    /// </summary>
    private async void btDownload_Click(object sender, EventArgs e)
    {
        NewRRS.Box args_local;
        NewRRS.Box args_remote;
        NewRRS.Box args_image;
        Task<NewRRS.Box> CLOUD_response;
        string ts;
        DateTime starttime = DateTime.Now;

        // An empty grid means no search has loaded rows yet, so there is nothing to download.
        if (dataGridViewListPatients.Rows == null || dataGridViewListPatients.Rows.Count == 0)
        {
            return;
        }

        List<string> codici_paziente = new List<string>();
        // Selection comes from the temporary table, which also holds rows the filter hides.
        using (var command_CodiceSelezionati = new NpgsqlCommand("SELECT codice FROM list_patients_memory WHERE checked = true", _SourceConnection))
        using (var reader_codiceSelezionati = await command_CodiceSelezionati.ExecuteReaderAsync())
        {
            while (await reader_codiceSelezionati.ReadAsync())
            {
                codici_paziente.Add(reader_codiceSelezionati[0].ToString());
            }
        }


        // With exactly one checked patient, that patient is the one opened afterwards. Otherwise
        // the highlighted row decides, and it must be ticked.
        if (codici_paziente.Count == 1)
        {
            codePatient = codici_paziente[0];
        }
        else
        {
            //Rows[rowindex]  è la row che ha cliccato
            int rowindex = dataGridViewListPatients.CurrentCell.RowIndex;
            // The cell value is cast to bool, as the boolean checked column provides.
            if ((bool)dataGridViewListPatients.Rows[rowindex].Cells["Selezionato"].Value)
            {
                codePatient = dataGridViewListPatients.Rows[rowindex].Cells["Codice"].Value.ToString();
            }
            else if (MessageBox.Show("Il paziente evidenziato non è stato selezionato per lo scarico. Premere SI per tornare alla selezione dei pazienti, NO per procedere allo scarico degli altri pazienti selezionati.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
            {
                return;
            }
        }

        // If a resend is still running the user may wait for it, which blocks the UI thread, or
        // cancel the download.
        if (_t != null) {
            if (!_t.IsCompleted)
            {
                if (MessageBox.Show("Rinvio pazienti al CLOUD in corso, lo scarico dei pazienti si avvierà automaticamente al termine della procedura. Premere Ok per attendere... Cancel per tornare alla finestra di scarico.", "Attenzione", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) ==DialogResult.OK) 
                { 
                     Application.UseWaitCursor = true;
                     Application.DoEvents();
                    _t.Wait();
                    Application.UseWaitCursor = false;

                }    
                else {
                    return;
                
                }
            }
        
        }


        List<Task<NewRRS.Box>> list_task_readings_image = new List<Task<NewRRS.Box>>();
        try
        {
            args_local = new NewRRS.Box();
            args_remote = new NewRRS.Box();
            args_image = new NewRRS.Box();
            UseWaitCursor = true;
            // The local now_ts timestamp is used as the token release time and is also passed to
            // updating_data.
            var ret = await _local.now_ts(args_local);
            ts = ret.Parameters["now_ts"];
            // One row per distinct doctor owning a checked patient; each doctor becomes a key in
            // args_local.Codes.
            using (var command = new NpgsqlCommand("SELECT  userid FROM list_patients_memory WHERE checked = true GROUP BY userid", _SourceConnection))
            using (var reader = await command.ExecuteReaderAsync())
            {
                List<string> list_medi = new List<string>();
                while (await reader.ReadAsync())
                {
                    args_local.Codes[reader.GetString(0)] = "";
                    list_medi.Add(reader.GetString(0));
                }
                reader.Close();

                if (args_local.Codes.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Non hai selezionato nessun paziente da scaricare.", "Attenzione", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    UseWaitCursor = false;
                    return;
                }

                // jj drives the progress bar. The maximum is doctors + 4: two steps for the users
                // table, one per doctor, and two for tokens. For example, 2 doctors give a maximum
                // of 6, but the token steps 5 and 6 run only when options changed.
                int jj = 1;

                FormSynchro frm = new FormSynchro();
                frm.set_label_text("Medico ospite");
             
                frm.count_records(list_medi.Count + 4);
                Synchro synchro = new Synchro(_logger, frm);
                frm.Show();

                frm.set_label_description("Recupero dal CLOUD i dati del Medico ospite." );

                // The remote side emits users rows for the doctors keyed in Codes. The local side
                // stores them with ut_code set to the current doctor.
                args_local.Parameters["table"] = "users";
                var xo = await _remote.emit_table(args_local);
                frm.set_value(jj++);
                xo.Parameters["ut_code"] = _pa_medi;
                var lo = await _local.received_table(xo);

                frm.set_value(jj++);

                // For each doctor, the remote type "6" tokens are compared with local ones. The
                // rowids of changed user_opzioni rows are then collected; a later doctor
                // overwrites an equal key.
                foreach (String pp in list_medi)
                {
                    frm.set_value(jj++);

                    frm.set_view_name("Recupero dati del Medico con userid: " + pp);

                    frm.set_label_description("CLOUD emette i gettoni delle opzioni utente.");
                    args_image.Parameters["tipo"] = "6";
                    args_image.Parameters["info_id"] = pp;
                    CLOUD_response = _remote.get_emit_tokens(args_image);
                    var response = await CLOUD_response;
                    frm.set_label_description("I gettoni emessi dal CLOUD vengono confrontati con quelli salvati localmente.");
                    var result = await _local.check_received_tokens(response);

                    result.Parameters["table"] = "user_opzioni";
                    result.Parameters["pa_medi"] = pp;

                    frm.set_label_description("Vengono salvate le opzioni utente da scaricare localmente dal CLOUD.");

                    CLOUD_response = _remote.get_rowid_of_records_changed(result);
                    response = await CLOUD_response;

                    foreach (String item in response.Codes.Keys)
                    {
                        args_remote.Codes[item] = response.Codes[item];
                    }
                }

                //se l'array è 0 non ho nulla da emettere "emit_table"
                if (args_remote.Codes.Count > 0)
                {
                    
                    // Only changed user option rows are fetched; with none, this and the token
                    // exchange are skipped.
                    frm.set_label_description("Recupero da CLOUD delle opzioni utente.");
                    args_remote.Parameters["table"] = "user_opzioni";
                    CLOUD_response = _remote.emit_table(args_remote);
                    var response = await CLOUD_response;

                    frm.set_label_description("Salvataggio locale delle opzioni utente recuperate da CLOUD.");

                    var resultLocal = await _local.received_table(response);

                    // The box is reused: each doctor gets a new ShortGuid token id.
                    args_remote.Parameters.Clear();
                    args_remote.Codes.Clear();
                    foreach (String item in list_medi)
                    {
                        ShortGuid uuid = ShortGuid.NewGuid();
                        args_remote.Codes[item] = uuid;
                    }
                    // OPTIONS_USER inserimento gettone locale
                    frm.set_value(jj++);
                    frm.set_label_description("Inserisco gettoni locali OPTIONS_USER.");
                    // The same type "6" token ids are written on the remote side with origin "E"
                    // and the ts release time, then locally with origin "R".
                    args_remote.Parameters["tipo"] = "6";
                    args_remote.Parameters["origine"] = "E";
                    args_remote.Parameters["time_rilascio"] = ts;
                    CLOUD_response = _remote.insert_tokens(args_remote);

                    await CLOUD_response;

                    // OPTIONS_USER inserimento gettone remoto
                    frm.set_value(jj++);
                    frm.set_label_description("Inserisco gettoni remoti OPTIONS_USER,");

                    args_remote.Parameters["origine"] = "R";
                    CLOUD_response = _local.insert_tokens(args_remote);
                    await CLOUD_response;
                }


                // Patients are handled per doctor so each updating_data call gets only that
                // doctor's codes.
                frm.set_label_description("Recupero da CLOUD dei pazienti selezionati.");
                foreach (String pp in list_medi)
                {
                    frm.set_view_name("Recupero dati del Medico con userid: " + pp);

                    command.CommandText = "SELECT  codice FROM list_patients_memory WHERE checked = true AND userid = @userid";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@userid", pp);
                    using (var reader_C = await command.ExecuteReaderAsync())
                    {
                        args_local = new NewRRS.Box();

                        while (await reader_C.ReadAsync())
                        {
                            args_local.Codes[reader_C.GetString(0)] = "";
                        }

                        reader_C.Close();
                        // cancellazione solo del paziente.
                        foreach (String pm in args_local.Codes.Keys)
                        {
                            // The local patient row is deleted only when no nos_002 row refers to
                            // it, before the cloud copy is written by updating_data.
                            command.CommandText = @"DELETE FROM pazienti
                                                                WHERE codice = @codice
                                                                  AND NOT EXISTS (
                                                                    SELECT 1
                                                                    FROM nos_002
                                                                    WHERE nos_002.codice = pazienti.codice
                                                                  );";
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@codice", pm);

                            int ret_del = command.ExecuteNonQuery();
                            _logger.LogDebug($"Download patients: Deleted {ret_del} records in pazienti table for patient code: '{pm}'");
                        }
                    }

                    // Copies the selected patients from the cloud into the local pazienti data for
                    // this doctor, at the ts timestamp and the configured concurrency.
                    await synchro.updating_data(Synchro.synchro_type.da_CLOUD_a_locale, pp, "pazienti",
                                                    ts, _remote, _local, global::NewRRS.Settings.global.TOTAL_CONCURRENT_PATIENTS_EMIT,
                                                    DateTime.Now.ToString(), args_local.Codes, args_local.Codes, false);
                    //se il paziente è dello scaricato  
                    if (pp != _pa_medi)
                    {
                        // For patients of another doctor, cart_virtual stores that doctor as
                        // reference owner. ExecuteScalar returns null when no TTFRMNT row exists,
                        // so one is inserted; otherwise it is updated.
                        foreach (String pm in args_local.Codes.Keys)
                        {
                            command.CommandText = "SELECT 1 FROM cart_virtual WHERE rowid = @rowid AND item_id = @item_id AND codice = @codice";
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@rowid", "TTFRMNT");
                            command.Parameters.AddWithValue("@item_id", "titolare_riferimento");
                            command.Parameters.AddWithValue("@codice", pm);
                            var result = command.ExecuteScalar();
                            if (result == null)
                            {
                                command.CommandText = "INSERT INTO cart_virtual (codice, rowid, userid, virtual_id, virtual_sub_id, item_id, valore) VALUES (@codice, @rowid, @userid, @virtual_id, @virtual_sub_id, @item_id, @valore)";
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("@codice", pm);
                                command.Parameters.AddWithValue("@rowid", "TTFRMNT");
                                command.Parameters.AddWithValue("@userid", _pa_medi);
                                command.Parameters.AddWithValue("@virtual_id", "sys_option");
                                command.Parameters.AddWithValue("@virtual_sub_id", "sys");
                                command.Parameters.AddWithValue("@item_id", "titolare_riferimento");
                                command.Parameters.AddWithValue("@valore", pp);
                            }
                            else
                            {

                                command.CommandText = "UPDATE cart_virtual SET valore = @valore, userid = @userid WHERE rowid = @rowid AND item_id = @item_id AND codice = @codice";
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("@valore", pp);
                                command.Parameters.AddWithValue("@userid", _pa_medi);
                                command.Parameters.AddWithValue("@rowid", "TTFRMNT");
                                command.Parameters.AddWithValue("@item_id", "titolare_riferimento");
                                command.Parameters.AddWithValue("@codice", pm);
                            }
                            command.ExecuteNonQuery();
                        }
                    }

                    // The box is cleared and reused so write_id_sincro receives only the userid of
                    // the doctor just processed.
                    args_local.Codes.Clear();
                    args_local.Parameters.Clear();
                    args_local.Parameters["userid"] = pp;
                    CLOUD_response = _local.write_id_sincro(args_local);
                    await CLOUD_response;

                }

                // Collects other users linked to the current doctor in figure, with role T stored
                // as S and S or C kept.
                Dictionary<String, String> titolari = new Dictionary<string, string>();
                command.CommandText = @"SELECT ut_code, fi_funz FROM figure WHERE fi_funz in ('T', 'S', 'C') and fi_medi = @fi_medi;";
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@fi_medi", _pa_medi);
                using (var fReader = command.ExecuteReader())
                
                {
                    while (fReader.Read())
                    {
                        if (fReader.GetString(0) != _pa_medi)
                            titolari[fReader.GetString(0)] = (fReader.GetString(1) == "T" ? "S" : fReader.GetString(1));
                    }
                }

                // Links each such user to each downloaded doctor. NOT EXISTS means repeated
                // downloads add no duplicate figure rows. For example, user U with 'T' and doctors
                // D1, D2 give (U,D1,'S') and (U,D2,'S').
                foreach (String ut_code in titolari.Keys)
                {

                    foreach (String fi_medi in list_medi)
                    {
                        command.CommandText = @"INSERT INTO FIGURE  ( ut_code, fi_medi, fi_funz, data_upd, time_last ) SELECT @ut_code, @fi_medi, @fi_funz, now(), now()
                                                                    WHERE NOT EXISTS ( SELECT 1 FROM figure WHERE ut_code = @ut_code AND fi_medi = @fi_medi) ;";
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@ut_code", ut_code);
                        command.Parameters.AddWithValue("@fi_medi", fi_medi);
                        command.Parameters.AddWithValue("@fi_funz", titolari[ut_code]);
                        command.ExecuteNonQuery();
                        
                    }
                }
                frm.Close();

            }
            // Whole seconds since the click, including any time spent waiting for the resend.
            downloadSecondsTime = ((int)(DateTime.Now - starttime).TotalSeconds).ToString();

            UseWaitCursor = false;
            this.DialogResult = DialogResult.OK;
            Close();
        }
        catch (Exception ex)
        {
            // An empty codePatient tells the caller that nothing should be opened; the exception
            // is then rethrown.
            codePatient = "";
            _logger.LogError($"btDownload_Click: {ex.Message}");
            UseWaitCursor = false;
            throw ex;
        }

    }

    //gestisce il focus del thread del millewin, lo mette in cima e poi lo rimette al fondo in modo che si comporti come da richiesta
    private void BringOnFront()
    {
        // TopMost is set, the form is raised and DoEvents processes the change before TopMost is
        // cleared. The form ends up in front without staying on top.
        Activate();
        TopMost = true;
        BringToFront();
        Application.DoEvents();
        TopMost = false;
    }

    /// <summary>
    /// Finds the first row whose Paziente value starts with the text, using a case-sensitive
    /// comparison. An empty text matches the first row.
    /// </summary>
    private void FindAndSelectRow(string valoreCriterio)
    {
        // Ciclo attraverso ogni riga del DataGridView
        foreach (DataGridViewRow row in dataGridViewListPatients.Rows)
        {
            // Controllo se il valore della colonna "Paziente" inizia con la stringa di ricerca
            if (row.Cells["Paziente"].Value != null &&
                row.Cells["Paziente"].Value.ToString().StartsWith(valoreCriterio))
            {
                // Una volta trovata la riga, la evidenzio e posiziono il puntatore sulla colonna
                dataGridViewListPatients.ClearSelection();   // Rimuove la selezione precedente
                row.Selected = true;                         // Seleziona la riga trovata
                dataGridViewListPatients.FirstDisplayedScrollingRowIndex = row.Index; // Scrolla alla riga
                break;  // Termina il ciclo perché abbiamo trovato la riga desiderata
            }
        }
    }

    /// <summary>
    /// Runs on every keystroke in the surname box, which is upper-case, so it finds rows already in
    /// the grid.
    /// </summary>
    private void textBoxCognome_TextChanged(object sender, EventArgs e)
    {
        FindAndSelectRow(textBoxCognome.Text);
    }

    /// <summary>
    /// Clients are closed here only when no resend is running; otherwise the resend task closes
    /// them when it ends.
    /// </summary>
    private void FormDonwloadPatients_FormClosed(object sender, FormClosedEventArgs e)
    {
        if (_t == null || _t.IsCompleted)
        {
            if (_remote != null)
            {
                _remote.Close();
            }

            if (_local != null)
            {
                _local.Close();
            }
        }
    }

    private void label4_Click(object sender, EventArgs e)
    {

    }

    private void FormDonwloadPatients_Shown(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Setting Checked fires checkBox_H12_CheckedChanged, which reloads the grid from the table and
    /// applies the filter.
    /// </summary>
    private void FormDonwloadPatients_Load(object sender, EventArgs e)
    {
        if (Tools.getValueFromReg("", "abilita_postazione_H12", "NO").ToUpper() == "SI")
            checkBox_H12.Checked = true;
    }

    protected override void Dispose(bool disposing)
    {
        // Releases the designer components when disposing is true, then the base form.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: creates the controls, places them and wires their events to the handlers in
    /// this form.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDonwloadPatients));
        this.Annulla = new System.Windows.Forms.Button();
        this.checkBox_H12 = new System.Windows.Forms.CheckBox();
        this.textBoxCognome = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.textBoxNome = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.textBoxCodiceFiscale = new System.Windows.Forms.TextBox();
        this.btCerca = new System.Windows.Forms.Button();
        this.dataGridViewListPatients = new System.Windows.Forms.DataGridView();
        this.checkBoxRevoca = new System.Windows.Forms.CheckBox();
        this.btDownload = new System.Windows.Forms.Button();
        this.brRinvia = new System.Windows.Forms.Button();
        this.Gruppo = new System.Windows.Forms.GroupBox();
        this.label4 = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.dataGridViewListPatients)).BeginInit();
        this.Gruppo.SuspendLayout();
        this.SuspendLayout();
        // 
        // Annulla
        // 
        this.Annulla.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.Annulla.Location = new System.Drawing.Point(530, 522);
        this.Annulla.Margin = new System.Windows.Forms.Padding(4);
        this.Annulla.Name = "Annulla";
        this.Annulla.Size = new System.Drawing.Size(114, 28);
        this.Annulla.TabIndex = 2;
        this.Annulla.Text = "Annulla";
        this.Annulla.UseVisualStyleBackColor = true;
        this.Annulla.Click += new System.EventHandler(this.Annulla_Click);
        // 
        // checkBox_H12
        // 
        this.checkBox_H12.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.checkBox_H12.AutoSize = true;
        this.checkBox_H12.Location = new System.Drawing.Point(7, 40);
        this.checkBox_H12.Margin = new System.Windows.Forms.Padding(4);
        this.checkBox_H12.Name = "checkBox_H12";
        this.checkBox_H12.Size = new System.Drawing.Size(186, 20);
        this.checkBox_H12.TabIndex = 4;
        this.checkBox_H12.Text = "Mostra anche i tuoi pazienti";
        this.checkBox_H12.UseVisualStyleBackColor = true;
        this.checkBox_H12.CheckedChanged += new System.EventHandler(this.checkBox_H12_CheckedChanged);
        // 
        // textBoxCognome
        // 
        this.textBoxCognome.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.textBoxCognome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        this.textBoxCognome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxCognome.Location = new System.Drawing.Point(116, 8);
        this.textBoxCognome.Margin = new System.Windows.Forms.Padding(4);
        this.textBoxCognome.Name = "textBoxCognome";
        this.textBoxCognome.Size = new System.Drawing.Size(243, 26);
        this.textBoxCognome.TabIndex = 5;
        this.textBoxCognome.TextChanged += new System.EventHandler(this.textBoxCognome_TextChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new System.Drawing.Point(8, 12);
        this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(69, 16);
        this.label1.TabIndex = 6;
        this.label1.Text = "Cognome ";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.Location = new System.Drawing.Point(8, 47);
        this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(44, 16);
        this.label2.TabIndex = 7;
        this.label2.Text = "Nome";
        // 
        // textBoxNome
        // 
        this.textBoxNome.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.textBoxNome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        this.textBoxNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxNome.Location = new System.Drawing.Point(116, 43);
        this.textBoxNome.Margin = new System.Windows.Forms.Padding(4);
        this.textBoxNome.Name = "textBoxNome";
        this.textBoxNome.Size = new System.Drawing.Size(243, 26);
        this.textBoxNome.TabIndex = 8;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label3.Location = new System.Drawing.Point(8, 83);
        this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(97, 16);
        this.label3.TabIndex = 9;
        this.label3.Text = "Codice Fiscale";
        // 
        // textBoxCodiceFiscale
        // 
        this.textBoxCodiceFiscale.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.textBoxCodiceFiscale.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        this.textBoxCodiceFiscale.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxCodiceFiscale.Location = new System.Drawing.Point(116, 78);
        this.textBoxCodiceFiscale.Margin = new System.Windows.Forms.Padding(4);
        this.textBoxCodiceFiscale.Multiline = true;
        this.textBoxCodiceFiscale.Name = "textBoxCodiceFiscale";
        this.textBoxCodiceFiscale.Size = new System.Drawing.Size(243, 26);
        this.textBoxCodiceFiscale.TabIndex = 10;
        // 
        // btCerca
        // 
        this.btCerca.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.btCerca.BackColor = System.Drawing.SystemColors.Control;
        this.btCerca.ForeColor = System.Drawing.SystemColors.HotTrack;
        this.btCerca.Location = new System.Drawing.Point(563, 77);
        this.btCerca.Margin = new System.Windows.Forms.Padding(4);
        this.btCerca.Name = "btCerca";
        this.btCerca.Size = new System.Drawing.Size(200, 28);
        this.btCerca.TabIndex = 11;
        this.btCerca.Text = "Cerca";
        this.btCerca.UseVisualStyleBackColor = false;
        this.btCerca.Click += new System.EventHandler(this.btCerca_Click);
        // 
        // dataGridViewListPatients
        // 
        this.dataGridViewListPatients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.dataGridViewListPatients.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.dataGridViewListPatients.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridViewListPatients.Location = new System.Drawing.Point(7, 109);
        this.dataGridViewListPatients.Margin = new System.Windows.Forms.Padding(4);
        this.dataGridViewListPatients.Name = "dataGridViewListPatients";
        this.dataGridViewListPatients.RowHeadersVisible = false;
        this.dataGridViewListPatients.Size = new System.Drawing.Size(756, 409);
        this.dataGridViewListPatients.TabIndex = 12;
        this.dataGridViewListPatients.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewListPatients_CellFormatting);
        this.dataGridViewListPatients.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewListPatients_CellValueChanged);
        this.dataGridViewListPatients.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewListPatients_CurrentCellDirtyStateChanged);
        // 
        // checkBoxRevoca
        // 
        this.checkBoxRevoca.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.checkBoxRevoca.AutoSize = true;
        this.checkBoxRevoca.Location = new System.Drawing.Point(7, 20);
        this.checkBoxRevoca.Margin = new System.Windows.Forms.Padding(4);
        this.checkBoxRevoca.Name = "checkBoxRevoca";
        this.checkBoxRevoca.Size = new System.Drawing.Size(118, 20);
        this.checkBoxRevoca.TabIndex = 13;
        this.checkBoxRevoca.Text = "Mostra revocati";
        this.checkBoxRevoca.UseVisualStyleBackColor = true;
        this.checkBoxRevoca.CheckedChanged += new System.EventHandler(this.checkBoxRevoca_CheckedChanged);
        // 
        // btDownload
        // 
        this.btDownload.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btDownload.Location = new System.Drawing.Point(644, 522);
        this.btDownload.Margin = new System.Windows.Forms.Padding(4);
        this.btDownload.Name = "btDownload";
        this.btDownload.Size = new System.Drawing.Size(120, 28);
        this.btDownload.TabIndex = 14;
        this.btDownload.Text = "Scarico pazienti";
        this.btDownload.UseVisualStyleBackColor = true;
        this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
        // 
        // brRinvia
        // 
        this.brRinvia.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.brRinvia.Location = new System.Drawing.Point(416, 522);
        this.brRinvia.Margin = new System.Windows.Forms.Padding(4);
        this.brRinvia.Name = "brRinvia";
        this.brRinvia.Size = new System.Drawing.Size(114, 28);
        this.brRinvia.TabIndex = 15;
        this.brRinvia.Text = "Rinvia tutti";
        this.brRinvia.UseVisualStyleBackColor = true;
        this.brRinvia.Click += new System.EventHandler(this.brRinvia_Click);
        // 
        // Gruppo
        // 
        this.Gruppo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.Gruppo.Controls.Add(this.checkBoxRevoca);
        this.Gruppo.Controls.Add(this.checkBox_H12);
        this.Gruppo.Location = new System.Drawing.Point(563, 8);
        this.Gruppo.Name = "Gruppo";
        this.Gruppo.Size = new System.Drawing.Size(200, 64);
        this.Gruppo.TabIndex = 16;
        this.Gruppo.TabStop = false;
        this.Gruppo.Text = "Gruppo";
        // 
        // label4
        // 
        this.label4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(7, 528);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(400, 16);
        this.label4.TabIndex = 17;
        this.label4.Text = "Al termine della fase di Scarico verrà aperta la cartella evidenziata";
        this.label4.Click += new System.EventHandler(this.label4_Click);
        // 
        // FormDonwloadPatients
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(768, 552);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.Gruppo);
        this.Controls.Add(this.brRinvia);
        this.Controls.Add(this.btDownload);
        this.Controls.Add(this.dataGridViewListPatients);
        this.Controls.Add(this.btCerca);
        this.Controls.Add(this.textBoxCodiceFiscale);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.textBoxNome);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.textBoxCognome);
        this.Controls.Add(this.Annulla);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MinimizeBox = false;
        this.Name = "FormDonwloadPatients";
        this.Padding = new System.Windows.Forms.Padding(12, 11, 12, 11);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Millecloud RRS.net: scarico pazienti dalla rete";
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDonwloadPatients_FormClosed);
        this.Load += new System.EventHandler(this.FormDonwloadPatients_Load);
        this.Shown += new System.EventHandler(this.FormDonwloadPatients_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.dataGridViewListPatients)).EndInit();
        this.Gruppo.ResumeLayout(false);
        this.Gruppo.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
