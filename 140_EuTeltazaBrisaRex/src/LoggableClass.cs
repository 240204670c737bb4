/*
 * Writes log entries for derived classes through a log manager chosen on each call. When
 * DelegateLogCall is set, a delegate-based manager is used. Otherwise a file/database manager is
 * built from the two minimum levels and the connection string. The constructor sets both levels to
 * Off, the connection string to empty and the delegate to null, so nothing is logged until a
 * caller assigns a delegate or raises a level. Both LogException overloads capture their caller's
 * method name and forward to LogMessage at Error level, which adds the category and this
 * assembly's version to each entry.
 */
using It.Eim.Logging;
using System;
using System.Diagnostics;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Utilizzata per logging su file e DB. Le classi discendenti devono instanziare il formatter per il log su file e/o la connessione al DB per il log.
    /// </summary>
    public class LoggableClass
    {
        #region fields
        protected string hostingApp;
        protected string userName;
        /// <summary>
        /// Passed as the category of every entry. It starts empty and nothing in this class changes
        /// it afterwards, so derived classes are the ones that set it.
        /// </summary>
        protected string logCategory;
        #endregion
        #region internal fields

        private string gatewayLibVersion = string.Empty;
        private bool throwSvilEccezExceptions;

        #endregion

        #region protected fields
        protected string logConnectionstring;
        protected LoggingLevel logFileMinLogLevel;
        protected LoggingLevel logDbMinLogLevel;
        #endregion

        #region properties
        private LogFunction delegateLogCall;
        public LogFunction DelegateLogCall
        {
            get { return delegateLogCall; }
            set { delegateLogCall = value; }
        }

        public LoggingLevel LogLevel_Database
        {
            get { return logDbMinLogLevel; }
            set { logDbMinLogLevel = value; }
        }
        public LoggingLevel LogLevel_File
        {
            get { return logFileMinLogLevel; }
            set { logFileMinLogLevel = value; }
        }
        public string LogConnectionString
        {
            get { return logConnectionstring; }
            set { logConnectionstring = value; }
        }

        #endregion

        /// <param name="HostingApplication"></param>
        /// <param name="UserName"></param>
        public LoggableClass(string HostingApplication, string UserName)
        {
            hostingApp = HostingApplication;
            userName = UserName;

            // Version of the assembly that contains this class. It is read once here and attached
            // to each entry.
            gatewayLibVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            logDbMinLogLevel = LoggingLevel.Off;
            logFileMinLogLevel = LoggingLevel.Off;
            logConnectionstring = "";
            logCategory = string.Empty;

            DelegateLogCall = null;

            throwSvilEccezExceptions = true;
        }

        internal void LogMessage(string Msg, LoggingLevel Lev, string FunctName = null)
        {
            LogManager LogMgr = null;
            // Se c'è una delegate di log associata, provo a crearlo con il delegate
            if (DelegateLogCall != null)
            {
                // The delegate takes precedence, so the levels and the connection string are
                // ignored on this branch.
                LogMgr = DelegateLogManager.GetLogManager(DelegateLogCall);
            }
            else
            {
                // Se c'è una connessione al DB registrata e un minLogLevel maggiore di off oppure se c'è il file log registrato e minlog maggiore di off....
                    if ((logDbMinLogLevel != LoggingLevel.Off && !string.IsNullOrEmpty(logConnectionstring)) || logFileMinLogLevel != LoggingLevel.Off)
                        LogMgr = EimLogManager.GetLogManager(logFileMinLogLevel, logDbMinLogLevel, logConnectionstring);
            }

            // LogMgr can still be null here, and then the message is dropped without notice.
            // Example: no delegate, DB level Warning, connection string "" and file level Off
            // gives a false condition above, so nothing is written.
            if (LogMgr != null)
            {

                string functName = string.Empty;

                if (string.IsNullOrEmpty(FunctName))
                    try
                    {
                        // Frame 1 is the method that called LogMessage. Any failure while reading
                        // the stack leaves the name empty.
                        functName = new StackTrace().GetFrame(1).GetMethod().Name;
                    }
                    catch (Exception) { }
                else
                    functName = FunctName;

                LogMgr.Log(Msg, logCategory, functName, Lev, gatewayLibVersion);
            }
        }

        internal void LogException(Exception e)
        {
            string functName = string.Empty;
            try
            {
                // The name is captured here because inside LogMessage frame 1 would be this
                // method, not the real caller. If this lookup fails, the empty name makes
                // LogMessage fall back to its own frame 1, which is LogException.
                functName = new StackTrace().GetFrame(1).GetMethod().Name;
            }
            catch (Exception) { }
            LogMessage(e.ToString(), LoggingLevel.Error, functName);
        }

        internal void LogException(string CustomMessage, Exception e = null)
        {
            string functName = string.Empty;
            try
            {
                functName = new StackTrace().GetFrame(1).GetMethod().Name;
            }
            catch (Exception) { }
            string message = CustomMessage;
            // The exception text is appended only when one is given. With e null the logged
            // message is just CustomMessage.
            if (e != null)
                message = message + " - EXCEPTION: " + e.ToString();
            LogMessage(message, LoggingLevel.Error, functName);
        }
        
    }
}
