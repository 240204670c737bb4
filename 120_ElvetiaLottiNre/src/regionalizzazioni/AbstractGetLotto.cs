/*
 * Base for the regional batch clients. Its constructor chooses the name LottiNRC or LottiNRE from
 * isNRC. It then loads that name's .log.xml file from the logCfg folder under the application base
 * directory and sets the two loggers that each subclass's PrendiLotto writes to.
 */
using System;
using System.IO;
using log4net;
using Elvetia.LottiNre.RichiestaLottoServiceReference;

namespace Elvetia.LottiNre.regionalizzazioni {
    public abstract class AbstractGetLotto : IGetLotto {
        /// <summary>
        /// Both loggers are static, so every new client of any subclass reassigns them for all
        /// existing instances too.
        /// </summary>
        protected static ILog logger;
        protected static ILog loggerRequest;
        public abstract LottoRicevutaNRE PrendiLotto(String cfMedico, String codRegione, String identificativoLotto, String user, String pwd, string ProxyServer = "", string ProxyUsername = "", string ProxyPassword = "");

        public AbstractGetLotto(bool isNRC = false) {
            string logName = isNRC ? "LottiNRC" : "LottiNRE";
            string configPath = System.IO.Path.Combine(
                System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "logCfg"),
                logName + ".log.xml");
            System.IO.FileInfo configFile = new System.IO.FileInfo(configPath);

            Elvetia.Log.LoggerManager.AddToLogger(logName ?? "", configFile);
            logger = LogManager.GetLogger(logName ?? "", "LottiLogger");
            loggerRequest = LogManager.GetLogger(logName ?? "", isNRC ? "LottiNrcLogger" : "LottiSacLogger");
        }
    }
}
