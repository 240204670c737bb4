/*
 * REST provider that logs through log4net at Debug level. It takes its endpoint from a
 * nation-level resource lookup instead of the registry.
 */
using log4net;
using RestSharp;
using System;

namespace QuavoLio
{
    internal class WebMilleProvider : AbstractMilleProvider
    {
        static
        ILog logger = LogManager.GetLogger(typeof(WebMilleProvider));

        private string GetForcedRegion(string regionCode)
        {
            return string.Empty;
        }

        public override void LogResponse(string response)
        {
            logger.Debug("Sms Response" + response);
        }

        /// <summary>
        /// Like the registry-based provider, this logs the last parameter's value. Unlike it, there
        /// is no try/catch, so a failure while logging reaches SendSMS.
        /// </summary>
        public override void LogRequest(RestRequest request)
        {
            var parameters = request.Parameters;
            Parameter par = null;
            foreach (Parameter p in parameters)
            {
                par = p;
            }

            if (par != null)
            {
                logger.Debug("Sms Request" + par.Value.ToString());
            }
        }

        public override String GetSMS_EndPoint()
        {

            return (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SMS_Endpoint");

        }
    }

}
