/*
 * Runs either a PostgreSQL backup or a restore of one database as a console tool, choosing the
 * mode from command-line arguments joined into a pipe-separated string. Backup runs pg_dump into a
 * weekday-named file, resets a "last backup" row through two psql calls, then may zip the file and
 * move it elsewhere. If the dump fails, the previous file is put back and the report may be
 * emailed. Restore stops a Windows service, restores into a temporary database over ODBC, drops
 * the live database and renames the temporary one in its place. Every step writes to one shared
 * StreamWriter report, and the run ends through Environment.Exit with an ExitCode value or a child
 * process result.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using DAO.Millewin;
using Utility;
using System.Data;
using DAO_BASE;
using System.Linq;

namespace PSBackup
{
    class Program
    {
        /// <summary>
        /// Read from the application configuration when the class is first used; the AppSettings
        /// indexer gives null if the key is absent.
        /// </summary>
        private static string POSTGRES_VERSION = ConfigurationManager.AppSettings["pgversion"];

        static private bool isPostgresqlLocal = false;

        /// <summary>
        /// Codes passed to Environment.Exit. executeCommand also returns one of Success,
        /// PGNotInstalled, PGCommandError or ExecuteCommandError, and a failed pg_dump or
        /// pg_restore exits with that value.
        /// </summary>
        private enum ExitCode
        {
            Success = 0,
            PGNotRunning = 50001,
            PGNotInstalled = 50002,
            PGCommandError = 50003,
            ExecuteCommandError = 50004,
            SQLError = 50005,
            GenericError = 50100,
        }

        #region execution

        static void Main(string[] args)
        {
            // A first argument containing this marker runs only the app-queue step, with an empty
            // folder, and returns before any parsing, service handling or report file.
            if (args != null && args.Count() > 0 && args[0].Contains("TEST_APPQUEUE_BACKUP"))
            {
                AppQueueBackup.ExecuteAppQueueBackupAndClean(string.Empty);
                return;
            }
            string sCommandLine = string.Empty;
            string sBACKUP_FOLDER = string.Empty;
            string sMOVE_BACKUP_FOLDER = string.Empty;
            string sSERVER_ADDRESS = string.Empty;
            string sUNATTENDED_RUN = string.Empty;
            int iPORT_NUMBER = 0;

            string sBackupFileName = string.Empty;
            string sBackupFilePath = string.Empty;
            string sBackupFilePathTmp = string.Empty;
            string sBackupErrorFilePath = string.Empty;

            string sBACKUP_ZIP_PWD = string.Empty;

            bool bbRestore = false;
            // Replaced in the restore branch by the stored password and used only to build the
            // ODBC connection string.
            string sSQL_Pwd = "sql";

            string sSERVER_ADDRESS_Local = string.Empty;
            string sNOME_AMBULATORIO = string.Empty;
            string proxySrv = string.Empty, proxyUsr = string.Empty, proxyPwd = string.Empty;

            // Email notification is on only when this registry value holds an address. The proxy
            // settings are read only then and otherwise stay empty.
            if (!string.IsNullOrEmpty(Tools.RegistryGet(Tools.HKLM(), @"SOFTWARE\Elvetia-Teltaza", "PS_BackUp_EMail")))
            {
                sSERVER_ADDRESS_Local = Tools.RegistryGet(Tools.HKLM(), @"SOFTWARE\Elvetia-Teltaza", "PS_BackUp_EMail");
                sNOME_AMBULATORIO = Tools.RegistryGet(Tools.HKLM(), @"SOFTWARE\Elvetia-Teltaza", "PS_BackUp_NomeAmbulatorio");
                proxySrv = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "PS_BackUp_EMail_proxy_srv");
                proxyUsr = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "PS_BackUp_EMail_proxy_usr");
                proxyPwd = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "PS_BackUp_EMail_proxy_pwd");
            }
            bool bNotifyError = !string.IsNullOrEmpty(sSERVER_ADDRESS_Local);

            StreamWriter SR = null;

            #region command line preparation
            // Each argument is followed by "|". For example, {"/B=D:\bk", "/U=1"} becomes
            // "/B=D:\bk|/U=1|", which ExtractOptionValue splits on the pipes.
            for (int currArg = 0; currArg < args.Length; currArg++)
            {
                sCommandLine += args[currArg].ToString();
                sCommandLine += "|";
            }

            // With no arguments the process ends with code 0 and does nothing.
            if (sCommandLine == string.Empty)
                return;

            // "$R" anywhere selects restore and is removed before parsing so it cannot end up
            // inside an option value. For example, "$R|/B=C:\x.backup|" becomes
            // "|/B=C:\x.backup|".
            if (sCommandLine.IndexOf("$R") > -1)
            {
                bbRestore = true;
                sCommandLine = sCommandLine.Replace("$R", string.Empty);
            }

            // Both overloads throw when /B is missing. That happens before the try block, so it is
            // not turned into a GenericError exit.
            if (bbRestore == false)
                ParseCommandLine(sCommandLine, out sBACKUP_FOLDER, out sMOVE_BACKUP_FOLDER, out sSERVER_ADDRESS, out iPORT_NUMBER, out sUNATTENDED_RUN, out sBACKUP_ZIP_PWD);
            else
                ParseCommandLine(sCommandLine, out sBackupFileName);

            // The restore overload never sets the address, so a restore always takes the server IP
            // from GenericUtils here.
            if (sSERVER_ADDRESS == string.Empty)
            {
                sSERVER_ADDRESS = GenericUtils.GetMillewinServerIp();
            }

            // A port of 0 means /O was absent or not numeric. It becomes PostgreSQL's default
            // 5432, and for the loopback address a port found in postgresql.conf replaces it. Any
            // failure while reading that file is swallowed and leaves 5432.
            if (iPORT_NUMBER == 0)
            {
                iPORT_NUMBER = 5432;

                try
                {
                    if (sSERVER_ADDRESS.Equals("127.0.0.1"))
                    {
                        string portNumber = FindPortInPGConfFile();
                        if (!string.IsNullOrEmpty(portNumber))
                            iPORT_NUMBER = System.Convert.ToInt32(portNumber);
                    }
                }
                catch (Exception) { }

            }
            // Only the exact value "1" hides the console window.
            if (sUNATTENDED_RUN == "1")
                ServiceUtils.HideConsole();
            #endregion

            #region filepath preparation
            sBackupFilePath = string.Empty;
            sBackupFilePathTmp = string.Empty;
            sBackupErrorFilePath = string.Empty;
            string sSPACE_BackupFilePath = string.Empty;
            string sBackupTmpFilePath = string.Empty;
            if (!bbRestore)
            {
                // DayOfWeek.ToString gives the English enum name whatever the culture. On a Monday
                // with /B=D:\bk the path is "D:\bk\Mondaymilleps.backup", so seven files rotate
                // and each is overwritten a week later.
                sBackupFilePath = sBACKUP_FOLDER + @"\" + DateTime.Now.DayOfWeek.ToString() + "milleps.backup";

                sBackupErrorFilePath = sBackupFilePath;
                sBackupTmpFilePath = string.Empty;
                // The report uses the same name with .txt, for example "D:\bk\Mondaymilleps.txt".
                // Opening it later overwrites the report from the same weekday.
                sBackupErrorFilePath = Path.ChangeExtension(sBackupErrorFilePath, "txt");

            }
            // Created in both modes, but only the restore path stops or starts it.
            ServiceController backupService = new ServiceController("NORVATECServer");
            bool restartService = false;

            // The NORVATECServer service is stopped before a restore, likely to avoid open connections
            // to milleps, which would make drop and rename fail. restartService makes sure it is
            // started again on each exit path.
            if (bbRestore && backupService.Status == ServiceControllerStatus.Running)
            {
                backupService.Stop();
                backupService.WaitForStatus(ServiceControllerStatus.Stopped);
                restartService = true;
            }
            #endregion

            try
            {
                #region execution
                SR = null;

                string command = string.Empty;
                string command2 = string.Empty;
                string command3 = string.Empty;

                // Recomputed here from the final address, which may have come from /H or from
                // GenericUtils.
                isPostgresqlLocal = String.Equals(sSERVER_ADDRESS, "127.0.0.1");

                if (!bbRestore)
                {
                    // The report file is created before any other work, so every later failure
                    // path in backup mode has somewhere to write.
                    SR = new StreamWriter(sBackupErrorFilePath);
                    SR.WriteLine("BACKUP REPORT");
                    SR.WriteLine("---------------------------------------");
                    SR.WriteLine("BackupFolder:" + sBACKUP_FOLDER);
                    SR.WriteLine("MoveBackupFolder:" + sMOVE_BACKUP_FOLDER);
                    SR.WriteLine("Start Time: " + DateTime.Now.ToString());



                    // With /M=E:\copy the final locations are "E:\copy\Mondaymilleps.backup" and
                    // the report "E:\copy\Mondaymilleps.txt", held in sBackupFilePathTmp.
                    if (!string.IsNullOrEmpty(sMOVE_BACKUP_FOLDER))
                    {
                        sSPACE_BackupFilePath = sMOVE_BACKUP_FOLDER + @"\" + DateTime.Now.DayOfWeek.ToString() + "milleps.backup";
                        sBackupFilePathTmp = Path.ChangeExtension(sSPACE_BackupFilePath, "txt");
                    }

                    // Last week's file with the same name is renamed to .savebackup so it can be
                    // put back if the dump fails. An older .savebackup is deleted first because
                    // File.Move throws when the destination exists.
                    if (System.IO.File.Exists(sBackupFilePath))
                    {
                        sBackupTmpFilePath = System.IO.Path.ChangeExtension(sBackupFilePath, "savebackup");
                        if (System.IO.File.Exists(sBackupTmpFilePath))
                            System.IO.File.Delete(sBackupTmpFilePath);
                        System.IO.File.Move(sBackupFilePath, sBackupTmpFilePath);
                    }

                    GenericUtils.fai_check("start");

                    // The password is looked up by a name built from the server address plus
                    // "pass.bin". An empty result falls back to a fixed default.
                    String ddl_pwd = GenericUtils.recupera_parola(sSERVER_ADDRESS + "pass.bin");
                    if (String.IsNullOrEmpty(ddl_pwd))
                    {
                        ddl_pwd = "sql";
                    }
                    // pg_dump arguments: -F c writes the custom format that pg_restore reads, -b
                    // includes large objects, and -v sends progress to stderr, which
                    // executeCommand copies into the report. The connection string comes last and
                    // carries the password.
                    command = "-h " + sSERVER_ADDRESS + " -p " + iPORT_NUMBER + " -F c -b -v -f \"" + sBackupFilePath + "\" \"dbname=milleps user=dba password=" + ddl_pwd + "\"";
                    // The delete and the insert that follows run as separate psql calls against
                    // host=localhost rather than sSERVER_ADDRESS. The delete removes any earlier
                    // marker row, matched by name or by tableid, so the insert leaves one row
                    // stamped with now().
                    command2 = "-c \"delete from elenco_tabelle where tabella ilike 'data_ultimo_backup' or tableid = '00100'\" \"dbname=milleps user=dba password=" + ddl_pwd + " host=localhost port=" + iPORT_NUMBER + "\"";
                    command3 = "-c \"insert into elenco_tabelle (tableid, tabella, chiave1, data_upd, time_last) values ('00100','data_ultimo_backup',now(), now(),now())\" \"dbname=milleps user=dba password=" + ddl_pwd + " host=localhost port=" + iPORT_NUMBER + "\"";

                    // The registry records where the dump will finally be: the move destination if
                    // /M was given, otherwise the backup folder path. In both cases the name ends
                    // in .backup.
                    if (!string.IsNullOrEmpty(sSPACE_BackupFilePath))
                        _log_activity_on_registry("pg_dump", true, sSPACE_BackupFilePath);
                    else
                        _log_activity_on_registry("pg_dump", true, sBackupFilePath);
                }
                else
                {

                    // The restore report goes into the folder of the file being restored. For
                    // example, "C:\x\y.backup" on a Monday gives "C:\x\Mondaymilleps.restore" and
                    // the report "C:\x\Mondaymilleps.txt".
                    sBACKUP_FOLDER = System.IO.Path.GetDirectoryName(sBackupFileName);
                    sBackupFilePath = sBACKUP_FOLDER + @"\" + DateTime.Now.DayOfWeek.ToString() + "milleps.restore";
                    sBackupErrorFilePath = sBackupFilePath;

                    SR = new StreamWriter(Path.ChangeExtension(sBackupErrorFilePath, "txt"));

                    SR.WriteLine("RESTORE REPORT");
                    SR.WriteLine("---------------------------------------");
                    SR.WriteLine("Backup File Name:" + sBackupFileName);
                    SR.WriteLine("Start Time: " + DateTime.Now.ToString());

                    GenericUtils.fai_check("start");

                    String ddl_pwd = GenericUtils.recupera_parola(sSERVER_ADDRESS + "pass.bin");
                    if (String.IsNullOrEmpty(ddl_pwd))
                    {
                        ddl_pwd = "sql";
                    }

                    // Kept for the ODBC connection opened later in the restore branch.
                    sSQL_Pwd = ddl_pwd;
                    // pg_restore loads into temporary_restore, which is created just before the
                    // call. The connection string names no host, so libpq uses its default local
                    // connection.
                    command = " -v -d \"dbname=temporary_restore port=" + iPORT_NUMBER + " user=dba password=" + ddl_pwd + "\" \"" + sBackupFileName + "\"";
                    _log_activity_on_registry("pg_restore", true, sBackupFileName);
                }

                string postgresqlServiceName = string.Empty;
                bool pgDBServiceIsRunning = false;

                // The service is looked up only for the loopback address. For a remote server
                // pgDBServiceIsRunning stays false.
                if (isPostgresqlLocal)
                {
                    postgresqlServiceName = GenericUtils.GetPostgresqlServiceName();
                    if (!string.IsNullOrEmpty(postgresqlServiceName))
                    {
                        using (ServiceController pgDBService = new ServiceController(postgresqlServiceName))
                        {
                            if (pgDBService.Status == ServiceControllerStatus.Running)
                            {
                                pgDBServiceIsRunning = true;
                            }
                        }
                    }
                }

                if (!bbRestore)
                {
                    // This check applies only to a local server; a remote backup goes straight to
                    // pg_dump. Before exiting, the saved previous file is renamed back to its
                    // original name.
                    if (isPostgresqlLocal && !pgDBServiceIsRunning)
                    {
                        SR.WriteLine("Can not perform the action because the  postgresql service is not running");
                        SR.Close();
                        if (bNotifyError)
                            sendNotifyErrorMail(sSERVER_ADDRESS_Local, sNOME_AMBULATORIO, sBackupErrorFilePath, "Can not perform the action because the  postgresql service is not running", proxySrv, proxyUsr, proxyPwd);

                        if (!String.IsNullOrEmpty(sBackupTmpFilePath))
                        {
                            if (System.IO.File.Exists(sBackupFilePath))
                                System.IO.File.Delete(sBackupFilePath);
                            System.IO.File.Move(sBackupTmpFilePath, sBackupFilePath);
                        }

                        System.Environment.Exit((int)ExitCode.PGNotRunning);
                    }

                    // The stop time is written to the registry whether the dump succeeded or not.
                    int backupResult = executeCommand("pg_dump", command, SR);
                    _log_activity_on_registry("pg_dump", false, string.Empty);
                    // On failure the report is closed before mailing, the previous week's file
                    // replaces any partial dump, and the process exits with executeCommand's code.
                    if (backupResult != 0)
                    {
                        Console.WriteLine("Errore nel backup del database " + Convert.ToString(backupResult));
                        SR.WriteLine("Errore nel backup del database " + Convert.ToString(backupResult));

                        SR.Close();
                        if (bNotifyError)
                            sendNotifyErrorMail(sSERVER_ADDRESS_Local, sNOME_AMBULATORIO, sBackupErrorFilePath, string.Empty, proxySrv, proxyUsr, proxyPwd);

                        if (!String.IsNullOrEmpty(sBackupTmpFilePath))
                        {
                            if (System.IO.File.Exists(sBackupFilePath))
                                System.IO.File.Delete(sBackupFilePath);
                            System.IO.File.Move(sBackupTmpFilePath, sBackupFilePath);

                        }

                        System.Environment.Exit(backupResult);
                    }

                    // The dump succeeded, so the saved copy is discarded only at this point.
                    if (!String.IsNullOrEmpty(sBackupTmpFilePath) && System.IO.File.Exists(sBackupTmpFilePath))
                        System.IO.File.Delete(sBackupTmpFilePath);


                    // cancellazione data_ultimo_backup
                    backupResult = executeCommand("psql", command2, SR);
                    // A failure here or in the insert exits without email and without rollback;
                    // the new dump stays in place.
                    if (backupResult != 0)
                    {
                        Console.WriteLine("Errore nella cancellazione opzione 'data_ultimo_backup' " + Convert.ToString(backupResult));
                        SR.WriteLine("Errore nella cancellazione opzione 'data_ultimo_backup' " + Convert.ToString(backupResult));

                        SR.Close();
                        System.Environment.Exit(backupResult);
                    }
                    SR.WriteLine("Cancellazione opzione 'data_ultimo_backup' " + Convert.ToString(backupResult));

                    // memorizzazione data_ultimo_backup
                    backupResult = executeCommand("psql", command3, SR);
                    if (backupResult != 0)
                    {
                        Console.WriteLine("Errore nella memorizzazione dell'opzione 'data_ultimo_backup' " + Convert.ToString(backupResult));
                        SR.WriteLine("Errore nella memorizzazione dell'opzione 'data_ultimo_backup' " + Convert.ToString(backupResult));

                        SR.Close();
                        System.Environment.Exit(backupResult);
                    }
                    SR.WriteLine("Memorizzazione opzione 'data_ultimo_backup' " + Convert.ToString(backupResult));

                    // Runs only after the dump and both marker statements succeeded, using the
                    // backup folder.
                    AppQueueBackup.ExecuteAppQueueBackupAndClean(sBACKUP_FOLDER);

                    // Zip errors are only printed to the console and do not change the exit code.
                    try
                    {
                        // Zipping needs a /P value and an existing dump. The .backup is replaced
                        // by a password-protected .zip, for example "D:\bk\Mondaymilleps.zip".
                        if (!String.IsNullOrEmpty(sBACKUP_ZIP_PWD) && System.IO.File.Exists(sBackupFilePath))
                        {
                            string pathZip = System.IO.Path.ChangeExtension(sBackupFilePath, ".zip");
                            if (System.IO.File.Exists(pathZip))
                                System.IO.File.Delete(pathZip);

                            Zip.ZipFile(sBackupFilePath, pathZip, sBACKUP_ZIP_PWD);
                            System.IO.File.Delete(sBackupFilePath);
                            sBackupFilePath = pathZip;

                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

                    // File.Move does not overwrite, so each destination file is deleted before its
                    // move.
                    if (!string.IsNullOrEmpty(sMOVE_BACKUP_FOLDER))
                    {
                        if (System.IO.File.Exists(sBackupFilePath))
                        {
                            // The destination name follows the zip step: when /P was given,
                            // ".backup" becomes ".zip".
                            if (!string.IsNullOrEmpty(sBACKUP_ZIP_PWD))
                                sSPACE_BackupFilePath = System.IO.Path.ChangeExtension(sSPACE_BackupFilePath, ".zip");

                            if (System.IO.File.Exists(sSPACE_BackupFilePath))
                                System.IO.File.Delete(sSPACE_BackupFilePath);
                            System.IO.File.Move(sBackupFilePath, sSPACE_BackupFilePath);
                        }

                        if (System.IO.File.Exists(sBackupErrorFilePath))
                        {
                            if (System.IO.File.Exists(sBackupFilePathTmp))
                                System.IO.File.Delete(sBackupFilePathTmp);

                            // The report is still open for writing, so it is closed before being
                            // moved. The later Close in finally does nothing on a closed writer.
                            SR.Close();
                            System.IO.File.Move(sBackupErrorFilePath, sBackupFilePathTmp);
                        }

                    }
                }
                else
                {
                    // pgDBServiceIsRunning can only be true for a local server, so a restore
                    // always stops here when the server is remote or its service is down.
                    if (!pgDBServiceIsRunning)
                    {
                        SR.WriteLine("Can not perform the action because the  postgresql service is not running");
                        SR.Close();

                        if (restartService)
                            backupService.Start();

                        System.Environment.Exit((int)ExitCode.PGNotRunning);
                    }

                    // Connects to the "postgres" database on localhost, because PostgreSQL cannot
                    // drop or rename a database that the current session is connected to.
                    using (OdbcConnection DbConn = new OdbcConnection("Driver={PostgreSQL Unicode};Server=localhost;UID=dba;PWD=" + sSQL_Pwd + ";Database=postgres;Port=" + iPORT_NUMBER.ToString()))
                    {

                        DbConn.Open();

                        int restoreResult = 0;

                        int existsTemporarydatabase = 0;
                        // count(*) returns 0 or 1, because database names are unique.
                        using (OdbcCommand Cmd = new OdbcCommand("select count(*) from pg_database where datname='temporary_restore'", DbConn))
                        {
                            existsTemporarydatabase = System.Convert.ToInt32(Cmd.ExecuteScalar());
                        }

                        // A temporary database left by an earlier run is dropped so the create
                        // below does not fail. executeNonQuery rethrows, so a failure ends the run
                        // through the catch blocks.
                        if (existsTemporarydatabase != 0)
                        {
                            Console.WriteLine("Cancellazione database temporaneo");
                            SR.WriteLine("Cancellazione database temporaneo");
                            executeNonQuery("drop database temporary_restore", DbConn, SR, "Database temporaneo cancellato", "Errore nella cancellazione del database temporaneo");
                        }

                        Console.WriteLine("Creazione database temporaneo");
                        SR.WriteLine("Creazione database temporaneo");
                        // template0 gives an empty database, so restored objects cannot collide
                        // with anything added to template1.
                        executeNonQuery("create database temporary_restore with owner dba template template0 encoding 'utf-8'", DbConn, SR, "Database temporaneo creato", "Errore nella creazione del database temporaneo");

                        Console.WriteLine("Ripristino database");
                        SR.WriteLine("Ripristino database");
                        // A failed restore exits before the live database is dropped, so that
                        // database stays untouched.
                        restoreResult = executeCommand("pg_restore", command, SR);
                        _log_activity_on_registry("pg_restore", false, string.Empty);
                        if (restoreResult != 0)
                        {
                            Console.WriteLine("Errore nel ripristino del database " + Convert.ToString(restoreResult));
                            SR.WriteLine("Errore nel ripristino del database " + Convert.ToString(restoreResult));

                            SR.Close();
                            if (restartService)
                                backupService.Start();

                            System.Environment.Exit(restoreResult);
                        }
                        else
                        {
                            Console.WriteLine("Database ripristinato correttamente");
                            SR.WriteLine("Database ripristinato correttamente");
                        }

                        Console.WriteLine("Cancellazione database milleps");
                        SR.WriteLine("Cancellazione database milleps");
                        // The order is drop, then rename. If the rename fails, the restored data
                        // is still in temporary_restore.
                        executeNonQuery("drop database if exists milleps", DbConn, SR, "Database milleps cancellato", "Errore nella cancellazione del database milleps");

                        Console.WriteLine("Installazione database");
                        SR.WriteLine("Installazione database");
                        executeNonQuery("ALTER DATABASE temporary_restore RENAME TO milleps", DbConn, SR, "Database installato", "Errore nell'installazione del database");
                    }
                }
                #endregion

            }
            catch (OdbcException odbcEx)
            {
                Console.WriteLine(odbcEx.Message);
                if (SR != null)
                {
                    SR.WriteLine(odbcEx.Message);
                    SR.Close();
                }
                // Both operands are bool, so & gives the same result as &&; only backups send
                // email.
                if (!bbRestore & bNotifyError)
                    sendNotifyErrorMail(sSERVER_ADDRESS_Local, sNOME_AMBULATORIO, sBackupErrorFilePath, odbcEx.Message, proxySrv, proxyUsr, proxyPwd);


                // Exit here skips the finally block, so NORVATECServer is restarted here after a restore
                // that hits an ODBC error.
                if (restartService)
                    backupService.Start();

                System.Environment.Exit((int)ExitCode.SQLError);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (SR != null)
                {
                    SR.WriteLine(ex.Message);
                    SR.Close();
                }
                if (!bbRestore & bNotifyError)
                    sendNotifyErrorMail(sSERVER_ADDRESS_Local, sNOME_AMBULATORIO, sBackupErrorFilePath, ex.Message, proxySrv, proxyUsr, proxyPwd);

                if (restartService)
                    backupService.Start();

                System.Environment.Exit((int)ExitCode.GenericError);
            }
            finally
            {
                // Reached on normal completion; closes the report and restarts the service if a
                // restore stopped it.
                if (SR != null)
                    SR.Close();
                SR = null;

                if (restartService)
                    backupService.Start();

            }
        }
        #endregion

        #region Notify Eamil
        /// <summary>
        /// Sends the error notice. The country is read from the properties first, and any failure
        /// there leaves it empty. The body is HTML joined with &lt;br&gt; and includes the given
        /// message, and the report path is passed on as fileName. Every exception is swallowed, so
        /// a mail failure never changes how the run ends.
        /// </summary>
        private static void sendNotifyErrorMail(string eMail, string nomeAmbulatorio, string fileName, string message, string proxySrv, string proxyUsr, string proxyPwd)
        {
            string country = string.Empty;
            try
            {
                country = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "regione");
            }
            catch (Exception) { }

            try
            {
                string testo = "Attenzione: si è verificato un errore durante il backup dell'archivio di Millewin.<br>";
                testo += message + "<br>";
                testo += "Consultare il file di log allegato per ulteriori dettagli e contattare il servizio di Assistenza Tecnica Elvetia disponibile dal Lunedì al Venerdì dalle ore 8.30 alle ore 19.30 (orario continuato) ed il Sabato dalle ore 9.00 alle ore 13.00.<br>";
                testo += "Numero Verde: 800 000 000<br>";
                testo += "Da reti mobili: 000 000 0000<br>";
                testo += "E - mail: support@helpdesk.example <br><br>";
                testo += "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.";
                testo += "Questo messaggio è formato esclusivamente per il destinatario. Tutte le informazioni ivi contenute, compresi eventuali allegati, sono da ritenere esclusivamente confidenziali e riservate secondo i termini in materia di privacy del D.Lgs. 196 / 2003 e del Regolamento Europeo 679 / 2016.L’uso ulteriore, la comunicazione, la copia o la diffusione non autorizzati dei contenuti di questo messaggio sono proibiti. Se lo avete ricevuto per errore, Vi preghiamo cortesemente di darcene comunicazione all’indirizzo dataprotection@helpdesk.example e di cancellare il messaggio.";
                testo += "<br>";
                testo += "<br>";
                testo += "Pensa all'ambiente prima di stampare questo messaggio";
                testo += "<br>";
                testo += "<br>";
                testo += "Confidentiality Notice – This e-mail message including any attachments is for the sole use of the intended recipient and may contain confidential and privileged information pursuant to Legislative Decree 196 / 2003 and the European General Data Protection Regulation 679 / 2016.Any unauthorized review, use, disclosure or distribution is prohibited.If you are not the intended recipient, please contact the sender at dataprotection@helpdesk.example and destroy all copies of the original message.";

                Utility.SMTPEmail.MailProperties gMailProperties = new Utility.SMTPEmail.MailProperties();

                gMailProperties.Practitioner = "ADMIN";

                gMailProperties.Country = country;

                // mail_type is the only key added.
                gMailProperties.KeyValues = new System.Collections.Generic.Dictionary<string, string>();
                gMailProperties.KeyValues.Add("mail_type", "backup_error");

                MailManager.SendEmailSSL(
                    string.Empty,
                    eMail,
                    "Segnalazione errore Backup Postgres - ambulatorio " + nomeAmbulatorio,
                    fileName,
                    testo,
                    string.Empty,
                    gMailProperties,
                    proxySrv,
                    proxyUsr,
                    proxyPwd);
            }
            catch (Exception) { }
        }
        #endregion

        /// <summary>
        /// Runs one SQL statement on the open connection and logs okMessage or koMessage to the
        /// console and the report. On error the stack trace is also logged before the exception is
        /// rethrown, so the caller's catch blocks end the run. SR must not be null.
        /// </summary>
        static void executeNonQuery(string sql, OdbcConnection connection, StreamWriter SR, string okMessage, string koMessage)
        {
            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sql, connection))
                {
                    cmd.ExecuteNonQuery();
                    Console.WriteLine(okMessage);
                    SR.WriteLine(okMessage);
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(koMessage);
                SR.WriteLine(koMessage);
                SR.WriteLine(exc.StackTrace);
                throw exc;
            }
        }

        /// <summary>
        /// Writes start or stop details for a dump or restore under HKLM, which needs
        /// administrative rights. CreateSubKey opens the key or creates it. The action gets
        /// "_start" or "_stop" appended, for example "pg_dump" with start=true gives
        /// "pg_dump_start", and an unmatched action writes nothing. Dates use the current culture's
        /// format.
        /// </summary>
        private static void _log_activity_on_registry(string action, bool start, string target)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\backup"))
            {
                action += start ? "_start" : "_stop";
                switch (action)
                {
                    case "pg_dump_start":
                        key.SetValue("backup_file_path", target);
                        key.SetValue("backup_start_date", DateTime.Now.ToString());
                        break;

                    case "pg_dump_stop":
                        key.SetValue("backup_stop_date", DateTime.Now.ToString());
                        break;

                    case "pg_restore_start":
                        key.SetValue("restore_file_path", target);
                        key.SetValue("restore_start_date", DateTime.Now.ToString());
                        break;

                    case "pg_restore_stop":
                        key.SetValue("restore_stop_date", DateTime.Now.ToString());
                        break;
                }
                key.Close();
            }
        }

        /// <summary>
        /// Returns the text between the first "=" after the first match of Option and the next "|",
        /// or to the end. An absent option gives an empty string. Example: "/B=D:\bk|/U=1|" with
        /// "/U=" finds it at 9, "=" at 11 and "|" at 13, giving Substring(12, 1) = "1".
        /// </summary>
        private static string ExtractOptionValue(string CmdLine, string Option)
        {
            string sOptionValue = string.Empty;
            int currPos = CmdLine.IndexOf(Option);
            if (currPos >= 0)
            {
                int equalPos = CmdLine.IndexOf("=", currPos);
                if (equalPos >= 0)
                {
                    int pipePos = CmdLine.IndexOf("|", equalPos + 1);
                    if (pipePos >= 0)
                    {
                        sOptionValue = CmdLine.Substring(equalPos + 1, (pipePos - equalPos - 1));
                    }
                    else
                    {
                        sOptionValue = CmdLine.Substring(equalPos + 1);
                    }
                }
            }
            return sOptionValue;
        }

        private static void ParseCommandLine(string sCommandLine, out string sBACKUP_FOLDER, out string sMOVE_BACKUP_FOLDER, out string sSERVER_ADDRESS, out int iPORT_NUMBER, out string sUNATTENDED_RUN, out string sBACKUP_ZIP_PWD)
        {
            // A missing /B throws. A missing folder is created, and a failure there throws too.
            string sValBACKUP_FOLDER = ExtractOptionValue(sCommandLine, "/B=");
            if (sValBACKUP_FOLDER.Length == 0) throw (new System.Exception("missing Backup dir option"));
            if (!System.IO.Directory.Exists(sValBACKUP_FOLDER))
                System.IO.Directory.CreateDirectory(sValBACKUP_FOLDER);
            sBACKUP_FOLDER = sValBACKUP_FOLDER;

            // For /M, creating the folder is best effort, and errors are ignored.
            string sValMOVE_BACKUP_FOLDER = ExtractOptionValue(sCommandLine, "/M=");
            if (sValMOVE_BACKUP_FOLDER.Length != 0)
            {
                try
                {
                    if (!System.IO.Directory.Exists(sValMOVE_BACKUP_FOLDER))
                        System.IO.Directory.CreateDirectory(sValMOVE_BACKUP_FOLDER);
                }
                catch { }
            }
            sMOVE_BACKUP_FOLDER = sValMOVE_BACKUP_FOLDER;

            string sValSERVER_ADDRESS = ExtractOptionValue(sCommandLine, "/H=");
            sSERVER_ADDRESS = sValSERVER_ADDRESS;

            // A value that is empty or not numeric leaves the port at 0, which Main then replaces.
            string sValPORT_NUMBER = ExtractOptionValue(sCommandLine, "/O=");
            iPORT_NUMBER = 0;
            if (!string.IsNullOrEmpty(sValPORT_NUMBER) && GenericUtils.IsNumeric(sValPORT_NUMBER))
                iPORT_NUMBER = Convert.ToInt32(sValPORT_NUMBER);


            string sValUNATTENDED_RUN = ExtractOptionValue(sCommandLine, "/U=");
            sUNATTENDED_RUN = sValUNATTENDED_RUN;

            string sValBACKUP_ZIP_PWD = ExtractOptionValue(sCommandLine, "/P=");
            sBACKUP_ZIP_PWD = sValBACKUP_ZIP_PWD;
        }

        /// <summary>
        /// Restore mode reads only /B, here taken as the full path of the file to restore.
        /// </summary>
        static void ParseCommandLine(string sCommandLine, out string sBACKUP_FILE_NAME)
        {
            string sValBACKUP_FILE_NAME = ExtractOptionValue(sCommandLine, "/B=");
            if (sValBACKUP_FILE_NAME.Length == 0) throw (new System.Exception("missing Backup file name"));
            sBACKUP_FILE_NAME = sValBACKUP_FILE_NAME;

        }

        /// <summary>
        /// Runs a PostgreSQL tool from the bin folder whose location the registry supplies, and
        /// maps the result to an ExitCode value. A missing folder gives PGNotInstalled, a thrown
        /// exception gives ExecuteCommandError, and any nonzero exit gives PGCommandError. The real
        /// exit code appears only in the report. Only the tool name is logged as the command line,
        /// so the arguments and their password stay out of the report.
        /// </summary>
        static int executeCommand(string commandType, string commandSentence, StreamWriter SR)
        {
            Process myProcess = null;
            try
            {
                ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
                object val = GenericUtils.GetPostresqlFolderFromRegistry();
                if (val == null)
                    return (int)(ExitCode.PGNotInstalled); // Postgresql not installed

                // For example, a registry folder "C:\PG" and commandType "pg_dump" give
                // "C:\PG\bin\pg_dump.exe " with a trailing space.
                myProcessStartInfo.FileName = val.ToString() + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + commandType + ".exe " ;
                myProcessStartInfo.Arguments = commandSentence;
                myProcessStartInfo.CreateNoWindow = false;
                myProcessStartInfo.UseShellExecute = false;
                myProcessStartInfo.RedirectStandardOutput = true;
                myProcessStartInfo.RedirectStandardError = true;
                myProcessStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                myProcess = new Process();
                myProcess.StartInfo = myProcessStartInfo;
                Console.WriteLine("Command = [" + commandType + "]");
                myProcess.Start();
                if (SR != null)
                {
                    SR.WriteLine(commandType + " started at: " + DateTime.Now.ToString());
                    SR.WriteLine("command line:" + commandType);
                }
                string errText;
                do
                {
                    // ReadToEnd blocks until the child closes the stream, so the first pass
                    // normally waits for the whole run. Stderr goes to the report, and stdout is
                    // read and discarded.
                    errText = myProcess.StandardError.ReadToEnd();
                    string outText = myProcess.StandardOutput.ReadToEnd();

                    if (!myProcess.HasExited)
                    {
                        if (myProcess.Responding)
                        {
                            Console.WriteLine(commandType + ": running");
                        }
                        else
                        {
                            Console.WriteLine(commandType + ": not responding");
                        }
                    }
                    SR.WriteLine(errText);
                } while (!myProcess.WaitForExit(2000));

                if (SR != null)
                {
                    SR.WriteLine();
                    SR.WriteLine(commandType + " finished at: " + DateTime.Now.ToString());
                    SR.WriteLine("Process exit code: {0}", myProcess.ExitCode);
                }

                if (myProcess.ExitCode == 0)
                {
                    return (int)(ExitCode.Success);
                }
                return (int)(ExitCode.PGCommandError);

            }
            catch
            {
                return (int)(ExitCode.ExecuteCommandError);
            }
            finally
            {
                if (myProcess != null)
                    myProcess.Close();
            }

        }
        /// <summary>
        /// Gets the port from postgresql.conf in the data directory named in the registry. Lines
        /// must start with "port" at column 0, so "#port" is skipped. From the first digit,
        /// consecutive digits are collected. Example: "port = 5433  # x" has its first digit at 7,
        /// giving "5433". Lines without a digit are skipped, and an empty string means nothing was
        /// found.
        /// </summary>
        private static string FindPortInPGConfFile()
        {
            string strPqConfPortNumber = string.Empty;


            string strPqConfPath = Tools.RegistryGet(Tools.HKLM(), @"SOFTWARE\Elvetia-Teltaza\Database", "PgData");
            if (!string.IsNullOrEmpty(strPqConfPath))
            {
                strPqConfPath = strPqConfPath + @"\postgresql.conf";
                var allLines = new List<string>();

                if (System.IO.File.Exists(strPqConfPath))
                {
                    var postreSQLData = System.IO.File.ReadAllLines(strPqConfPath);
                    var lines = postreSQLData.Where(line => line.StartsWith("port")).ToList();
                    if (lines.Count > 0)
                    {
                        foreach (string line in lines)
                        {
                            // A digit at index 0 is impossible, because the line starts with
                            // "port", so the check only filters out lines with no digit.
                            var index = line.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                            if (index > 0)
                            {
                                for (var x = index; x < line.Length; x++)
                                {
                                    // char.Parse of a one-character substring gives that
                                    // character.
                                    if (char.IsDigit(char.Parse(line.Substring(x, 1))))
                                    {

                                        strPqConfPortNumber += line.Substring(x, 1);
                                        continue;
                                    }
                                    // Stops at the first non-digit, returning the digits gathered
                                    // so far.
                                    return strPqConfPortNumber;
                                }

                                return strPqConfPortNumber;

                            }
                        }
                    }
                }
            }
            return strPqConfPortNumber;

        }
        /// <summary>
        /// Works like executeCommand, but it never reads the redirected output and leaves
        /// CreateNoWindow at its default. It only polls the process and prints its status.
        /// </summary>
        static int executeCommandEx(string commandType, string commandSentence, StreamWriter SR)
        {
            Process myProcess = null;
            try
            {
                ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
                object val = GenericUtils.GetPostresqlFolderFromRegistry();
                if (val == null)
                {
                    return (int)(ExitCode.PGNotInstalled); // Postgresql not installed
                }
                myProcessStartInfo.FileName = val.ToString() + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + commandType + ".exe ";
                myProcessStartInfo.Arguments = commandSentence;
                myProcessStartInfo.UseShellExecute = false;
                myProcessStartInfo.RedirectStandardOutput = true;
                myProcessStartInfo.RedirectStandardError = true;
                myProcessStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                myProcess = new Process();
                myProcess.StartInfo = myProcessStartInfo;
                Console.WriteLine("Command = [" + commandType + "]");
                myProcess.Start();
                if (SR != null)
                {
                    SR.WriteLine(commandType + " started at: " + DateTime.Now.ToString());
                    SR.WriteLine("command line:" + commandType);
                }
                // WaitForExit(2000) returns false while the child runs, so the status line is
                // printed about every two seconds until it exits.
                do
                {
                    if (!myProcess.HasExited)
                    {
                        if (myProcess.Responding)
                        {
                            Console.WriteLine(commandType + ": running");
                        }
                        else
                        {
                            Console.WriteLine(commandType + ": not responding");
                        }
                    }
                } while (!myProcess.WaitForExit(2000));

                if (SR != null)
                {
                    SR.WriteLine();
                    SR.WriteLine(commandType + " finished at: " + DateTime.Now.ToString());
                    SR.WriteLine("Process exit code: {0}", myProcess.ExitCode);
                }
                if (myProcess.ExitCode == 0)
                {
                    return (int)(ExitCode.Success);
                }
                return (int)(ExitCode.PGCommandError);

            }
            catch
            {
                return (int)(ExitCode.ExecuteCommandError);
            }
            finally
            {
                if (myProcess != null)
                    myProcess.Close();
            }
        }

    }

    /// <summary>
    /// Hides this process's window through the Win32 ShowWindow call.
    /// </summary>
    internal class ServiceUtils
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public static void HideConsole()
        {
            // For a console process the main window handle is the console window when there is
            // one. A zero handle leaves nothing to hide, and 0 is the hide command for ShowWindow.
            IntPtr hWnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            if (hWnd != System.IntPtr.Zero)
                ShowWindow(hWnd, 0);
        }

    }


}
