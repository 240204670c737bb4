/*
 * Gives an SmsProviderBase subclass its default URL from the local machine registry. GetDefaultUrl
 * names one value, and ReadRegistryValue opens a fixed HKEY_LOCAL_MACHINE subkey read-only and
 * returns that value as text.
 */
using LegacySmsProviders;
using Microsoft.Win32;
namespace LazioRegistrySms
{
    class LazioDbProvider : SmsProviderBase
    {
        public override string GetDefaultUrl()
        {
            return ReadRegistryValue(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(1526846183 ^ 1526847489));
        }
        private static string ReadRegistryValue(string valueName)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(929963564 + 470589027) ^ 1400551309), false);
            // A missing key and a missing value both give an empty string, never null.
            if (key != null)
            {
                object value = key.GetValue(valueName);
                if (value != null)
                {
                    return value.ToString();
                }
                return string.Empty;
            }
            return string.Empty;
        }
    }
}
