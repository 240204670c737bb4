/*
 * Runs SQL script files against a database as a single-instance console tool and reports the
 * outcome through its process exit code. Main configures log4net, stops if another SqlProcessor
 * process exists, joins the arguments into one "|"-separated string and hands it to
 * ParseCommandLine, which reads each "/X=" option through ExtractOptionValue. It then builds the
 * shared connection parameters in dbLocal and runs the object-creation file. After that it runs
 * the data file, unless told to stop when the object step failed. Each step may overwrite the exit
 * code, so the last failure recorded is the one returned.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using MilleBridge;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Utility;
using static System.Net.Mime.MediaTypeNames;

namespace SqlProcessor
{
    class Program
    {
        /// <summary>
        /// Path of the log4net XML configuration, expected in the executable's own folder.
        /// </summary>
        static string logFilePath = string.Empty;


        private static ILog Logger;
        /// <summary>
        /// Holds the file path of the first file-based log appender found during startup, or stays
        /// empty if there is none.
        /// </summary>
        static string fileName = string.Empty;


        /// <summary>
        /// Values Main returns as the process exit code; only one is returned, so a later failure
        /// replaces an earlier one.
        /// </summary>
        enum ExitCode
        {
            Success = 0,
            FailedToCreateSqlObject = 1,
            FailedToLoadData = 2,
            InvalidSqlCreateObjectFile = 3,
            InvalidSqlUpdateDataFile = 4,
            ProcessAlreadyExisits = 5,
            EmptyOrNullCommandLine = 6,
            UnknownError = 10
        }

        /// <summary>
        /// Multi sends a whole script in one SqlExecute call; Single sends it piece by piece, so a
        /// failing statement does not stop the rest.
        /// </summary>
        enum SqlComandExecuteMode
        { 
            Single=0,
            Multi=1
        }

        /// <summary>
        /// Connection parameters chosen in Main from the /L option and shared by both script steps.
        /// </summary>
        static DBConnectionParams dbLocal = null;

        static int Main(string[] args)
        {
            string sCommandLine = string.Empty;
            string sSqlCreateObject = string.Empty;
            string sSqlUpdateData = string.Empty;
            string sSqlConditionalExecute = string.Empty;
            string sUnattendedRun = string.Empty;
            string sConnectToLocal = string.Empty;
            string sSqlComandExecuteSingleMode = string.Empty;
             
            // Multi is the default; only /M=1 switches to Single.
            SqlComandExecuteMode eSqlComandExecuteMode=SqlComandExecuteMode.Multi;

            ExitCode eExitCode = ExitCode.Success;

           logFilePath = Path.Combine(Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }), "sqlProcessorLog4net.xml");
            FileInfo fileInfo = new FileInfo(logFilePath);
            XmlConfigurator.Configure(fileInfo);
            Logger = LogManager.GetLogger(typeof(Program));
        

            IAppender[] appenders = Logger.Logger.Repository.GetAppenders();

            foreach (IAppender appender in appenders)
            {
                var type = appender.GetType();
                // RollingFileAppender derives from FileAppender, so the cast below works for both;
                // the loop stops at the first match.
                if (type.Equals(typeof(FileAppender)) ||
                    type.Equals(typeof(RollingFileAppender)))
                {
                    fileName = ((FileAppender)appender).File;
                    break;
                }
            }

            // The count includes this process, so more than one means another instance is already
            // running, and this one exits with code 5 before touching the database.
            Process[] processes = GenericUtils.GetProcessesByName("SqlProcessor");
            if (processes.Length > 1)
            {
                Logger.Info("Application extit code:" + Convert.ToInt32(ExitCode.ProcessAlreadyExisits).ToString());
                return Convert.ToInt32(ExitCode.ProcessAlreadyExisits);
            }



            // Each argument is followed by "|", e.g. args "/O=a.sql" and "/H=1" give
            // "/O=a.sql|/H=1|", which ExtractOptionValue later cuts at the pipes.
            for (int i = 0; i < args.Length; i++)
            {
                sCommandLine += args[i].ToString();
                sCommandLine += "|";
            }

            Logger.Info("Command line:" + sCommandLine);

            // Only true with no arguments, since every argument adds at least a "|".
            if (sCommandLine == string.Empty)
            {
                Logger.Info("Application extit code:" + Convert.ToInt32(ExitCode.EmptyOrNullCommandLine).ToString());
                return Convert.ToInt32(ExitCode.EmptyOrNullCommandLine);
            }


            ParseCommandLine(sCommandLine, out sSqlCreateObject, out sSqlUpdateData, out sSqlConditionalExecute, out sSqlComandExecuteSingleMode, out sUnattendedRun, out sConnectToLocal);

            // /H=1 hides the console window and also stops the scripts being echoed to the console
            // below.
            if (sUnattendedRun == "1")
            {
                ServiceUtils.HideConsole();
                Logger.Info("UnattendedRun  was set by dwfault.");
            }          

            if (sSqlComandExecuteSingleMode == "1")
            {
                eSqlComandExecuteMode = SqlComandExecuteMode.Single;
                Logger.Info("Execution Sql Single Mode  was set by dwfault.");
            }

                // /L=1 selects the local variant of the connection parameters; any other value, or
                // no /L, uses the default lookup.
                if (sConnectToLocal.ToLower().Equals("1"))
            {
                dbLocal = GenericUtils.GetParamsForLocalMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
            else
            {
                dbLocal = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            }

            // The regex masks the value of any password or pwd key up to the next semicolon and
            // keeps the key's own casing through $1, e.g. "Pwd=abc;" is logged as "Pwd=*****;".
            Logger.Info("ConnectionString: " + Regex.Replace(dbLocal.ConnectionString() ?? string.Empty, @"(?i)\b(password|pwd)\s*=\s*[^;]*", "$1=*****"));

            if (!string.IsNullOrEmpty(sSqlCreateObject))
            {
                // Each script step opens its own storage object, disposed at the end of its using
                // block.
                using (MilleDbStorage sql = new MilleDbStorage(dbLocal))
                {
                    // A relative name is resolved against the executable's folder, not the current
                    // directory.
                    string fn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sSqlCreateObject);
                    if (File.Exists(fn))
                    {

                        string sb = string.Empty;
                        using (StreamReader sr = new StreamReader(fn))
                        {
                            sb = sr.ReadToEnd();
                        }


                        if (eSqlComandExecuteMode == SqlComandExecuteMode.Single) 
                        {

                            // Statements are split at every ";", e.g. "CREATE A;CREATE B;" gives
                            // two commands, and RemoveEmptyEntries drops the zero-length piece
                            // after the final semicolon.
                            string[] sComandsArr = sb.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);                       
                          
                            foreach (string cmd in sComandsArr)
                            {

                                try
                                {
                                    if (!sUnattendedRun.Equals("1")) { 
                                    Console.WriteLine(cmd); 
                                    }
                                    Logger.Info("Processed: " + cmd);
                                    sql.SqlExecute(cmd);
                                }
                                catch (Exception ex) {
                                    // A failed statement is logged and marks exit code 1, but the
                                    // loop goes on with the next statement.
                                    eExitCode = ExitCode.FailedToCreateSqlObject;
                                    Logger.Error(ex);
                                }
                            }

                        }
                        else
                        { 
                                // In Multi mode the whole file text goes to one SqlExecute call,
                                // and any exception from it sets exit code 1.
                                try
                                {
                                    if (!sUnattendedRun.Equals("1"))
                                    {
                                        Console.WriteLine(sb);
                                    }

                                    Logger.Info("Processed: " + sb);
                                    sql.SqlExecute(sb);
                                }
                                catch (Exception ex)
                                {
                                    eExitCode = ExitCode.FailedToCreateSqlObject;
                                    Logger.Error(ex);
                                }
                            }

                    }
                    else
                    {
                        // A missing object file sets code 3; with /C=1 this also blocks the data
                        // step.
                        eExitCode = ExitCode.InvalidSqlCreateObjectFile;
                        Logger.Warn("Can not find " + fn);
                    }
                }
            }

            if (!string.IsNullOrEmpty(sSqlUpdateData))
            {
                // The condition reduces to this: run the data step unless /C=1 is given and the
                // object step ended with code 1 or 3. Without /C=1 the step always runs. For
                // example, /C=1 with exit code 1 skips the data file, and 1 is returned.
                if ((!((sSqlConditionalExecute.Equals("1")) && (eExitCode == ExitCode.InvalidSqlCreateObjectFile
                    || eExitCode == ExitCode.FailedToCreateSqlObject))) || (!sSqlConditionalExecute.Equals("1")))
                {
                    using (MilleDbStorage sql = new MilleDbStorage(dbLocal))
                    {
                        string fn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sSqlUpdateData);
                        if (File.Exists(fn))
                        {
                           
                            

                            // In Single mode each line of the data file is one command, unlike the
                            // object file, which is split on ";".
                            if (eSqlComandExecuteMode == SqlComandExecuteMode.Single)
                            {                       
                                // ReadAllLines also yields blank lines, and these are passed to
                                // SqlExecute as they are.
                                var sqlArr = File.ReadAllLines(fn).ToList();

                                foreach (string sqlCmd in sqlArr) 
                                {
                                    try
                                    {

                                        if (!sUnattendedRun.Equals("1"))
                                        {
                                            Console.WriteLine(sqlCmd);
                                        }

                                        Logger.Info("Processed: " + sqlCmd);
                                        sql.SqlExecute(sqlCmd);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Marks exit code 2, replacing any code 1 from the object
                                        // step, and continues with the next line.
                                        eExitCode = ExitCode.FailedToLoadData;
                                        Logger.Error(ex);
                                    }
                                }

                                 
                            }
                            else 
                            {

                                string sqlClob = string.Empty;
                                using (StreamReader sr = new StreamReader(fn))
                                {
                                    sqlClob = sr.ReadToEnd();
                                }
                                try
                                {
                                    if (!sUnattendedRun.Equals("1"))
                                    {
                                        Console.WriteLine(sqlClob);
                                    }

                                    Logger.Info("Processed: " + sqlClob);
                                    sql.SqlExecute(sqlClob);
                                }
                                catch (Exception ex)
                                {
                                    // Code 2 here likewise replaces any code left by the object
                                    // step.
                                    eExitCode = ExitCode.FailedToLoadData;
                                    Logger.Error(ex);
                                }
                            }


                        }
                        else
                        {
                            // Code 4 replaces any earlier code, including a failure from the
                            // object step.
                            eExitCode = ExitCode.InvalidSqlUpdateDataFile;
                            Logger.Warn("Can not find " + fn);
                        }

                    }

                    
                }
            }            

            Logger.Info("Application extit code:" + Convert.ToInt32(eExitCode).ToString());
            return (int)eExitCode;
        }

        /// <summary>
        /// Fills every out value through ExtractOptionValue; an option missing from the command
        /// line yields an empty string, which Main treats as not set.
        /// </summary>
        static void ParseCommandLine(string sCommandLine, out string sSqlCreateObject, out string sSqlUpdateData, out string sSqlConditionalExecute, out string sqlComandExecuteSingleMode, out string sUnattendedRun, out string sConnectToLocal)
        {

            sSqlCreateObject = ExtractOptionValue(sCommandLine, "/O=");
            sSqlUpdateData = ExtractOptionValue(sCommandLine, "/D=");
            sSqlConditionalExecute = ExtractOptionValue(sCommandLine, "/C=");
            sUnattendedRun = ExtractOptionValue(sCommandLine, "/H=");
            sConnectToLocal = ExtractOptionValue(sCommandLine, "/L=");

            sqlComandExecuteSingleMode = ExtractOptionValue(sCommandLine, "/M=");

           
        }

        /// <summary>
        /// Returns the text between the option's "=" and the next "|", or up to the end if there is
        /// no later "|". In "/O=a.sql|/H=1|" for "/H=", the option is at 9, its "=" at 11 and the
        /// next "|" at 13, so Substring(12, 1) gives "1". Only the first occurrence is searched, so
        /// a repeated option keeps its first value.
        /// </summary>
        static string ExtractOptionValue(String CmdLine, string Option)
        {

            String Value = String.Empty;
            Int32 IdxOption, IdxStartValue, IdxEndValue;


            IdxOption = CmdLine.IndexOf(Option);

            if (IdxOption < 0) return Value;

            // Option itself ends in "=", so this finds the option's own "=" rather than one inside
            // a later value.
            IdxStartValue = CmdLine.IndexOf("=", IdxOption);
            if (IdxStartValue < 0) return Value;

            IdxEndValue = CmdLine.IndexOf("|", IdxStartValue + 1);
            if (IdxEndValue < 0)
                Value = CmdLine.Substring(IdxStartValue + 1);
            else
                Value = CmdLine.Substring(IdxStartValue + 1, IdxEndValue - IdxStartValue - 1);


            return Value;

        }
    }
}
