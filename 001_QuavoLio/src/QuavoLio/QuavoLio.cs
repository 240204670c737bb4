/*
 * Picks the SMS provider from local machine registry values. registryValue reads a named value
 * from one fixed subkey and returns an empty string when the key or the value is absent.
 * GetForcedRegion and GetSMS_forced_provider each read one value through it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Web.Services;
using Microsoft.Win32;

namespace QuavoLio
{
    public class QuavoLio : AbstractSmsMain
    {
        private string registryValue(string key)
        {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(30151151 << 5 ^ 964833626), false);
            if (registryKey != null)
            {
                Object o = registryKey.GetValue(key);
                if (o != null)
                {
                    return o.ToString();
                }

                return string.Empty;
            }
            else
                return string.Empty;
        }

        public override string GetForcedRegion(string regionCode)
        {
            return registryValue(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(1274038059 ^ 1274039739));
        }

        public override string GetSMS_forced_provider(string regionCode)
        {
            return registryValue(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(-1162677932 - -1397481295) ^ 234806779));
        }

        public override EnumProvider GetSmsProviderType(string regionCode)
        {
            string sms_forced_provider = GetSMS_forced_provider(regionCode);
            // A non-empty forced value is parsed as the integer of an EnumProvider member and wins
            // over the region. For example, "3" becomes (EnumProvider)3, while a non-numeric value
            // makes Convert.ToInt32 throw FormatException.
            if (!string.IsNullOrEmpty(sms_forced_provider))
                return (EnumProvider)Convert.ToInt32(sms_forced_provider);

            if (regionCode == StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(53645457 ^ 53647967))
                return EnumProvider.Lazio;

            return EnumProvider.Mille;
        }
    }
}
