/*
 * Sends log messages either to a caller-supplied delegate or to an EimLogManager built from the
 * file and database minimum levels. The constructor sets both levels to Off, the connection string
 * and category to empty, and the delegate to null, so nothing is written until a property is set.
 * LogMessage chooses the logger on every call. Both LogException overloads format the exception,
 * find the caller's method name and hand it to LogMessage at Error level.
 */
using System;
using System.Diagnostics;
using It.Eim.Logging;
using System.Reflection;

namespace Eu.Teltaza.X1V1Gateway
{
	public class LoggableClass
	{
		// Variabili di logging
		protected string hostingApp = null;
		protected string userName = null;
		protected string logCategory;
		protected string logConnectionstring;
		protected LoggingLevel logFileMinLogLevel;
		protected LoggingLevel logDbMinLogLevel;
		public LogFunction DelegateLogCall
		{ get; set; }

		public LoggingLevel LogLevel_Database
		{
			get { return logDbMinLogLevel; }
			set { logDbMinLogLevel=value; }
		}
		public LoggingLevel LogLevel_File
		{
			get { return logFileMinLogLevel; }
			set { logFileMinLogLevel = value; }
		}
		public string LogConnectionString
		{
			get { return logConnectionstring; }
			set { logConnectionstring= value; }
		}

		private string DLLVersion = string.Empty;
		bool logInitialized = false;

		public LoggableClass(string HostingApplication, string UserName)
		{
			hostingApp = HostingApplication;
			userName = UserName;

			DLLVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

			logDbMinLogLevel = LoggingLevel.Off;
			logFileMinLogLevel = LoggingLevel.Off;
			logConnectionstring = "";
			logCategory = "";
			DelegateLogCall = null;

			logInitialized = true;
		}

		internal void LogMessage(string Msg, LoggingLevel Lev = LoggingLevel.Trace, string FunctName = null)
		{
			// Setup Logger a seconda dei parametri
			LogManager logger = null;

			// A delegate wins over the levels. Database output counts only when its level is not
			// Off and the connection string is non-empty. Example: database level Error with an
			// empty string and file level Off gives no logger, so the message is dropped.
			if (DelegateLogCall != null)
				logger = DelegateLogManager.GetLogManager(DelegateLogCall);
			else
			{
				// Se sono a off entrambi, non fare nulla
				if ((!(logDbMinLogLevel == LoggingLevel.Off || String.IsNullOrEmpty(logConnectionstring)))
					|| (!(logFileMinLogLevel == LoggingLevel.Off)))
					logger = EimLogManager.GetLogManager(logFileMinLogLevel, logDbMinLogLevel, logConnectionstring);
			}
			// Se il logger e` configurato, procedi con la scrittura
			if (logger != null)
			{
				// Se il nome della funzione manca, recuperala dallo stacktrace se possibile
				string func = string.Empty;
				if (String.IsNullOrEmpty(FunctName))
				{
					try
					{
						// Frame 1 is the method that called LogMessage. If the stack walk fails,
						// the function name stays empty instead of throwing.
						func = new StackTrace().GetFrame(1).GetMethod().Name;
					}
					catch
					{ }
				}
				else
					func = FunctName;

				logger.Log(Msg, logCategory, func, Lev, new string[] { DLLVersion });
			}
		}

		internal void LogException(Exception e)
		{
			// Recupera il nome della funzione dallo stacktrace se possibile
			string func = string.Empty;
			try
			{
				// Taken here, frame 1 is the method that called LogException, so the log names
				// where the exception was handled, not LogException.
				func = new StackTrace().GetFrame(1).GetMethod().Name;
			}
			catch
			{ }

			LogMessage(e.ToString(), LoggingLevel.Error, func);

		}

		internal void LogException(string CustomMessage, Exception e = null)
		{
			// Recupera il nome della funzione dallo stacktrace se possibile
			string func = string.Empty;
			try
			{
				func = new StackTrace().GetFrame(1).GetMethod().Name;
			}
			catch
			{ }

			string msg = CustomMessage;
			// With no exception, only the custom message is logged.
			if (e != null)
				msg += " - " + e.ToString();

			LogMessage(msg, LoggingLevel.Error, func);
		}

	}
}
