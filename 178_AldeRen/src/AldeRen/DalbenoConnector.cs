/*
 * Bridges a COM host to the notification and document services. Construction sets up logging and
 * reads POP3, address and limit settings from the local machine registry into the shared
 * DalbenoSettings singleton, and LoginExtended adds the credentials. SendMsg routes each request
 * by its upper-cased command string to one of three handlers, each built fresh per call, and
 * returns their string result. If a request throws, the exception is logged, its message is kept
 * in DalbenoSettings and the caller gets an empty string.
 */
using System;

using System.Runtime.InteropServices;
using Elvetia.Log;

using Reporting;

using Converters;
using Documents;
using yVteOgeHXTUmCaJEnw;

using System.Xml;
using System.IO;

using log4net;


namespace AldeRen
{
    /// <summary>
    /// COM-visible entry point for the host client. Settings are pushed into the shared
    /// DalbenoSettings singleton, so the constructor must finish before SendMsg is called.
    /// </summary>
    [Guid("4A654F0D-13EB-4E7E-A3E1-B08B4D9CB86C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DalbenoConnector : IDalbenoConnector
    {
        /// <summary>
        /// All instances share this logger, and loadLoggerConfig assigns it, so each construction
        /// reassigns it. SendMsg depends on the constructor having set it.
        /// </summary>
        private static ILog log = null;
        private static string regkey = "SOFTWARE\\Official Dedalus I.N.Si.El. G2 Plug-in";
        private static string reg_PopAddress = "PopAddress";
        private static string reg_PopPort = "PopPort";
        private static string reg_UseSSL = "UseSSL";
        private static string reg_IpAddress = "IpAddress";
        private static string reg_MaxNotifications = "MaxNotifications";

        static DalbenoConnector()
        {
            Bootstrap.Bootstrapper.Initialize();
        }

        public DalbenoConnector()
        {
            Bootstrap.Bootstrapper.Initialize();
            // Logging is set up before Init so that the logger exists before any request arrives.
            // A bad registry value makes Init throw, and construction then fails.
            loadLoggerConfig();
            Init();
        }

        [ComVisible(true)]
        public int GetLoginMethod()
        {
            return 1;
        }

        /// <summary>
        /// Stores the credentials in the singleton, where NotificationReporter later reads them as
        /// the POP3 account and password. Nothing else in this class sets them.
        /// </summary>
        public int LoginExtended(string _username, string _password)
        {
            DalbenoSettings.Instance.username = _username;
            DalbenoSettings.Instance.password = _password;
            return 1;
        }

        private void loadLoggerConfig()
        {
            // Path of the logging configuration file: a looked-up folder and file name under the
            // application's base directory.
            string logging_config = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-237566588 ^ -237566768)), hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-1605683756 ^ -1605684048));
            LoggerManager.AddToLogger("AldeRen.log", new FileInfo(logging_config));
            log = LogManager.GetLogger(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(~1046434821 ^ -1046435216), hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(184086291 ^ 184086169));
            log.Info(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-666089926 ^ -1578191885 ^ 2040722537));
            // The level is parsed only when the file exists; otherwise pluginloglevel is left
            // untouched.
            if (File.Exists(logging_config)) {
                XmlDocument doc = new XmlDocument();
                doc.Load(logging_config);
                // Reads the value attribute of one selected node, upper-cased and trimmed so that
                // case and surrounding spaces don't matter. A missing node or attribute throws a
                // NullReferenceException out of the constructor.
                String loglevel = doc.SelectSingleNode(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-1952029255 ^ -1952029573)).Attributes["value"].InnerText.ToUpper().Trim();
                // Text that matches none of the branches below leaves the level at Off. Two
                // different strings both map to Debug.
                Eu.Teltaza.BrisaRex.LoggingLevel loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Off;

                if (loglevel.Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1860993040 ^ 1860993542)))
                    loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Debug;
                else if (loglevel.Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(669330463 ^ 669331003)))
                    loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Debug;
                else if (loglevel.Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(521741745 ^ -1710092816 ^ -2062865805)))
                    loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Error;
                else if (loglevel.Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-2120640694 ^ -2120641164)))
                    loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Fatal;
                else if (loglevel.Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(115906565 ^ 115907145)))
                    loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Warn;
                else if (loglevel.Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(540760496 ^ 540761066)))
                    loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Verbose;
                else if (loglevel.Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-(2046435)) ^ -2046853)))
                    loglevel_enum = Eu.Teltaza.BrisaRex.LoggingLevel.Off;

                DalbenoSettings.Instance.pluginloglevel = loglevel_enum;
            }
        }

        /// <summary>
        /// Ignores both arguments and rereads the registry settings.
        /// </summary>
        public bool Init(string login, int mode)
        {
            return Init();
        }

        public bool Init()
        {
            // Each setting falls back to a built-in default string when the subkey or value is
            // absent, so every registry entry is optional.
            string value = RegRead(reg_PopAddress);
            if (value == null)
                value = hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-577653404 + 203993392) ^ -373660444);
            DalbenoSettings.Instance.popaddress = value;

            value = RegRead(reg_PopPort);
            if (value == null)
                value = hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1863781282 ^ 1863780650);
            // Int32.Parse throws on non-numeric or out-of-range text, and because the constructor
            // calls Init, that exception surfaces from construction.
            DalbenoSettings.Instance.popport = Int32.Parse(value);

            value = RegRead(reg_UseSSL);
            if (value == null)
                value = hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(1483465215 + -2032328249) ^ -548863660);
            // Boolean.Parse accepts only true or false, in any case and with surrounding
            // whitespace; anything else throws.
            DalbenoSettings.Instance.useSSL = Boolean.Parse(value);

            value = RegRead(reg_IpAddress);
            if (value == null)
                value = hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(2136538645 ^ 2136538293);
            DalbenoSettings.Instance.ipaddress = value;

            value = RegRead(reg_MaxNotifications);
            if (value == null)
                value = hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(69812107 ^ 69811377);
            DalbenoSettings.Instance.maxnotifications = Int32.Parse(value);

            return true;
        }

        public bool Login(string pincode)
        {
            return true;
        }

        public string GetLastLoginError()
        {
            // Always returns an empty string; the error text that SendMsg records in
            // DalbenoSettings is not returned here.
            return "";
        }

        public bool Stop()
        {
            return true;
        }

        public string SendMsg(string parametroChiamataAsl, string documento, string allegato)
        {
            string retval = string.Empty;
            try
            {
                log.Debug(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-1679698910 ^ -1679698074) + parametroChiamataAsl + System.Environment.NewLine
                            + hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-301682740 ^ -301683532) + System.Environment.NewLine
                            + documento);

                // Commands are compared after upper-casing, so the caller's casing is ignored. A
                // null command throws inside the try and ends as an empty result, and an unmatched
                // command also returns empty.
                if (parametroChiamataAsl.ToUpper().Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-1965553131 >> 4 ^ -122846417)))
                    retval = GetNotificationsReport(documento);
                else if (parametroChiamataAsl.ToUpper().Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-(2046435)) ^ -2046543)))
                    retval = RetrieveDocument(documento);
                else if (parametroChiamataAsl.ToUpper().Equals(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-(-1283714558)) ^ 1283714598)))
                    retval = ProcessNotification(documento);
            }
            catch (Exception ex)
            {
                // Failures are never rethrown to the COM caller; the empty return value and the
                // stored message are the only signal.
                log.Error(this, ex);
                DalbenoSettings.Instance._errMessage = ex.Message;
            }

            return retval;
        }

        private string ProcessNotification(string documento)
        {
            return new NotificationProcessor().ProcessNotificationXml(documento);
        }

        private string RetrieveDocument(string documento)
        {
            return new DocumentRetriever().RetrieveDocument(documento);
        }

        private string GetNotificationsReport(string documento)
        {
            return new NotificationReporter().BuildReport(documento);
        }

        /// <summary>
        /// Opens the subkey read-only and returns null when it is missing. GetValue yields null for
        /// a missing value, while a non-string value makes the cast throw InvalidCastException.
        /// </summary>
        private static string RegRead(string valueName)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regkey, false);
            if (key == null)
                return null;
            return (string)key.GetValue(valueName);
        }

    }
}
