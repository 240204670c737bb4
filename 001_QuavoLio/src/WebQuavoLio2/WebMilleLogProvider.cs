/*
 * Builds a RestSmsProviderBase subclass that writes to a log4net logger. LogMessage logs the
 * message, and ConfigureRequest logs the value of the request's last parameter, both at Debug
 * level with a fixed prefix. Its default URL is a nation-level resource from the ManagerProxy
 * singleton's PropertiesManager.
 */
using LegacySmsProviders;
using log4net;
using RestSharp;
namespace WebQuavoLio2
{
    class WebMilleLogProvider : RestSmsProviders.RestSmsProviderBase
    {
        /// <summary>
        /// Shared by all instances and set once by the static constructor before any member runs.
        /// </summary>
        private static ILog log;
        public override void LogMessage(string message)
        {
            log.Debug(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(2275473 >> 3 ^ 285348) + message);
        }
        public override void ConfigureRequest(RestSharp.RestRequest request)
        {
            RestSharp.RequestParameters parameters = request.Parameters;
            RestSharp.Parameter lastParameter = null;
            foreach (RestSharp.Parameter parameter in (RestSharp.ParametersCollection<RestSharp.Parameter>)parameters)
            {
                lastParameter = parameter;
            }
            if (lastParameter != (RestSharp.Parameter)null)
            {
                log.Debug(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(933397579 - 946619179) ^ -13218574) + ((object)lastParameter.Value).ToString());
            }
        }
        public override string GetDefaultUrl()
        {
            return (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(
                StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-411628912 ^ -1339172113 ^ 1465572665), StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(-(-1058614349)) ^ 1058612907));
        }
        static WebMilleLogProvider()
        {
            log = log4net.LogManager.GetLogger(typeof(WebMilleLogProvider));
        }
    }
}
