/*
 * Loads the settings for an XDE send from the Windows registry under HKLM\SOFTWARE\AusiliariDiRete
 * and from the Millewin user database, and exposes them as properties. leggiConfigurazioneGenerale
 * must run first. It reads the Millewin user name that the user lookups, the per-user registry
 * reads and writes, and checkmillewinUser all build on. It also resolves user ids and Millecloud
 * credentials, and derives the debug level and working folders. leggiConfigurazioneProgetto then
 * fills in one project's transfer, e-mail and FTP settings. Each method reopens the shared
 * m_RegProject key, so SafeReadKey reads from whichever key was opened last.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GestoreInvioXDE
{
	public class Registro
	{
		/// <summary>
		/// Logging thresholds; leggiConfigurazioneGenerale maps the numeric registry value
		/// nDebugLevel onto these.
		/// </summary>
		public enum DebugLevel
		{
			off = 0,
			info = 100,
			warn = 100,
			debug = 400,
			all = 500
		}

		/// <summary>
		/// By implicit numbering adAsync is 0 and adSync is 1.
		/// </summary>
		public enum RequestType
		{
			adAsync,
			adSync
		}

		/// <summary>
		/// Every error code is negative, Annulla is 0 and Ok is 1, so any value below zero marks a
		/// failure.
		/// </summary>
		public enum Risultato
		{
			ErroreInizializzazione = -1,
			ErroreRicezioneDatiServer = -2,
			UploadConnessioneFallita = -3,
			UploadRichiestaHttpFallita = -4,
			UploadCifraturaFallita = -5,
			UploadCompressioneFallita = -6,
			UploadAltroTipoErrore = -7,
			ErroreGenerico = -8,
			PathNonEsiste = -9,
			ErroreLetturaRegistro = -10,
			DimensioniFileEccessive = -11,
			CodiceDestinatarioNonDisponibile = -12,
			PathXMLNonValido = -13,
			UploadInterrotto = -14,
			ConnessioneRASFallita = -15,
			UntenteMillewinNonTrovato = -16,
			NuovaDataEstrazioneNotificataDalServer = -17,
			ConnessioneRASnonConfigurata = -18,
			ConnessioneRASMillenetFallita = -19,
			ErroreRichiestaServiziFTP = -20,
			HostFTPNonRaggiungibile = -21,
			ErroreInvioEmail = -22,
			Annulla = 0,
			Ok = 1
		}

		public enum TypeFileFolder
		{
			adFile = -1,
			adFolder = 1,
			/// <summary>
			/// Has no explicit value, so it takes 2, one past adFolder.
			/// </summary>
			adJson
		}

		/// <summary>
		/// Every state is negative, from -1 down to -8.
		/// </summary>
		public enum stato
		{
			Inizializzazione = -1,
			InizializzazioneFallita = -2,
			AttesaComandiUtente = -3,
			AttesaRispostaServer = -4,
			NessunDocumentoInviato = -5,
			UploadInCorso = -6,
			UploadTerminato = -7,
			NessunDocumentoScaricato = -8
		}

		private static object lockobj;

		private string m_str_id_progetto;

		/// <summary>
		/// Static cache of the installation root filled by get_millewinDir, shared by all
		/// instances, so the registry value is read only while this is still null or empty.
		/// </summary>
		private static string millewinloc;

		private log4net.ILog oLoggerEsterno;

		private string m_sHost;

		private string m_sScript;

		private string m_sPort;

		private string m_sTimeout;

		private string m_sconfermaricezioneTimeout;

		private string m_sTemp;

		/// <summary>
		/// Shared registry key. leggiConfigurazioneGenerale, leggiConfigurazioneProgetto,
		/// readUserRegistryValue and writeRegistryValue each replace it, and SafeReadKey reads from
		/// whatever it holds at that moment.
		/// </summary>
		private RegistryKey m_RegProject;

		private string _sUseConnection;

		private string _sUseConnectionSMTP;

		private string _sUseBuffer;

		private string _sMillewinUser;

		private string m_strModalita;

		private string m_strDescrProgetto;

		private string _mstrOutlook;

		private string _UPLOADScriptPage;

		private string _UPLOADIPAddress;

		private string _EmailSUBJECT;

		private string _EmailTo;

		private string _EmailBody;

		private string _fpt_pw;

		private string _fpt_user;

		private string _UPLOADIPTransferTimeout;

		private string _UPLOADPort;

		private string _SFTP_server_port;

		private string _Tipo_Trasmissione;

		private string _SFTP_server_address;

		private string _path;

		private TypeFileFolder _tipofile;

		private string m_strDirectoryLavoro;

		/// <summary>
		/// Backing field of nickname_per_thales; when non-empty it replaces the MilleWinUser name
		/// in the user lookup done by OttieniDatiUtenteMillewin.
		/// </summary>
		private string m_stin_per_thales;

		/// <summary>
		/// Backing field of userid, filled from the user found through nickname_per_thales or
		/// MilleWinUser.
		/// </summary>
		private string m_stin_per_thales_userid;

		/// <summary>
		/// Backing field of useridInviante, filled only from the MilleWinUser name.
		/// </summary>
		private string m_sinvianteutenteId;

		private string m_sCF;

		private string m_Nominativo;

		private DebugLevel mDebugLevel;

		private string m_strMillexdeDir;

		private string m_strUsername_Millecloud;

		private string m_strPassword_Millecloud;

		public string str_id_progetto
		{
			get
			{
				return m_str_id_progetto;
			}
			set
			{
				m_str_id_progetto = value;
			}
		}

		public Registro(log4net.ILog logger)
		{
			oLoggerEsterno = logger;
		}

		[DllImport("..\\MilleApi.dll")]
		public static extern string UTL_Get_Nome_File_Unico();

		/// <summary>
		/// Returns a raw pointer to signed bytes, so reading the result needs an unsafe context.
		/// </summary>
		[DllImport("..\\MilleApi.dll")]
		public unsafe static extern sbyte* API_IU_sql_esteso(int handle, string sql);

		[DllImport("..\\MilleApi.dll")]
		public static extern int API_create_default_data_connection();

		[DllImport("..\\MilleApi.dll")]
		public static extern int API_DCN_destroy(int handle);

		/// <summary>
		/// Reads the machine-wide settings. The user name comes first because both user lookups
		/// depend on it; a missing or empty value becomes "". Any exception is logged as Fatal and
		/// rethrown. This includes a missing registry key, an unknown user or a non-numeric level.
		/// </summary>
		public void leggiConfigurazioneGenerale()
		{
			oLoggerEsterno.Debug("leggiConfigurazioneGenerale - START");
			try
			{
				RegistryKey registryKey = Registry.LocalMachine;
				StringBuilder stringBuilder = new StringBuilder();
				string value = (string)registryKey.OpenSubKey("SOFTWARE\\AusiliariDiRete", writable: false).GetValue("MilleWinUser");
				if (!string.IsNullOrEmpty(value))
				{
					m_sMillewinUser = value;
				}
				else
				{
					m_sMillewinUser = "";
				}
				// nickname_per_thales must already be set if it is wanted, since the first lookup
				// reads it here. Either lookup throws UntenteMillewinNonTrovato when the user is
				// absent.
				OttieniDatiUtenteMillewin();
				OttieniDatiUtenteMillewinInviante();
				string name = "SOFTWARE\\AusiliariDiRete";
				// Keeps the base key in m_RegProject until a project or user key replaces it.
				m_RegProject = registryKey.OpenSubKey(name);
				string debugLevelText = (string)m_RegProject.GetValue("nDebugLevel");
				if (string.IsNullOrEmpty(debugLevelText))
				{
					// A missing or empty level means full logging.
					debugLevelText = "500";
				}
				DebugLevel debugLevel = DebugLevel.off;
				int levelValue = int.Parse(debugLevelText);
				// 500 or more gives all, 400 to 499 gives debug, 0 to 399 gives info, and any
				// negative number gives off. For example, 450 gives debug, 120 gives info and -1
				// gives off. int.Parse throws on non-numeric text.
				debugLevel = ((levelValue < 500) ? ((levelValue < 400) ? ((levelValue >= 0) ? DebugLevel.info : DebugLevel.off) : DebugLevel.debug) : DebugLevel.all);
				mDebugLevel = debugLevel;
				// With a root of C:\Prog, millexdefolder becomes C:\Prog\millexde\ and workfolder
				// becomes C:\Prog\millexde\workfolder\, both ending in a backslash.
				m_strMillexdeDir = get_millewinDir() + "\\millexde\\";
				m_strDirectoryLavoro = m_strMillexdeDir + "workfolder\\";
				oLoggerEsterno.Debug("leggiConfigurazioneGenerale - END");
			}
			catch (Exception ex)
			{
				oLoggerEsterno.Fatal(ex.Message);
				throw ex;
			}
		}

		/// <summary>
		/// Loads one project's settings from the key named with PROG_ plus the id. Missing or empty
		/// values take the given default: mostly "0", but 21 for the upload port, 22 for the SFTP
		/// port, INVIO for the mode and "" for the description. The id is stored only after every
		/// read has succeeded.
		/// </summary>
		public void leggiConfigurazioneProgetto(string id_progetto)
		{
			try
			{
				oLoggerEsterno.Debug("leggiConfigurazioneProgetto - START");
				string projectKeyName = "PROG_" + id_progetto;
				RegistryKey registryKey = Registry.LocalMachine;
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("SOFTWARE\\AusiliariDiRete" + projectKeyName);
				// The SafeReadKey calls below read from this key, so it must be opened first. A
				// missing key leaves it null, and the first read then throws; the catch logs and
				// rethrows that.
				m_RegProject = registryKey.OpenSubKey(stringBuilder.ToString());
				m_sUseConnection = SafeReadKey("RepUseConnection", "0");
				m_sUseConnectionSMTP = SafeReadKey("sRepUseConnectionSMTP", "0");
				m_sUseBuffer = SafeReadKey("sRepUseBuffer", "0");
				m_UPLOADScriptPage = SafeReadKey("sJetUPLOADScriptPage", "0");
				m_UPLOADIPAddress = SafeReadKey("sJetUPLOADIPAddress", "0");
				m_EmailSUBJECT = SafeReadKey("sJetEmailSUBJECT", "0");
				m_UPLOADPort = SafeReadKey("sJetUPLOADPort", "21");
				m_EmailTo = SafeReadKey("sJetEmailTo", "0");
				m_EmailBody = SafeReadKey("sJetEmailBody", "0");
				m_fpt_pw = SafeReadKey("sJetfptpw", "0");
				m_fpt_user = SafeReadKey("sJetfptuser", "0");
				m_UPLOADIPTransferTimeout = SafeReadKey("sJetUPLOADIPTransferTimeout", "0");
				m_SFTP_server_address = SafeReadKey("sJetSFTP_server_address", "0");
				m_SFTP_server_port = SafeReadKey("sJetSFTP_server_port", "22");
				m_Tipo_Trasmissione = SafeReadKey("sJetTipo_Trasmissione", "0");
				strModalita = SafeReadKey("sModalita", "INVIO");
				projectDescription = SafeReadKey("DescProgetto", "");
				m_mstrOutlook = SafeReadKey("sJetOutlook", "0");
				m_str_id_progetto = id_progetto;
				oLoggerEsterno.Debug("leggiConfigurazioneProgetto - END");
			}
			catch (Exception ex)
			{
				oLoggerEsterno.Fatal(ex.Message);
				throw ex;
			}
		}

		/// <summary>
		/// Resolves the user whose data go into the document: nickname_per_thales if set, otherwise
		/// MilleWinUser. It sets userid, codicefiscale and nominativo (first name, a space, then
		/// last name), then loads the Millecloud credentials for that userid. An unknown user
		/// throws before any of these is set.
		/// </summary>
		private void OttieniDatiUtenteMillewin()
		{
			oLoggerEsterno.Debug("OttieniDatiUtenteMillewin - START");
			MilleBridge.MilleDbStorage milleDbStorage = new MilleBridge.MilleDbStorage(Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString()));
			MilleBridge.DBModel.users userFromNickname = milleDbStorage.GetUserFromNickname(string.IsNullOrEmpty(nickname_per_thales) ? m_sMillewinUser : nickname_per_thales);
			if (userFromNickname != null)
			{
				userid = userFromNickname.userid;
				codicefiscale = userFromNickname.ut_cf;
				nominativo = userFromNickname.nomeuser + " " + userFromNickname.cognomeuser;
			}
			else
			{
				throw new Exception("UntenteMillewinNonTrovato");
			}
			// The returned message is not checked here; when credentials are missing, the
			// Millecloud properties keep their earlier values.
			Load_rrs_credential(milleDbStorage, userid);
			oLoggerEsterno.Debug("OttieniDatiUtenteMillewin - END");
		}

		/// <summary>
		/// Fetches the Millecloud user name and password for userid through eng. Both are stored
		/// only when both are non-empty, and then "" is returned. Otherwise a message is returned;
		/// the password is checked first, so when both are missing the password message wins.
		/// </summary>
		public string Load_rrs_credential(MilleBridge.MilleDbStorage eng, string userid)
		{
			string value = string.Empty;
			string value2 = string.Empty;
			eng.GetCredenzialiRRSNet(userid, ref value, ref value2);
			if (string.IsNullOrEmpty(value2))
			{
				return "Password Millecloud Non configurata";
			}
			if (string.IsNullOrEmpty(value))
			{
				return "Username Millecloud Non configurata";
			}
			mstrUsername_Millecloud = value;
			mstrPassword_Millecloud = value2;
			return "";
		}

		/// <summary>
		/// Looks up the sending user by MilleWinUser alone, ignoring nickname_per_thales, so
		/// useridInviante can differ from userid.
		/// </summary>
		private void OttieniDatiUtenteMillewinInviante()
		{
			oLoggerEsterno.Debug("OttieniDatiUtenteMillewinInviante - START");
			MilleBridge.DBModel.users userFromNickname = new MilleBridge.MilleDbStorage(Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString())).GetUserFromNickname(m_sMillewinUser);
			if (userFromNickname != null)
			{
				useridInviante = userFromNickname.userid;
			}
			else
			{
				throw new Exception("UntenteMillewinNonTrovato");
			}
			oLoggerEsterno.Debug("OttieniDatiUtenteMillewinInviante - END");
		}

		/// <summary>
		/// Returns the named value from the current m_RegProject, or sDefault when it is missing or
		/// empty; for example, a missing sJetUPLOADPort yields "21". A stored value that is not a
		/// string makes the cast throw.
		/// </summary>
		private string SafeReadKey(string sChiave, string sDefault)
		{
			string valore = (string)m_RegProject.GetValue(sChiave);
			if (string.IsNullOrEmpty(valore))
			{
				valore = sDefault;
			}
			return valore;
		}

		/// <summary>
		/// Reads RepUseConnection from the per-user subkey of the project, read-only. Returns ""
		/// when the key or the value is absent. Leaves m_RegProject on that key, or null when the
		/// key is missing.
		/// </summary>
		internal string readUserRegistryValue(string id_progetto)
		{
			string projectKeyName = "PROG_" + id_progetto;
			string userKeyName = "NHKB1\\" + m_sMillewinUser;
			RegistryKey localMachine = Registry.LocalMachine;
			m_RegProject = localMachine.OpenSubKey("SOFTWARE\\AusiliariDiRete" + projectKeyName + userKeyName, writable: false);
			if (m_RegProject == null)
			{
				return "";
			}
			string repUseConnection = (string)m_RegProject.GetValue("RepUseConnection");
			if (string.IsNullOrEmpty(repUseConnection))
			{
				repUseConnection = "";
			}
			return repUseConnection;
		}

		/// <summary>
		/// Stores valore as RepUseConnection in the per-user project subkey, creating the subkey
		/// when it cannot be opened for writing. Errors are only logged at Debug level and not
		/// rethrown, so the caller sees no failure.
		/// </summary>
		internal void writeRegistryValue(string id_progetto, string valore)
		{
			try
			{
				string projectKeyName = "PROG_" + id_progetto;
				string userKeyName = "NHKB1\\" + m_sMillewinUser;
				RegistryKey localMachine = Registry.LocalMachine;
				m_RegProject = localMachine.OpenSubKey("SOFTWARE\\AusiliariDiRete" + projectKeyName + userKeyName, writable: true);
				if (m_RegProject == null)
				{
					m_RegProject = localMachine.CreateSubKey("SOFTWARE\\AusiliariDiRete" + projectKeyName + userKeyName);
				}
				m_RegProject.SetValue("RepUseConnection", valore);
			}
			catch (Exception ex)
			{
				oLoggerEsterno.Debug(ex.ToString());
			}
		}

		public string m_EmailTo
		{
			get
			{
				return _EmailTo;
			}
			set
			{
				_EmailTo = value;
			}
		}

		public string m_EmailBody
		{
			get
			{
				return _EmailBody;
			}
			set
			{
				_EmailBody = value;
			}
		}

		public string m_fpt_pw
		{
			get
			{
				return _fpt_pw;
			}
			set
			{
				_fpt_pw = value;
			}
		}

		public string m_fpt_user
		{
			get
			{
				return _fpt_user;
			}
			set
			{
				_fpt_user = value;
			}
		}

		public string m_UPLOADIPTransferTimeout
		{
			get
			{
				return _UPLOADIPTransferTimeout;
			}
			set
			{
				_UPLOADIPTransferTimeout = value;
			}
		}

		public string m_UPLOADPort
		{
			get
			{
				return _UPLOADPort;
			}
			set
			{
				_UPLOADPort = value;
			}
		}

		public string m_SFTP_server_port
		{
			get
			{
				return _SFTP_server_port;
			}
			set
			{
				_SFTP_server_port = value;
			}
		}

		public string m_Tipo_Trasmissione
		{
			get
			{
				return _Tipo_Trasmissione;
			}
			// Only this class sets it, through leggiConfigurazioneProgetto.
			private set
			{
				_Tipo_Trasmissione = value;
			}
		}

		public string m_SFTP_server_address
		{
			get
			{
				return _SFTP_server_address;
			}
			set
			{
				_SFTP_server_address = value;
			}
		}

		public string path
		{
			get
			{
				return _path;
			}
			set
			{
				_path = value;
			}
		}

		public TypeFileFolder tipofile
		{
			get
			{
				return _tipofile;
			}
			set
			{
				_tipofile = value;
			}
		}

		/// <summary>
		/// Returns the part of MilleLoc before the first \Millewin; for example,
		/// C:\Prog\Millewin\bin gives C:\Prog. The result is cached in the static millewinloc. When
		/// MilleLoc contains no \Millewin, IndexOf gives -1 and Substring throws.
		/// </summary>
		public string get_millewinDir()
		{
			if (string.IsNullOrEmpty(millewinloc))
			{
				string name = "SOFTWARE\\AusiliariDiRete";
				millewinloc = (string)Registry.LocalMachine.OpenSubKey(name, writable: false).GetValue("MilleLoc");
				int millewinIndex = millewinloc.IndexOf("\\Millewin");
				millewinloc = millewinloc.Substring(0, millewinIndex);
			}
			return millewinloc;
		}

		/// <summary>
		/// Returns true when a subkey named by appending MilleWinUser to the base path exists,
		/// false otherwise; the key is opened for reading only.
		/// </summary>
		public bool checkmillewinUser()
		{
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\AusiliariDiRete" + m_sMillewinUser, writable: false);
			if (registryKey == null)
			{
				return false;
			}
			return true;
		}

		public void createmillewinUser()
		{
		}

		public string workfolder
		{
			get
			{
				return m_strDirectoryLavoro;
			}
			private set
			{
				m_strDirectoryLavoro = value;
			}
		}

		public string mstrHost
		{
			get
			{
				return m_sHost;
			}
			private set
			{
				m_sHost = value;
			}
		}

		public string mstrScript
		{
			get
			{
				return m_sScript;
			}
			private set
			{
				m_sScript = value;
			}
		}

		public string mstrPort
		{
			get
			{
				return m_sPort;
			}
			private set
			{
				m_sPort = value;
			}
		}

		public string nickname_per_thales
		{
			get
			{
				return m_stin_per_thales;
			}
			set
			{
				m_stin_per_thales = value;
			}
		}

		public string userid
		{
			get
			{
				return m_stin_per_thales_userid;
			}
			set
			{
				m_stin_per_thales_userid = value;
			}
		}

		public string useridInviante
		{
			get
			{
				return m_sinvianteutenteId;
			}
			set
			{
				m_sinvianteutenteId = value;
			}
		}

		public string codicefiscale
		{
			get
			{
				return m_sCF;
			}
			set
			{
				m_sCF = value;
			}
		}

		public string nominativo
		{
			get
			{
				return m_Nominativo;
			}
			set
			{
				m_Nominativo = value;
			}
		}

		public DebugLevel debuglevel
		{
			get
			{
				return mDebugLevel;
			}
			set
			{
				mDebugLevel = value;
			}
		}

		public string millexdefolder
		{
			get
			{
				return m_strMillexdeDir;
			}
			set
			{
				m_strMillexdeDir = value;
			}
		}

		public string mstrTimeout
		{
			get
			{
				return m_sTimeout;
			}
			private set
			{
				m_sTimeout = value;
			}
		}

		public string mstrconfermaricezioneTimeout
		{
			get
			{
				return m_sconfermaricezioneTimeout;
			}
			private set
			{
				m_sconfermaricezioneTimeout = value;
			}
		}

		public string mstrTemp
		{
			get
			{
				return m_sTemp;
			}
			private set
			{
				m_sTemp = value;
			}
		}

		/// <summary>
		/// Assigning this changes the key that later SafeReadKey calls read from.
		/// </summary>
		public RegistryKey projectkey
		{
			get
			{
				return m_RegProject;
			}
			set
			{
				m_RegProject = value;
			}
		}

		public string m_sUseConnection
		{
			get
			{
				return _sUseConnection;
			}
			set
			{
				_sUseConnection = value;
			}
		}

		public string m_sUseConnectionSMTP
		{
			get
			{
				return _sUseConnectionSMTP;
			}
			set
			{
				_sUseConnectionSMTP = value;
			}
		}

		public string m_sUseBuffer
		{
			get
			{
				return _sUseBuffer;
			}
			set
			{
				_sUseBuffer = value;
			}
		}

		public string m_sMillewinUser
		{
			get
			{
				return _sMillewinUser;
			}
			set
			{
				_sMillewinUser = value;
			}
		}

		public string strModalita
		{
			get
			{
				return m_strModalita;
			}
			set
			{
				m_strModalita = value;
			}
		}

		public string projectDescription
		{
			get
			{
				return m_strDescrProgetto;
			}
			set
			{
				m_strDescrProgetto = value;
			}
		}

		public string m_mstrOutlook
		{
			get
			{
				return _mstrOutlook;
			}
			set
			{
				_mstrOutlook = value;
			}
		}

		public string m_UPLOADScriptPage
		{
			get
			{
				return _UPLOADScriptPage;
			}
			set
			{
				_UPLOADScriptPage = value;
			}
		}

		public string m_UPLOADIPAddress
		{
			get
			{
				return _UPLOADIPAddress;
			}
			set
			{
				_UPLOADIPAddress = value;
			}
		}

		public string m_EmailSUBJECT
		{
			get
			{
				return _EmailSUBJECT;
			}
			set
			{
				_EmailSUBJECT = value;
			}
		}

		public string mstrUsername_Millecloud
		{
			get
			{
				return m_strUsername_Millecloud;
			}
			private set
			{
				m_strUsername_Millecloud = value;
			}
		}

		public string mstrPassword_Millecloud
		{
			get
			{
				return m_strPassword_Millecloud;
			}
			private set
			{
				m_strPassword_Millecloud = value;
			}
		}

		/// <summary>
		/// True only when RepUseConnection is exactly "1"; the default "0" gives false.
		/// leggiConfigurazioneProgetto must run first, because until then the value is null and
		/// this call throws.
		/// </summary>
		public bool get_auth()
		{
			return m_sUseConnection.Equals("1");
		}

		/// <summary>
		/// Runs once, before the class is first used, and creates the lock object shared by all
		/// instances.
		/// </summary>
		static Registro()
		{
			lockobj = new object();
		}
	}
}
