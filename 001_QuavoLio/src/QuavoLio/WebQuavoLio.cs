/*
 * Makes the same provider choice as QuavoLio, but reads the forced provider from a nation-level
 * resource through the PropertiesManager of the ManagerProxy singleton. No region is ever forced.
 * Without a forced value, one region code picks WebLazio and any other code picks WebMille.
 */
using System;
using RestSharp;
namespace QuavoLio
{
    public class WebQuavoLio : AbstractSmsMain
    {
        public override string GetForcedRegion(string regionCode)
        {
            return string.Empty;
        }
        public override string GetSMS_forced_provider(string regionCode)
        {
            return (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(
                StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(-(-1965345875)) ^ 1965342997),StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(1857209565 << 4 ^ -349421432));
        }

        public override EnumProvider GetSmsProviderType(string regionCode)
        {
            string sms_forced_provider = GetSMS_forced_provider(regionCode);
            if (!string.IsNullOrEmpty(sms_forced_provider))
                return (EnumProvider)Convert.ToInt32(sms_forced_provider);

            if (regionCode == StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(967561830 ^ 967563432))
                return EnumProvider.WebLazio;

            return EnumProvider.WebMille;
        }
    }
}
