/*
 * Gives an SmsProviderBase subclass its default URL from a region-level resource, looked up with
 * three string arguments through the PropertiesManager of the ManagerProxy singleton.
 */
using LegacySmsProviders;
namespace WebLazioSms
{
    class WebLazioProvider : SmsProviderBase
    {
        public override string GetDefaultUrl()
        {
            return (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(394319236 ^ 394320066), StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-1829395087 ^ -1829392489), StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-965957358 << 6 ^ -1691726258));
        }
    }
}
