/*
 * Supplies an endpoint override read from the local machine registry, taking the value named
 * URLApiCapaco under a fixed SOFTWARE subkey.
 */
using QuavoLio;
using SmsGateway;
using iAG9SblJZaQvZ8mf4G;
using System.Data.Common;
using Utility;
using log4net;
using Microsoft.Win32;
using System.Data.SqlClient;


namespace SettingsSource
{
    class RegistrySmsProvider : SmsProviderBase
    {
        public override string GetEndpointOverride()
        {
            return ReadRegistryValue("URLApiCapaco");
        }

        /// <summary>
        /// Opens the subkey read-only; a missing key or a missing value both give an empty string,
        /// never null.
        /// </summary>
        private static string ReadRegistryValue(string c)
        {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\MilleWin", writable: false);
            if (registryKey != null)
            {
                object value = registryKey.GetValue(c);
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
