using log4net;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Framework;
using Elvetia.NORVATEC.ThinChatClient.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elvetia.NORVATEC.ThinChatClient
{
internal static class FormExtensions
{
    // Metodo da passare al costruttore di ParameterizedThreadStart.
    private static void ApplicationRunProc(object state)
    {
        Application.Run(state as Form);
    }

    // Questo metodo avvia un form nel suo thread.
    public static void RunInNewThread(this Form form, bool isBackground)
    {
        if (form == null)
            throw new ArgumentNullException("form");
        if (form.IsHandleCreated)
            throw new InvalidOperationException("Form is already running.");

        System.Threading.Thread t = new System.Threading.Thread(ApplicationRunProc);
        t.SetApartmentState(System.Threading.ApartmentState.STA);
        t.IsBackground = isBackground;
        t.Start(form);
    }
}
} // namespace
// ===========================

namespace Elvetia.NORVATEC.ThinChatClient
{
    public class HttpLogWriter : HttpServer.ILogWriter
    {
        public event SendHttpLogEventHandler OnSendHttpLog;

        public delegate void SendHttpLogEventHandler(object sender, HttpLogArgs e);

        public void Write(object source, HttpServer.LogPrio prio, string message)
        {
            if (OnSendHttpLog != null)
            {
                var args = new HttpLogArgs(prio, message);
                this.OnSendHttpLog(null, args);
            }
        }
    }

    public class HttpLogArgs : EventArgs
    {
        private HttpServer.LogPrio _prio = HttpServer.LogPrio.Error;

        private string _message = String.Empty;
        public HttpLogArgs(string message)
        {
            this._message = message;
        }

        public HttpLogArgs(HttpServer.LogPrio prio, string message)
        {
            this._prio = prio;
            this._message = message;
        }

        public HttpServer.LogPrio PrioLog
        {
            get { return this._prio; }
            set { this._prio = value; }
        }

        public string Message
        {
            get { return this._message; }
            set { this._message = value; }
        }
    }
} // namespace
// ===========================

namespace Elvetia.NORVATEC.ThinChatClient
{
    internal class NotificationCenter
    {
        private static ILog Logger = null;
        private static System.Timers.Timer notificationTimer = null;
        private static string gimaUserid;
        private Norvatec _norvatecFramework;
        private static System.Collections.Generic.List<string> notificationType = new System.Collections.Generic.List<string>();

        public NotificationCenter(log4net.ILog logger)
        {
            NotificationCenter.Logger = logger;
        }

        /// <param name="sParameters">
        /// Singola stringa conentente in formato json prodotto come ultimo parametro nella chiamata di tutti i metodi di ThinChatClient
        /// </param>
        /// <param name="norvatecFramework">
        /// Istanza di Norvatec dalla quale recuperare dati utente e per effettuare chiamate al servizio di notifica
        /// </param>
        public void Start(string sParameters, Norvatec norvatecFramework)
        {
            var json = JsonConvert.DeserializeObject<dynamic>(sParameters);
            var notificationType = (string)json.progetto;
            var userId = (string)json.userid;
            _norvatecFramework = norvatecFramework;

            switch (notificationType)
            {
                case "GIMA":
                    gimaUserid = userId;

                    if (! NotificationCenter.notificationType.Contains("GIMA")) 
                    {
                        NotificationCenter.notificationType.Add("GIMA");
                    }
                    
                    StartNotificationTimer();

                    break;

                case "TORRITRO":
                    if (! NotificationCenter.notificationType.Contains("TORRITRO")) 
                    {
                        NotificationCenter.notificationType.Add("TORRITRO");    
                    }
                    StartNotificationTimer();
                    break;
            }
        }

        private void StartNotificationTimer()
        {
            if (notificationTimer == null)
            {
                int interval = 120000;
                try
                {
                    var secondiTimer = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("", "GestioneStudio_notificationTimer_secondi", "");
                    if (!string.IsNullOrEmpty(secondiTimer) && secondiTimer != "0" && Utility.GenericUtils.IsNumeric(secondiTimer)) {
                        interval = Convert.ToInt32(secondiTimer) * 1000;
                    }
                } catch (Exception) {

                }

                notificationTimer = new System.Timers.Timer(interval);
                notificationTimer.Elapsed += OnNotificationTimedEvent;
                notificationTimer.AutoReset = true;
                notificationTimer.Enabled = true;
                Logger.Debug("Notification Timer avviato");
            }
        }

        private void OnNotificationTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                notificationTimer.Stop();

                foreach (string notificationTypeCurrent in notificationType) 
                {
                    switch (notificationTypeCurrent)
                    {
                        case "GIMA":
                            Call_GimaNotificationSrv(((Elvetia.NORVATEC.Framework.Core)_norvatecFramework).DataManager.Base.User.IdMw, ((Beans.INorvatecUser)((Elvetia.NORVATEC.Framework.Core)_norvatecFramework).DataManager.Base.User).Password, gimaUserid);
                            break;
                        case "TORRITRO":
                            Call_TorriTroNotificationSrv(((Elvetia.NORVATEC.Framework.Core)_norvatecFramework).DataManager.Base.User.IdMw);
                            break;
                    }    
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                notificationTimer.Start();
            }
        }

        public void Call_GimaNotificationSrv(Beans.IdMwUser userId, string password, string gimaUserid)
        {
            try
            {
                dynamic mW = Activator.CreateInstance(Type.GetTypeFromProgID("MilleECG"));
                mW.GimaNotificationSrv(userId.IdStr, password, gimaUserid);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void Call_TorriTroNotificationSrv(Beans.IdMwUser userId)
        {
            try
            {
                var parameters = @"<cot><idMedico>" + userId.IdStr + "</idMedico></cot>";
                Utility.NorvatecNotificationHelper.NotificaEvento("TORRITRO_notifiche", parameters, "", 10000);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
} // namespace
// ===========================

namespace Elvetia.NORVATEC.ThinChatClient
{
    internal class PersistentParams
    {
        private static ILog Logger;

        public PersistentParams(ILog logger)
        {
            Logger = logger;
        }

        public Norvatec NorvatecFramework { get; set; }
        public WebProxy Proxy { get; set; }


        // Persistent params value
        private Dictionary<string, string> _persistentParams = new Dictionary<string, string>();

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Recupera parametriper la sessione
        /// Input: JSON di tipo '{"KEY": "CHIAVE"}'
        /// Output: JSON di tipo {"MESSAGE":"VALUE"}
        /// </summary>
        /// <param name="parameters">Input: JSON di tipo '{"KEY": "STUDIO_NEW"}'</param>
        /// <returns>Output: JSON di tipo {"MESSAGE":"VALUE"}</returns>
        public string GetSessionParams(JObject parameters)
        {
            string key = (String) parameters["KEY"];

            string s_value = String.Empty;
            try
            {
                if (_persistentParams.ContainsKey(key))
                {
                    s_value = _persistentParams[key];
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            return s_value;
        }

        /// <summary>
        /// Salva parametriper la sessione
        /// Input: JSON di tipo '{"KEY": "CHIAVE", "VALUE": "STUDIO_NEW"}'
        /// Output: non restituisce alcun valore
        /// </summary>
        /// <param name="parameters">INput: JSON di tipo '{"KEY": "CHIAVE", "VALUE": "STUDIO_NEW"}'</param>
        public void PutSessionParams(JObject parameters)
        {
            String s_key = (String)parameters["KEY"];
            String s_value = (String)parameters["VALUE"];

            _addSessionParams(s_key, s_value);

            return;
        }

        /// <summary>
        /// Aggiunge o sovrascrive un parametro di sessione
        /// </summary>
        /// <param name="s_key"></param>
        /// <param name="s_value"></param>
        private void _addSessionParams(string s_key, string s_value)
        {
            try
            {
                if (!_persistentParams.ContainsKey(s_key))
                {
                    _persistentParams.Add(s_key, s_value);
                }
                else
                {
                    _persistentParams[s_key] = s_value;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        } // private void addSessionParams(string s_key, string s_value)

        /// <summary>
        /// Restituisce il token di sessione
        /// </summary>
        /// <param name="parameters">Richiede un oggetto del tipo ([{"PARAMETRO": valore, "PARAMETRO2": valore2}])</param>
        /// <returns>Restituisce un jobject cosi {TOKEN: valore, SSO_TOKEN: valore}</returns>
        [Obsolete("Non usare, richiamare MW_SessionParams.GetSSOToken(true), questo metodo sarà ripristinato nel caso serva recuperare il token SSO chiedendolo a millewin con il metodo NorvatecFramework.DataManager.Base.GetUserAttribute(\"SSOToken\")")]
        public string GetSSOToken(JObject parameters)
        {
            String s_sso_token = String.Empty;
            String refreshToken = String.Empty;
            bool silent = (Boolean)parameters["SILENT"];

            try
            {
                // Recupero le variabili di sessione
                if (_persistentParams.ContainsKey("SSOToken"))
                {
                    s_sso_token = _persistentParams["SSOToken"];
                }
                else
                {
                  try
                  {
                    dynamic mc = Marshal.GetActiveObject("DradeVia");

                    s_sso_token = (string)mc.SSOTokenValue;
                    refreshToken = mc.SSORefreshTokenValue;
                  }
                  catch (COMException exDradeVia)
                  {
                    Logger.Error("Fallito tentativo di collegarsi alla com DradeVia creata da MW per recuperare token SSO");
                    Logger.Error(exDradeVia);
                  }
                  catch (Exception exDradeVia)
                  {
                    Logger.Error("Fallito tentativo di collegarsi alla com DradeVia creata da MW per recuperare token SSO");
                    Logger.Error(exDradeVia);
                  }
                    if (String.IsNullOrEmpty(s_sso_token)) {
                        Logger.Debug("GetUserAttribute start " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff"));

                        s_sso_token = (string)((Elvetia.NORVATEC.Framework.Core)this.NorvatecFramework).DataManager.Base.GetUserAttribute("SSOToken");
                        Logger.Debug("GetUserAttribute primo " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff"));
                        refreshToken = (string)((Elvetia.NORVATEC.Framework.Core)this.NorvatecFramework).DataManager.Base.GetUserAttribute("SSORefreshToken");
                        Logger.Debug("GetUserAttribute stop " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff"));
                    }
                    Logger.Debug("SSOToken " + (String.IsNullOrEmpty(s_sso_token) ? "assente" : "presente"));
                    Logger.Debug("SSORefreshToken " + (String.IsNullOrEmpty(refreshToken) ? "assente" : "presente"));
                    
                    _addSessionParams("SSOToken", s_sso_token);
                    _addSessionParams("SSORefreshToken", refreshToken); 
                }


                // Controllo se il token è ancora valido - GenericUtils.IsValidJwt standard utility restituisce valore valido se la data di scadenza è ancora nel futuro
                if ( ! Utility.GenericUtils.IsValidJwt(s_sso_token)) 
                {
                    Logger.Debug("Token non valido");

                    if (_persistentParams.ContainsKey("SSORefreshToken"))
                    {
                        refreshToken = _persistentParams["SSORefreshToken"];
                    }

                    using (var ssoAccountManager = new DAO_BASE.SSOAccountManager()) {
                        // Tento il recupero silent
                        if ( ! String.IsNullOrEmpty(refreshToken)) { 
                            s_sso_token = ssoAccountManager.GetAccessTokenSilent(DAO_BASE.SSOAccountManager.CachingMode.CurrentDataOnly, ref refreshToken);
                        }

                        if ( String.IsNullOrEmpty(s_sso_token) && ! silent) {
                            IntPtr mainWindow = GetForegroundWindow();
                            if (mainWindow.Equals(IntPtr.Zero))
                            {
                                mainWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                            }

                            String azureId = HealthBook.Utility.GenericUtility.GetAzureUsername(Contract.GlobalsNorvatec.BackEnd.CloneToDbConnectionParams(), ((Elvetia.NORVATEC.Framework.Core)this.NorvatecFramework).DataManager.Base.User.IdMw);
                            s_sso_token = ssoAccountManager.GetAccessTokenInteractiveByUsername(ref azureId, ((Beans.INorvatecUser)((Elvetia.NORVATEC.Framework.Core)this.NorvatecFramework).DataManager.Base.User).CodiceFiscale, mainWindow, DAO_BASE.SSOAccountManager.CachingMode.CurrentDataOnly, ref refreshToken);
                        }

                        _addSessionParams("SSOToken", s_sso_token);
                        _addSessionParams("SSORefreshToken", refreshToken);

                        try {
                            dynamic mc = Marshal.GetActiveObject("DradeVia");
                            mc.SSOTokenValue = s_sso_token;
                            mc.SSORefreshTokenValue = refreshToken;
                        } catch (Exception exDradeVia) {
                            Logger.Error("Fallito tentativo di collegarsi alla com DradeVia creata da MW per aggiornare token SSO");
                            Logger.Error(exDradeVia);
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            return s_sso_token;
        }

        public string GetSyncMLTokenSSO(JObject parameters)
        {
            String s_sso_token = String.Empty;
            try
            {
                const string cryptKeyOwnerParam = "CF_BACKEND_OWNER";
                
                string key = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "GestioneStudio_chiave_crittazione_cf_utente");
                key = string.IsNullOrEmpty(key) ? "PLACEHOLDER_CRYPT_KEY" : Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(key);
                string cfDbOwner = NorvatecFramework.Decrypt(parameters[cryptKeyOwnerParam].ToString(), key);
                cfDbOwner = cfDbOwner.Equals(parameters[cryptKeyOwnerParam].ToString()) ? string.Empty : cfDbOwner;
                if (string.IsNullOrEmpty(cfDbOwner) || (!((Beans.INorvatecUser)((Elvetia.NORVATEC.Framework.Core)this.NorvatecFramework).DataManager.Base.User).CodiceFiscale.Equals(cfDbOwner) && !((Elvetia.NORVATEC.Framework.Core)this.NorvatecFramework).DataManager.Base.User.TitolariAssociati.Contains(cfDbOwner)))
                {
                    // CF mancante o non corrispondente con l'utente Norvatec/titolari associati
                    MessageBox.Show("Non sono presenti titolari associati con il codice fiscale fornito.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string key_uswerToken = "SyncML_JWTToken_" + cfDbOwner;
                    if (_persistentParams.ContainsKey(key_uswerToken))
                    {
                        s_sso_token = _persistentParams[key_uswerToken];
                    }

                    if (string.IsNullOrEmpty(s_sso_token) || !Utility.GenericUtils.IsValidJwt(s_sso_token))
                    {
                        //Bandiera di silent arriva gà già da parameters
                        string sso_token_user = Utility.MW_SessionParams.GetSSOToken((bool)parameters["SILENT"]);
                        if (!string.IsNullOrEmpty(sso_token_user))
                        {
                            // UserName cloud
                            string username_backend_owner = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "CloudUsername_" + cfDbOwner) ?? string.Empty;


                            // URL
                            string url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SyncML_URL_GetTokenBySSO") ?? string.Empty;
                            if (string.IsNullOrEmpty(url))
                            {
                                string host, port;
                                bool ssl;
                                DAO.Millewin.CloudUtility.ReadCloudProperties(out host, out port, out ssl);
                                host = DAO.Millewin.CloudUtility.GetCloudUrl(ssl, host, port);
                                url = host + "/SyncML/tokensso/Get.do";
                            }

                            // TIMEOUT
                            string syncMLTimeOut = (string) DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncMLTimeOut");
                            int timeout = string.IsNullOrEmpty(syncMLTimeOut) ? 10000 : int.Parse(syncMLTimeOut);

                            Logger.Debug(string.Format("GetTokenJWTBySSOToken PARAMETRI REQUEST: URL:'{0}' - SSOToken:'{1}' - proxy:'{2}' - cfBackendOwner:'{3}' - username_backend_owner:'{4}' - timeout:'{5}ms'", url, "presente", JsonConvert.SerializeObject(Proxy == null ? null : Proxy.Address), cfDbOwner, username_backend_owner, timeout));
                            s_sso_token = Utility.SyncTokenJWT.GetTokenJWTBySSOToken(cfDbOwner, username_backend_owner, sso_token_user, url, timeout, Proxy);
                            Logger.Debug("GetTokenJWTBySSOToken RESPONSE: " + (string.IsNullOrEmpty(s_sso_token) ? "token assente" : "token ricevuto"));

                            _addSessionParams(key_uswerToken, s_sso_token);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            return s_sso_token;
        }

    } // class
} // namespace
// ===========================

namespace Elvetia.NORVATEC.ThinChatClient
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (Environment.ProcessorCount > 1)
            {
                System.Diagnostics.Process.GetCurrentProcess().ProcessorAffinity = (IntPtr)2;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Utility.SingleInstance.SingleApplication.Run(new frmWinBase());
        }
    }
} // namespace
// ===========================

namespace Elvetia.NORVATEC.ThinChatClient.Properties
{
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	// This class was auto-generated by the StronglyTypedResourceBuilder
	// class via a tool like ResGen or Visual Studio.
	// To add or remove a member, edit your .ResX file then rerun ResGen
	// with the /str option, or rebuild your VS project.
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0"), CompilerGenerated, DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("Elvetia.NORVATEC.ThinChatClient.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static System.Drawing.Bitmap cloud_reload_21
		{
			get
			{
				return (System.Drawing.Bitmap)ResourceManager.GetObject("cloud_reload_21", resourceCulture);
			}
		}

		internal static System.Drawing.Icon icon_connected
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("icon_connected", resourceCulture);
			}
		}

		internal static System.Drawing.Icon icon_disconnected
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("icon_disconnected", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap icona_pridadex
		{
			get
			{
				return (System.Drawing.Bitmap)ResourceManager.GetObject("icona_pridadex", resourceCulture);
			}
		}

		internal static System.Drawing.Icon mille
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("mille", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap ricetta
		{
			get
			{
				return (System.Drawing.Bitmap)ResourceManager.GetObject("ricetta", resourceCulture);
			}
		}

		internal static System.Drawing.Icon ricetta1
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("ricetta1", resourceCulture);
			}
		}

		internal static System.Drawing.Icon segretaria
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("segretaria", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap settings
		{
			get
			{
				return (System.Drawing.Bitmap)ResourceManager.GetObject("settings", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap utenti
		{
			get
			{
				return (System.Drawing.Bitmap)ResourceManager.GetObject("utenti", resourceCulture);
			}
		}

		internal static System.Drawing.Icon utenti1
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("utenti1", resourceCulture);
			}
		}
	}

}
