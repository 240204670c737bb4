using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using LicenseManager;
using LicenseManager.Services;
using log4net;
using MilleBridge;
using MilleUpdater.Services;
using Newtonsoft.Json;
using RestSharp;
using Utility;

namespace MilleUpdater
{
    /// <summary>
    /// Main window of the live update. It sends this workstation's Configuration to the update
    /// service (ServiceUrl, components.json), lists the newer components it offers (Tabella: Key the
    /// file, Value its version, Section the archive to fetch beside the service) and installs the
    /// checked ones into the program folder; it shows the service's alert feed and the users'
    /// licences, asking the licence service (RestUrl) for renewals; it answers the other
    /// workstations on the local HTTP endpoint (port 10100) and keeps the transcod table in step
    /// with the database host's.
    /// </summary>
    public partial class WMain : Form, IRestController
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(WMain));
        private const int HTTP_PORT = 10100;

        private MEndpoint _endpoint;
        private WebProxy _proxy;
        private ApplicationSettings _settings;
        private WorkingEnviroment _env = new WorkingEnviroment();
        private List<LicenseManager.User> _users = new List<LicenseManager.User>();
        private List<Tabella> _components = new List<Tabella>();
        private HttpServer.HttpServer _server;

        public event EventHandler<NotifyArgs> Notify;

        public WMain()
        {
            InitializeComponent();
            Notify += WMain_Notify;
        }

        private void WMain_Load(object sender, EventArgs e)
        {
            _endpoint = new MEndpoint();
            _proxy = GenericUtils.SetProxy(Properties.Settings.Default.ProxyServerName, Properties.Settings.Default.ProxyUserPassword,
                Properties.Settings.Default.ProxyUserName, Properties.Settings.Default.ProxyEnabled);
            _settings = new ApplicationSettings(_endpoint.RestUrl, _proxy);
            _env.DBCP = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
            if (_env.DBCP != null)
                _env.IsCatalogoInstallato = TranscodeMgr.CatalogoInstallato_get(_env.DBCP);

            try
            {
                _server = new HttpServer.HttpServer();
                _server.Add(new MilleUpdaterHttpModule(this));
                _server.Start(IPAddress.Any, HTTP_PORT);
            }
            catch (Exception ex)
            {
                Logger.Error("Endpoint locale non avviato", ex);
            }

            timer_update.Interval = Math.Max(1, _settings.update_interval) * 60000;
            timer_update.Enabled = Properties.Settings.Default.AutomaticUpdateEnabled;
            if (Properties.Settings.Default.verify_at_startup)
                Check();
        }

        /// <summary>
        /// One round of the job: licences, alerts, transcod table and the components on offer.
        /// </summary>
        public void Check()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                _license_check();
                _feed_load();
                _transcode_sync();
                _components_check();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void _license_check()
        {
            _users.Clear();
            pnl_licenses.Controls.Clear();
            if (_env.DBCP == null)
                return;

            using (MilleDbStorage store = new MilleDbStorage(_env.DBCP))
            {
                foreach (var u in store.LoadUsers().Where(x => !string.IsNullOrEmpty(x.ut_cf)))
                {
                    LicenseManager.User user = new LicenseManager.User { Username = u.userid, Cognome = u.cognomeuser, Nome = u.nomeuser, CodiceFiscale = u.ut_cf };
                    user.Tipo = u.tipo_utente == "T" ? TipoUtente_LM.Titolare : u.tipo_utente == "S" ? TipoUtente_LM.Sostituto : TipoUtente_LM.Collaboratore;
                    user.ProgettiInfo = LicenseManager.GestoreProgetti.GetListaProgettiInScadenza(user.CodiceFiscale, _settings.days_global,
                        _settings.days_license_check, _settings.days_license_invalid);
                    _users.Add(user);

                    ctrlLicenceViewerNew viewer = new ctrlLicenceViewerNew();
                    viewer.User = user;
                    viewer.CheckLicense += viewer_CheckLicense;
                    pnl_licenses.Controls.Add(viewer);
                }
            }

            try
            {
                LicenseManagerApi api = new LicenseManagerApi { Url = _endpoint.RestUrl, Proxy = _proxy };
                string info;
                if (api.Update(_users, out info))
                    OnNotify(new NotifyArgs(NotifyType.Info, "Licenze", info));
            }
            catch (Exception ex)
            {
                OnNotify(new NotifyArgs(NotifyType.Warning, "Licenze", ex.Message));
            }
        }

        private void viewer_CheckLicense(object sender, LicenseNewEventArgs e)
        {
            ProjectInfo pi = _users.Where(u => u.CodiceFiscale == e.CodiceFiscale).SelectMany(u => u.ProgettiInfo).First(p => p.Name == e.ProjectName);
            LicenseManagerApi api = new LicenseManagerApi { Url = _endpoint.RestUrl, Proxy = _proxy };
            string key = api.getLicenseKey(e.CodiceFiscale, pi.Code, pi.ExpiredDate);
            if (string.IsNullOrEmpty(key))
                OnNotify(new NotifyArgs(NotifyType.Warning, "Licenze", "Nessuna nuova licenza per " + pi.Description));
            else
                OnNotify(new NotifyArgs(NotifyType.Info, "Licenze", api.setLicenseKey(e.CodiceFiscale, key)));
        }

        private void _feed_load()
        {
            list_feed.Items.Clear();
            foreach (FeedParser.Item item in new FeedParser.FeedParser(_proxy).Parse(_endpoint.FeedUrl))
            {
                XFeed feed = new XFeed(item.Id, item.Title, item.PublishDate, string.IsNullOrEmpty(item.Content) ? item.Summary : item.Content);
                list_feed.Items.Add(new ListViewItem(new[] { feed.PublishDate.ToString("dd/MM/yy"), feed.Title, feed.Message }) { Tag = feed });
            }
        }

        /// <summary>
        /// A workstation whose database is on another host takes the host's transcod table when it
        /// is newer, and sends its own when it is newer.
        /// </summary>
        private void _transcode_sync()
        {
            if (_env.DBCP == null || _env.DBCP.HostName == "127.0.0.1")
                return;
            try
            {
                TranscodeStream local = TranscodeMgr.Transcode_get();
                string remote = HttpClientHelper.TranscodVersione_get(_env.DBCP.HostName, HTTP_PORT);
                switch (TranscodeMgr.TranscodeContent_must_update(local.version, remote))
                {
                    case TranscodeMustUpdateAction.UpdateFromServer:
                        TranscodeMgr.Transcode_put(JsonConvert.DeserializeObject<TranscodeStream>(HttpClientHelper.TranscodContent_get(_env.DBCP.HostName, HTTP_PORT)));
                        break;
                    case TranscodeMustUpdateAction.UpdateServer:
                        HttpClientHelper.TranscodContent_put(_env.DBCP.HostName, HTTP_PORT, JsonConvert.SerializeObject(local));
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Transcod non allineato", ex);
            }
        }

        /// <summary>
        /// Describes this workstation: program versions, database, region and licensed users.
        /// </summary>
        private Configuration _configuration_get()
        {
            Configuration conf = new Configuration();
            conf.Versione = VersionUtils.GetVersion(Application.ExecutablePath).ToString();
            conf.MilleUpdater = conf.Versione;
            conf.IdMacchina = Environment.MachineName;
            foreach (KeyValuePair<string, string> framework in GenericUtils.NetFrameworkList())
                conf.Properties[framework.Key] = framework.Value;
            try
            {
                conf.Properties["antivirus"] = string.Join(", ", GenericUtils.GetAntiVirus());
                conf.MachineGuid = MachineGuidUtils.GetMachineGuid64();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.exe"))
                conf.Versioni.Add(new Versione { Key = Path.GetFileName(file), Value = VersionUtils.GetVersion(file).ToString() });
            foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                conf.Addresses.Add(address.ToString());
            if (_env.DBCP != null)
            {
                conf.Database = new DbConfig { Tipo = _env.DBCP.Provider, Connection = _env.DBCP.ConnectionString(), Versione = TranscodeMgr.EngineVersion_get(_env.DBCP) };
                conf.Versioni.Add(new Versione { Key = "catalogo", Value = TranscodeMgr.CatalogoVersione_get(_env.DBCP) });
                string regione;
                using (MilleDbStorage store = new MilleDbStorage(_env.DBCP))
                    regione = store.GetRecuperaCodiceRegione();
                if (!string.IsNullOrEmpty(regione))
                    conf.Regione = Regioni.GetRegionName(regione);
            }
            foreach (LicenseManager.User user in _users)
                conf.Users.Add(new UtenteMw
                {
                    CodiceFiscale = user.CodiceFiscale, Userid = user.Username, Tipo = user.Tipo.ToString(),
                    Progetti = user.ProgettiInfo.Select(p => new Progetto { Codice = p.Code, Descrizione = p.Description, DataScadenza = p.ExpiredDate }).ToList()
                });
            return conf;
        }

        private void _components_check()
        {
            list_components.Items.Clear();
            try
            {
                RestClient client = new RestClient(new RestClientOptions(_endpoint.ServiceUrl) { Proxy = _proxy });
                RestRequest request = new RestRequest("components.json", Method.Post);
                request.AddStringBody(new ConfigurationSerializer().Serialize(_configuration_get()), ContentType.Json);
                RestResponse response = client.Execute(request);
                if (!response.IsSuccessful)
                    throw new Exception(response.ErrorMessage ?? response.Content);
                _components = JsonConvert.DeserializeObject<List<Tabella>>(response.Content);
            }
            catch (Exception ex)
            {
                Logger.Error("Verifica aggiornamenti", ex);
                OnNotify(new NotifyArgs(NotifyType.Error, "Aggiornamenti", ex.Message));
                return;
            }

            foreach (Tabella component in _components)
                list_components.Items.Add(new ListViewItem(new[] { component.Key, component.Value }) { Tag = component, Checked = true });
            OnNotify(new NotifyArgs(NotifyType.Info, "Aggiornamenti",
                _components.Count == 0 ? "Nessun aggiornamento disponibile" : _components.Count + " aggiornamenti disponibili"));
        }

        /// <summary>
        /// Fetches each checked component's archive and unpacks it into the program folder.
        /// </summary>
        public void Install()
        {
            foreach (ListViewItem item in list_components.CheckedItems.Cast<ListViewItem>().ToList())
            {
                Tabella component = (Tabella)item.Tag;
                string archive = Path.Combine(Path.GetTempPath(), component.Section);
                try
                {
                    using (WebClient client = new WebClient { Proxy = _proxy })
                        client.DownloadFile(_endpoint.ServiceUrl.TrimEnd('/') + "/" + component.Section, archive);
                    ZipFileUtils.ExtractZipFile(archive, null, AppDomain.CurrentDomain.BaseDirectory);
                    HistoryWriter.Write("Aggiornato " + component.Key + " alla versione " + component.Value);
                    list_components.Items.Remove(item);
                    OnNotify(new NotifyArgs(NotifyType.Info, "Aggiornamenti", component.Key + " aggiornato alla versione " + component.Value));
                }
                catch (Exception ex)
                {
                    OnNotify(new NotifyArgs(NotifyType.Error, "Aggiornamenti", component.Key + ": " + ex.Message));
                }
                finally
                {
                    File.Delete(archive);
                }
            }
        }

        /// <summary>
        /// The local HTTP endpoint: what HttpClientHelper asks another workstation.
        /// </summary>
        public string Route(string[] uriParts, string xmlstr, IPAddress address)
        {
            Logger.Debug(address + " " + string.Join("/", uriParts));
            switch (string.Join("/", uriParts))
            {
                case "updates/components/get.do":
                    return JsonConvert.SerializeObject(_components);
                case "catalogo/installato/get.do":
                    return _env.IsCatalogoInstallato.ToString();
                case "catalogo/version_setup/get.do":
                    return _env.DBCP == null ? string.Empty : TranscodeMgr.CatalogoVersioneSetup_get(_env.DBCP);
                case "transcode/version/get.do":
                    return TranscodeMgr.Transcode_get().version;
                case "transcode/content/get.do":
                    return JsonConvert.SerializeObject(TranscodeMgr.Transcode_get());
                case "transcode/content/put.do":
                    return TranscodeMgr.Transcode_put(JsonConvert.DeserializeObject<TranscodeStream>(xmlstr)).ToString();
                case "host/configuration/get.do":
                    return JsonConvert.SerializeObject(_configuration_get());
            }
            return string.Empty;
        }

        protected virtual void OnNotify(NotifyArgs args)
        {
            Notify?.Invoke(this, args);
        }

        /// <summary>
        /// Shows the notice in the status bar and tray, and mails it when the options ask so.
        /// </summary>
        private void WMain_Notify(object sender, NotifyArgs e)
        {
            lbl_status.Text = e.Title + ": " + e.Message;
            notify_icon.ShowBalloonTip(5000, e.Title, e.Message,
                e.NotifyType == NotifyType.Error ? ToolTipIcon.Error : e.NotifyType == NotifyType.Warning ? ToolTipIcon.Warning : ToolTipIcon.Info);
            HistoryWriter.Write(e.Title + ": " + e.Message);

            Properties.Settings s = Properties.Settings.Default;
            bool mail = s.notify_always
                || (e.Title == "Aggiornamenti" && e.NotifyType == NotifyType.Info && s.notify_update_avaible)
                || (e.Title == "Licenze" && (e.NotifyType == NotifyType.Info ? s.notify_license_renewed : s.notify_license_expired));
            if (!s.notify_by_mail || !mail || string.IsNullOrEmpty(s.email_address))
                return;
            try
            {
                new SMTPEmail.Email().sendEmail("updater@mailhost.example", s.email_address.Split(';').ToList(), "Mille Live Update - " + e.Title, string.Empty, e.Message);
            }
            catch (Exception ex)
            {
                Logger.Error("Notifica per posta non inviata", ex);
            }
        }

        private void btn_check_Click(object sender, EventArgs e)
        {
            Check();
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            Install();
        }

        private void btn_settings_Click(object sender, EventArgs e)
        {
            using (WSettings settings = new WSettings())
                if (settings.ShowDialog(this) == DialogResult.OK)
                    timer_update.Enabled = Properties.Settings.Default.AutomaticUpdateEnabled;
        }

        private void timer_update_Tick(object sender, EventArgs e)
        {
            Check();
        }

        private void notify_icon_DoubleClick(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        private void WMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            notify_icon.Visible = false;
            if (_server != null)
                _server.Stop();
        }
    }
}
