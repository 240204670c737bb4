/*
 * Lazio provider that takes its endpoint from a region resource lookup; an empty result falls back
 * to the base default.
 */
namespace QuavoLio
{
    internal class WebLazioProvider : AbstractLazioProvider
    {
        public override string GetSMS_EndPoint()
        {
            return (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SMS_Endpoint", "120");
        }
    }

}
