using DAO.Millewin;
using Eu.Teltaza.MilleCommons.SOLE;

namespace DRASARIO
{
    public static class SOLE_WS_EXtensionMethods
    {
        /// <summary>
        /// Applies the mw_gate settings to the SOLE web-service client: the forced send address
        /// (&lt;ProjectId&gt;_WS_SendMessage_url_forced, or _per_asl_&lt;ASL&gt;, the keys PD_GetWebServiceUrl
        /// reads) and the ping/regular/massive timeouts, where they are set.
        /// </summary>
        public static void SetForcedParameters(this SoleWS soleWS)
        {
            var properties = ManagerProxy.getInstance().PropertiesManager;
            string Read(string key) => (string)properties.getResourceForNation("mw_gate", soleWS.ProjectId + key);
            string Url(string asl, string current)
            {
                var perAsl = Read("_WS_SendMessage_url_forced_per_asl_" + asl);
                if (!string.IsNullOrWhiteSpace(perAsl)) return perAsl;
                var forced = Read("_WS_SendMessage_url_forced");
                return string.IsNullOrWhiteSpace(forced) ? current : forced;
            }
            soleWS.WsUrl_101 = Url("101", soleWS.WsUrl_101);
            soleWS.WsUrl_102 = Url("102", soleWS.WsUrl_102);
            soleWS.WsUrl_103 = Url("103", soleWS.WsUrl_103);
            soleWS.WsUrl_104 = Url("104", soleWS.WsUrl_104);
            soleWS.WsUrl_105 = Url("105", soleWS.WsUrl_105);
            soleWS.WsUrl_106 = Url("106", soleWS.WsUrl_106);
            soleWS.WsUrl_109 = Url("109", soleWS.WsUrl_109);
            soleWS.WsUrl_114 = Url("114", soleWS.WsUrl_114);
            if (int.TryParse(Read("_timeout_PING"), out int ping)) soleWS.TimeoutPing = ping;
            if (int.TryParse(Read("_timeout_servizi_ordinari"), out int regular)) soleWS.TimeoutRegularServices = regular;
            if (int.TryParse(Read("_timeout_servizi_massivi"), out int massive)) soleWS.TimeoutMassiveServices = massive;
        }
    }
}
