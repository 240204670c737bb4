/*
 * Returns a PridaDex token for userid_utente_collegato and cf_titolare_paziente by delegating to a
 * SalutePersonale. That SalutePersonale is built lazily from the first Connection passed in and
 * then reused, even when later calls pass another Connection. Any exception from the lookup is
 * logged and turned into an empty-string result. Logging is set up once per process from
 * logCfg/MilleHealthBook_log.xml under the application base directory, into a static Logger.
 */
using log4net;
using Elvetia.Log;
using Elvetia.NORVATEC.Contract;
using System.IO;
using System;
using Utility;

namespace HealthBook
{
    public class SalutePersonaleNorvatec : ISalutePersonaleNorvatec
    {
        private static ILog Logger = null;
        private SalutePersonale salutePersonale;

        public string GetPridaDexTokenByAzureAccount(string userid_utente_collegato, string cf_titolare_paziente, DBConnectionParams Connection)
        {
            System.String tokenPridaDex = String.Empty;

            try
            {
                // Runs before the lookup so the catch block has a configured Logger.
                InitLog();

                if (salutePersonale == null)
                    salutePersonale = new SalutePersonale(Connection);

                tokenPridaDex = salutePersonale.GetPridaDexTokenByAzureAccount(userid_utente_collegato, cf_titolare_paziente);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }

            return tokenPridaDex;
        }

        private void InitLog()
        {
            if (Logger == null)
            {
                // The config path is built from the application base directory, for example
                // BaseDirectory\logCfg\MilleHealthBook_log.xml.
                String loggerFilepath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "MilleHealthBook_log.xml");
                LoggerManager.AddToLogger("MilleHealthBook", new System.IO.FileInfo(loggerFilepath));

                Logger = LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");
            }
        }
    }
}
