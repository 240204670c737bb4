using log4net;
using Elvetia.Log;
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Xml;
using GarroRex.Properties;

namespace GarroRex
{
	public partial class GarroRex
	{
		/// <summary>
		///	Costante per identificativo del sistema in LOG: DEMAT
		/// </summary>
        private static readonly string DEMAT_SYSID = "DEMAT";

        private static readonly string DEMAT_SYSID2 = "DEM";

        /// <summary>
        ///	Costante per identificativo del sistema in LOG: EROGATORE
        /// </summary>
        private static readonly string EROGATORE_SYSID = "EROGATORE";

		/// <summary>
		/// This method writes request and responce in specific log file.
		/// </summary>
		/// <param name="xmlDoc"></param>
		/// <param name="dTypeLog"></param>
		/// <param name="exc"></param>
		/// <param name="armPatientID"></param>
		/// <param name="xtrefMIL_NUM"></param>
		private static void WriteVenetoLog(XmlDocument xmlDoc, string dTypeLog, Exception exc, string armPatientID, string xtrefMIL_NUM)
        {
            // A null xmlDoc writes nothing, even when an exception is passed, so failures without
            // XML never reach this file.
            if (xmlDoc != null)
            {
                const string adSysIdVeneto = "VENETO";
                // The file sits under the application base folder, e.g. BaseDirectory "C:\App\"
                // gives "C:\App\log\VENETO.log".
                var logPath = Path.Combine(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log"),
                    $@"{adSysIdVeneto}.log");

                // The "VENETO" repository must be registered before the GetLogger call below,
                // because log4net rejects a repository name it does not know.
                LoggerManager.AddToLogger(adSysIdVeneto, new FileInfo(logPath));

                // The logger name carries the log type, so "Request" becomes "ER.Request".
                var visualizzaLog = LogManager.GetLogger(adSysIdVeneto, $"ER.{dTypeLog}");
                var loggerObject = new LoggerObject(xmlDoc.InnerXml, armPatientID, xtrefMIL_NUM);
                //scrivo nelle diverse versioni del log
                visualizzaLog.Error(loggerObject, exc);
			}
		}
    }
}
