using System;
using CoreBusiness.MilleEnviroment;
using CoreBusiness.rgregole;

namespace CoreBusiness.BAckend
{
    public class BackendDB
    {
        private string server = string.Empty;
        private string dbName = string.Empty;
        private string user = string.Empty;
        private string password = string.Empty;
        private string cfgFile = string.Empty;
        private int portNumber = 5432;
        private Guid sessionId = Guid.Empty;
        private Session bkSession;
        /// <summary>
        /// Stays null until assigned through RGRegoleEngine; the constructor never sets it.
        /// </summary>
        private RGREngine rgRegoleEngine;
        public Guid SessionId { get => sessionId; set => sessionId = value; }
        public string Server { get => server; set => server = value; }
        public string DbName { get => dbName; set => dbName = value; }
        public string User { get => user; set => user = value; }
        public string Password { get => password; set => password = value; }
        public int PortNumber { get => portNumber; set => portNumber = value; }
        public string CfgFile { get => cfgFile; set => cfgFile = value; }
        public Session BkSession { get => bkSession; set => bkSession = value; }
        public RGREngine RGRegoleEngine { get => rgRegoleEngine; set => rgRegoleEngine = value; }

        /// <summary>
        /// Port and database name are not constructor inputs, so they keep 5432 and an empty string
        /// unless set through their properties afterwards.
        /// </summary>
        public BackendDB(Guid session_id, string dns_name, string user, string password, string cfg_file) 
        {
            sessionId = session_id;
            server = dns_name;
            this.user = user;
            this.password = password;
            cfgFile = cfg_file;
            // The session is built once from server and cfgFile here; later changes to Server or
            // CfgFile do not rebuild it.
            bkSession = new Session(server, cfgFile);
        }
    }
}
