using System.Collections.Generic;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// Process-wide settings of the NORVATEC framework, set at start-up (Core.Init, the server
    /// engine) and read by the DAO classes, gates and plug-ins.
    /// </summary>
    public static partial class GlobalsNorvatec
    {
        /// <summary>Connection to the back-end database (the queue and users).</summary>
        public static BackEndConnectionsParams BackEnd { get; set; }

        /// <summary>Folder the gate plug-ins are loaded from.</summary>
        public static string PluginPathDir { get; set; }

        public static bool StampaDiretta { get; set; }

        public static bool DisablePrinting { get; set; }

        /// <summary>Id of the user whose printer settings apply.</summary>
        public static string UserIdPrinterSettings { get; set; }

        /// <summary>Last printer used and whether it printed a red prescription.</summary>
        public static KeyValuePair<string, bool> UltimaStampa { get; set; }

        /// <summary>The printers chosen by the users.</summary>
        public static PrintersInfo PrinterSettings { get; set; } = new PrintersInfo();

        /// <summary>Prints A4 pages reduced onto A5 paper.</summary>
        public static bool A4toA5 { get; set; }
    }
}
