/*
 * Runs as a Windows service that polls a scheduled-task database every 15 seconds and executes the
 * tasks that fall due since the previous check. The constructor moves the working directory to the
 * assembly's folder so the relative XML file names resolve, then configures log4net. OnStart loads
 * the task database (or an empty one) and starts the timer; OnStop stops it. OnTimer and OnStart
 * share lastCheck, which marks the start of the next time window passed to GetTasks.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration.Install;

using log4net;
using log4net.Config;

using Elvetia.Scheduler;

using System.Timers;

namespace GestioneTaskService
{
    public class GestioneTaskService : ServiceBase
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(GestioneTaskService));
        //
        // tasks configuration file
        //
        static readonly string schedulerConfigurationFile = "scheduled_tasks.xml";
        static readonly string schedulerLoggingConfigurationFile = "scheduler_logging_config.xml";

        private System.Timers.Timer timer;

        private SchedulerDatabase database;
        private DateTime lastCheck;

        private System.ComponentModel.IContainer components = null;

        public GestioneTaskService()
        {
            InitializeComponent();
            timer = new System.Timers.Timer();
            // Ticks every 15 seconds, but OnTimer acts at most once per clock minute, so most
            // ticks return early.
            timer.Interval = 15 * 1000.0;
            timer.Elapsed += new ElapsedEventHandler(this.OnTimer);
            // Must run before ConfigureLogging, which looks for its configuration file by a
            // relative name; otherwise that name resolves against whatever directory the process
            // started in.
            GoToApplicationPath();
            ConfigureLogging();
        }

        /// <summary>
        /// All actions that involve any path must be relative to the
        /// application path
        /// This procedure will move the current directory to the application
        /// directory
        /// </summary>
        static void GoToApplicationPath()
        {
            string applicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Directory.SetCurrentDirectory(applicationPath);
        }

        // Logging
        static void ConfigureLogging()
        {
            // Without the XML file, log4net falls back to its basic console configuration.
            if (File.Exists(schedulerLoggingConfigurationFile))
            {
                XmlConfigurator.Configure(new FileInfo(schedulerLoggingConfigurationFile));
            }
            else
            {
                BasicConfigurator.Configure();
            }
        }

        protected override void OnStart(string[] args)
        {            
            if (File.Exists(schedulerConfigurationFile))
            {
                SchedulerDatabaseDAO dao = new SchedulerDatabaseDAO();
                database = dao.LoadDatabase(schedulerConfigurationFile);
                logger.Debug("Loaded task database: " + database.Tasks.Length + " tasks");
            }
            else
            {
                database = new SchedulerDatabase();
                // An empty array rather than an unset Tasks keeps the database usable by GetTasks
                // with nothing due.
                database.Tasks = new ScheduledTask[0];
                logger.Debug("Task database empty");
            }

            // The first query window begins at service start.
            lastCheck = System.DateTime.Now;
            timer.Start();
            logger.Debug("Task manager started");
        }

        protected override void OnStop()
        {
            timer.Stop();
        }

        public void OnTimer(Object sender, ElapsedEventArgs args)
        {
            DateTime currentDateTime = System.DateTime.Now;
            // Skips ticks in the same minute as lastCheck: with lastCheck 10:05:20, a tick at
            // 10:05:35 returns, while one at 10:06:05 queries 10:05:20 to 10:06:05.
            if ((lastCheck.Date == currentDateTime.Date) &&
                (lastCheck.Hour == currentDateTime.Hour) &&
                (lastCheck.Minute == currentDateTime.Minute))
            {
                logger.Debug("Will not check now because I'm the the same minute as the last time");
                return;
            }

            logger.Debug("Checking between " + lastCheck.ToString() + " and " + currentDateTime.ToString());

            logger.Debug("Riprendo task dal database");
            try
            {
                ScheduledTask[] toExecute = database.GetTasks(lastCheck, currentDateTime);
                logger.Debug("Task in coda " + toExecute.Length);
                // Advanced only after GetTasks returns, so if the query throws, the next tick
                // retries from the same start; failing tasks do not stop the window from moving
                // on.
                lastCheck = currentDateTime;
                foreach (ScheduledTask task in toExecute)
                {
                    // Each task is guarded on its own so one failing task does not prevent the
                    // rest from running.
                    try
                    {
                        task.Execute();
                    }
                    catch (Exception exec)
                    {
                        logger.Error("Task execution error", exec);
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error("Task riprendo da database execution error", exc);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            //
            // GestioneTaskService
            //
            this.ServiceName = "Service1";
        }
    }
}
