/*
 * Loads connection and runtime settings for one process-wide Settings object from the local
 * machine registry. The Instance getter creates the object under a lock with a double check and
 * runs Init once. Init reads server values from one registry key, builds three service URLs from
 * them, and maps a numeric debug flag from a second key onto a debug level. GetMailServer reads
 * its value lazily from the same first key and caches it in a field. The other values are strings
 * with private setters, except CurrentUser and CurrentSession, which callers may set.
 */
namespace GestoreRicezioneXDE {
    internal partial class Settings {
        public string ServiceUrl { get; private set; }
        public string ServiceUrl2 { get; private set; }
        public string ServiceUrl3 { get; private set; }
        public string ServerHost { get; private set; }
        public string ServerContext { get; private set; }
        public string ServerPort { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string Timeout { get; private set; }
        public string ClientCode { get; private set; }
        public string Mode { get; private set; }
        public string CurrentUser { get; set; }
        public string CurrentSession { get; set; }
        static volatile Settings instance;
        static object syncRoot = new object();
        private int timeout;

        /// <summary>
        /// Converts the string read in Init through the shared yes/no helper, with false as the
        /// fallback.
        /// </summary>
        public bool InvioMailInbox() {
            return Utility.GenericUtils.StrToYesNo(sInvioMailInbox, false);
        }

        public string sInvioMailInbox { get; private set; }

        public string GetMailServer() {

            // The registry is read only while the cached value is null or empty; once a non-empty
            // value is stored, later calls return it directly.
            if (string.IsNullOrEmpty(mailserver)) {

                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
                string path = @"System\CurrentControlSet\Control\Session Manager\System Resources";

                object result = key.OpenSubKey(path, false).GetValue(@"OpKey");

                mailserver = (string)result;

                // Keeps only the text before the first backslash, so "abc\def" becomes "abc"; a
                // value without one is kept whole.
                int idx = mailserver.IndexOf(@"\");

                if (idx >= 0) mailserver = mailserver.Substring(0, idx);

            }

            return mailserver;

        }
        private string mailserver = null;



        public static Settings Instance {
            get {
                if (instance == null) {
                    lock (syncRoot) {
                        // Checked again inside the lock so that threads racing past the first test
                        // create and initialise only one object. Instance is assigned before Init
                        // runs, so the Settings.Instance access at the end of Init returns this
                        // same object.
                        if (instance == null) {
                            instance = new Settings();
                            instance.Init();
                        }
                    }
                }
                return instance;
            }
        }

        public void Init() {

            #region Read from register

            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            string path = @"System\CurrentControlSet\Control\Session Manager\System Resources";
            Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(path, false);
            ServerHost = (string)subKey.GetValue(@"ServerHost");
            ServerContext = (string)subKey.GetValue(@"ServerContext");
            ServerPort = (string)subKey.GetValue(@"ServerPort");
            UserName = (string)subKey.GetValue(@"UserName");
            Password = (string)subKey.GetValue(@"Password");
            Timeout = (string)subKey.GetValue(@"Timeout");
            ClientCode = (string)subKey.GetValue(@"ClientCode");
            sInvioMailInbox = (string)subKey.GetValue(@"SendErrMail");
            Mode = (string)subKey.GetValue(@"Mode", "");
            // If Timeout is missing or not numeric, the integer field is left at 0.
            int.TryParse(Timeout, out timeout);

            string protocol = ServerPort.Equals("443") ? "https://" : "http://";
            ServiceUrl = protocol + ServerHost + ":" + ServerPort + "/" + ServerContext + "/Service1";
            ServiceUrl2 = protocol + ServerHost + ":" + ServerPort + "/services/" + ServerContext + "/Service2";
            ServiceUrl3 = protocol + ServerHost + ":" + ServerPort + "/services/" + ServerContext + "/Service3";

            path = @"SOFTWARE\GestoreRicezioneXDE";
            subKey = key.OpenSubKey(path, false);
            string sDebugFlag = (string)subKey.GetValue(@"DebugFlag");

            #endregion

            // A missing debug flag is treated as 300, which the thresholds below map to info.
            if (string.IsNullOrEmpty(sDebugFlag)) {
                sDebugFlag = "300";
            }
            DebugLevel level = DebugLevel.off;
            int n = int.Parse(sDebugFlag);
            // Thresholds are checked from highest down: 500 or more gives all, 400 to 499 debug, 0
            // to 399 info, and negatives off; a non-numeric flag makes int.Parse throw.
            if (n >= 500) {
                level = DebugLevel.all;
            } else if (n >= 400) {
                level = DebugLevel.debug;
            } else if (n >= 0) {
                level = DebugLevel.info;
            } else {
                level = DebugLevel.off;
            }
            Settings.Instance.debuglevel = level;
        }
    }
}
