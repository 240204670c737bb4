using System;
using Utility;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// Connection settings of the NORVATEC back-end database, as handed to Core.Init and to the
    /// gates through GateParameters["backEnd"].
    /// </summary>
    [Serializable]
    public class BackEndConnectionsParams
    {
        public string HostName { get; set; }
        public string DataBaseName { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public string PortNumber { get; set; }
        public string Optionalpars { get; set; }

        /// <summary>The same settings as the DBConnectionParams the DAO classes take.</summary>
        public DBConnectionParams CloneToDbConnectionParams()
        {
            var p = new DBConnectionParams
            {
                HostName = HostName,
                DataBaseName = DataBaseName,
                UserName = UserName,
                UserPassword = UserPassword,
                Optionalpars = Optionalpars
            };
            if (int.TryParse(PortNumber, out int port))
                p.PortNumber = port;
            return p;
        }
    }

    /// <summary>The name Core's files use for Utility.DBConnectionParams.</summary>
    public class DbConnectionParams : DBConnectionParams
    {
    }
}
