/*
 * Keeps one web updater per data type for the whole process. Each updater is created on first
 * request through InstallWebFactory, using a base URL and a timeout read once from the local
 * machine registry. Later calls for the same type return the cached instance and ignore the proxy
 * and timeout they pass.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Microsoft.Win32;

namespace SyncMLLibCommon.updater
{
    /// <summary>
    /// implementation as factory lookup. for resolve on enummeration type
    /// and singleton type for instance on web
    /// </summary>
    public static class InstallWebMultiton
    {
        private static Dictionary<Beans.Enums.DataType, AbstractWebManager> _instances = new Dictionary<Beans.Enums.DataType, AbstractWebManager>();
        private static string baseUrl = string.Empty;
        private static int _timeout = 60000;

        /// <summary>
        /// get base url
        /// </summary>
        /// <returns></returns>
        private static string GetUrl()
        {
            // Read only while baseUrl is empty; a missing key or empty value falls back to the
            // built-in default address, so after the first call the registry is not read again.
            if (string.IsNullOrEmpty(baseUrl))
            {
                using (RegistryKey productSettingKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\MilleUpdater"))
                {
                    if (productSettingKey != null)
                    {
                        baseUrl = productSettingKey.GetValue(@"url_pharma_book", "").ToString();
                        productSettingKey.Close();
                    }
                }
                baseUrl = string.IsNullOrEmpty(baseUrl) ? "https://api.updates.example/" : baseUrl;
            }

            return baseUrl;
        }

        /// <summary>
        /// Any timeout other than 60000 is returned unchanged. For the default value, the registry
        /// is read once: a numeric value replaces the default, while a missing or invalid value
        /// gives 60001 so the read is not retried. If the key itself is absent, _timeout stays
        /// 60000 and later calls check again.
        /// </summary>
        private static int GetTimeout(int timeout)
        {

            if (timeout != 60000)
            {//deved on request always 2 minuts
                return timeout;
            }
            if (_timeout == 60000)
            {
                using (RegistryKey productSettingKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\MilleUpdater"))
                {
                    if (productSettingKey != null)
                    {
                        try
                        {
                            _timeout = Convert.ToInt32(productSettingKey.GetValue(@"http_timeout_pharma_book", "").ToString());
                        }
                        catch {
                            _timeout = 60000 + 1;
                        }
                        productSettingKey.Close();
                    }
                }
                baseUrl = string.IsNullOrEmpty(baseUrl) ? "https://api.updates.example/" : baseUrl;
            }
            return _timeout;
        }

        /// <summary>
        /// multiton factory
        /// </summary>
        /// <param name="type"></param>
        /// <param name="proxy"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static AbstractWebManager GetInstace(Beans.Enums.DataType type, WebProxy proxy,int timeout=60000)
        {
            // A null returned by the factory for an unknown type is still stored, and later calls
            // return that null.
            if (!_instances.ContainsKey(type))
            {
                _instances.Add(type, InstallWebFactory.CreateWebInstaller(type, GetUrl(), proxy,GetTimeout(timeout)));
            }
            return _instances[type];
        }
    }
}
