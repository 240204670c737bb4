using System;
using It.Eim.Logging;

namespace Eu.Teltaza.BrisaRex
{
	/// <summary>
	/// classe astratta per la gestione dei log
	/// </summary>
	[Serializable]
	public abstract class LogManager:IDisposable
	{

		/// <summary>
		/// Implementations receive the functional context and any extra parameters separately and
		/// decide how to combine them.
		/// </summary>
		public abstract void Log (string Msg, string Categ, string FunctContext, LoggingLevel Lev, string[]  MoreParams)  ;

		public void Dispose()
		{}
        
	}

	/// <summary>
	///  1’inizializzazione dell’EimLogManager effettuata tramite il metodo statico GetLogManager che prende come parametri in input:
	///		- LoggingLevel: dettaglio log su File
	///		- LoggingLevel: dettaglio log su DB
	///		- ConnectionString: stringa di connessione al DB di log
	/// </summary>	
	[Serializable]
	internal class EimLogManager:LogManager
	{		 
		private LoggingLevel _LogLevel_File;											///< livello di dettaglio dei log su FILE
		private LoggingLevel _LogLevel_Database; 					///< livello di dettaglio dei log su DATABASE
		private string _LogConnectionString;								///< stringa di connessione al DATABASE di log
		private bool _LogEnabled;																///< booleano che abilita/disabilita il log tecnico
		public LoggingLevel LogLevel_Database
		{
			get { return _LogLevel_Database; }
			set { _LogLevel_Database = value; }
		}

 
		public LoggingLevel LogLevel_File
		{
			get { return _LogLevel_File; }
			set { _LogLevel_File = value; }
		}

		public string LogConnectionString
		{
			get { return _LogConnectionString; }
			set { _LogConnectionString = value; }
		}
 
		/// <summary>
		/// Factory method that always returns a new EimLogManager with logging enabled.
		/// </summary>
		static public LogManager GetLogManager (LoggingLevel logLev_File,LoggingLevel logLev_Db, string logConnStr)
		{
			return (new EimLogManager(logLev_File,logLev_Db,logConnStr));

		}

		public EimLogManager (LoggingLevel logLev_File,LoggingLevel logLev_Db, string logConnStr)
		{
			this.LogLevel_Database = logLev_Db;
			this.LogLevel_File = logLev_File;
			this.LogConnectionString = logConnStr ;
			_LogEnabled = true;
		}
		
		/// <summary>
		/// Scrittura del messaggio di Log.
		/// </summary>
		/// <param name="Message">Messaggio da scrivere</param>
		/// <param name="Category">Categoria del messaggio da loggare</param>
		/// <param name="FunctContext">Contestualizzazione operativa</param>
		/// <param name="Level"> Livello di log</param>
		/// <param name="MoreParams">parametri aggiuntivi da mettere a log</param>
		public override void Log (string Message,string Category,string FunctContext, LoggingLevel Level,string[] MoreParams)
		{
			// The constructor always sets this flag to true, so this guard never returns early in
			// the shown code.
			if (!_LogEnabled)
			{
				return;  
			}

			string ErrMsg   = String.Empty; 
			string LogType = String.Empty; 
			
			try
			{
				// The library configuration is static and is rewritten on every call, so when
				// several instances exist the levels of the most recent caller apply.
				It.Eim.Logging.Logging.Configuration.FileTargetLoggingLevelTecnical		= (It.Eim.Logging.LoggingLevel)(LogLevel_File);
				It.Eim.Logging.Logging.Configuration.DbTargetLoggingLevelTecnical		= (It.Eim.Logging.LoggingLevel)(LogLevel_Database);
				// The connection string is copied only when database logging is on, so with Off
				// the previous global value stays in place.
				if (this.LogLevel_Database != LoggingLevel.Off)
    				It.Eim.Logging.Logging.Configuration.ConnectionString					= this.LogConnectionString;

				// Only the technical channel is left active; clinical, mail and event log targets
				// are switched off on every call.
				It.Eim.Logging.Logging.Configuration.FileTargetLoggingLevelClinical  = It.Eim.Logging.LoggingLevel.Off; 
				It.Eim.Logging.Logging.Configuration.DbTargetLoggingLevelClinical  = It.Eim.Logging.LoggingLevel.Off; 



				It.Eim.Logging.Logging.Configuration.MailTargetLoggingLevel		= It.Eim.Logging.LoggingLevel.Off;
				It.Eim.Logging.Logging.Configuration.EventLogTargetLoggingLevel	= It.Eim.Logging.LoggingLevel.Off;

				// FunctContext always goes first, followed by the extra parameters: with two
				// MoreParams the array has 3 items, and with null it holds only FunctContext.
				int l = MoreParams != null ? MoreParams.Length : 0;
				string [] ss = new string[1 + l];
				ss[0] = FunctContext;
				for (int i = 0; i < l; i++)
					ss[1 + i] = MoreParams[i];
 
				// LogType and ErrMsg are always passed as empty strings.
				It.Eim.Logging.Logging.WriteTecnical(Level,  Message, Category, LogType, ErrMsg,	ss);
  			}
			catch (Exception )
			{
				// inqhiotto se non si puo scrivere il log
			}
		}
	}
    
	
	/// <summary>
	/// classe per la gestione e per la chiamata al log fuori dallo 
	/// scope di X1V1 Gateway
	/// </summary>
	[Serializable]
	public class X1V1ContextObject
	{
		public string ObjectName;
		public string ObjectType;
		public string ObjectValue;

		public X1V1ContextObject(string name, string objectType, string objectValue)
		{
			this.ObjectName = name;
			this.ObjectType = objectType;
			this.ObjectValue = objectValue;
		}
    
	}
	/// <summary>
	/// Classe specializzata nell’effettuazione della chiamata ad un metodo statico esposto
	/// esternamente
	/// </summary>
	[Serializable]
	internal class DelegateLogManager:LogManager
	{   
		/// <summary>
		/// Each call to Log is forwarded unchanged to this caller-supplied function.
		/// </summary>
		private LogFunction anExtLogCall;
        

		static public LogManager GetLogManager (LogFunction logCallFunName)
		{
			return (new DelegateLogManager(logCallFunName));
		}

		public DelegateLogManager (LogFunction logCallFunName)
		{
			this.anExtLogCall = logCallFunName ;    
		}

		/// <summary>
		/// Scrittura del messaggio di Log.
		/// </summary>
		/// <param name="Message">Messaggio da scrivere</param>
		/// <param name="Category">Categoria del messaggio da loggare</param>
		/// <param name="FunctContext">Contestualizzazione operativa</param>
		/// <param name="Level"> Livello di log</param>
		/// <param name="MoreParams">parametri aggiuntivi da mettere a log</param>
		public override void Log(string Message, string Category, string FunctContext, LoggingLevel Level, string[] MoreParams)
		{			   
			// Exceptions thrown by the external function are not caught here and reach the caller,
			// unlike in EimLogManager.
			anExtLogCall( Message,  Category,  FunctContext, Level, MoreParams);
			return;			 
		}
	}

}
