using System;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Elvetia.NORVATEC.Contract;
using log4net;
using Newtonsoft.Json.Linq;

namespace Elvetia.NORVATEC.ThinChatClient
{
    /// <summary>
    /// Main form of the tray program: serves the local Func.do endpoint (ChatController) on the host
    /// bus address the host's libraries call (Utility.HostBusSettings), routes the session-parameter
    /// calls to PersistentParams and logs the user in to the chat back end ("ChatServerAddress",
    /// "ChatServerPort" settings). The exit entry closes it.
    /// </summary>
    public class frmWinBase : Form, IChatRoomView
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(frmWinBase));
        private readonly NotifyIcon trayIcon = new NotifyIcon();
        private readonly ContextMenuStrip trayMenu = new ContextMenuStrip();
        private readonly PersistentParams persistentParams = new PersistentParams(logger);
        private HttpServer.HttpServer httpServer;
        private ChatController chatController;
        private ChatUser currentUser;

        public string ServerIpAddress
        {
            get { return ConfigurationManager.AppSettings["ChatServerAddress"] ?? "127.0.0.1"; }
        }

        public int ServerTcpPort
        {
            get { return int.Parse(ConfigurationManager.AppSettings["ChatServerPort"] ?? "10100"); }
        }

        public frmWinBase()
        {
            Text = "NORVATEC.ThinChatClient";
            trayMenu.Items.Add("Esci", null, OnExitClick);
            trayIcon.ContextMenuStrip = trayMenu;
            trayIcon.Icon = SystemIcons.Application;
            trayIcon.Text = Text;
            trayIcon.Visible = true;
            ContextMenuStrip = trayMenu;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            chatController = new ChatController(this);
            HttpLogWriter logWriter = new HttpLogWriter();
            logWriter.OnSendHttpLog += (s, a) => logger.Debug(a.Message);
            httpServer = new HttpServer.HttpServer();
            httpServer.LogWriter = logWriter;
            httpServer.Add(chatController);
            httpServer.Start(IPAddress.Loopback, new Uri(Utility.HostBusSettings.Url).Port);
            currentUser = new ChatUser { IdEsa = Environment.UserName };
            try
            {
                logger.Info("Chat login: " + chatController.Login(currentUser));
            }
            catch (Exception ex)
            {
                logger.Error("Chat login fallito", ex);
            }
        }

        public RGRegoleFuncProt Route(RGRegoleFuncProt func)
        {
            JObject parameters = func.ParametersByRef.Count > 0 ? JObject.Parse((string)func.GetParamByRef(0)) : new JObject();
            switch (func.FuncName)
            {
                case "GET_SESSION_PARAMS":
                    func.RetValue = persistentParams.GetSessionParams(parameters);
                    break;
                case "PUT_SESSION_PARAMS":
                    persistentParams.PutSessionParams(parameters);
                    break;
                case "GET_SYNCML_TOKEN_SSO":
                    func.RetValue = persistentParams.GetSyncMLTokenSSO(parameters);
                    break;
                default:
                    logger.Info("Funzione non gestita: " + func.FuncName);
                    break;
            }
            return func;
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            try
            {
                chatController.Logout(currentUser);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            trayIcon.Visible = false;
            httpServer.Stop();
            Application.Exit();
        }
    }
}
