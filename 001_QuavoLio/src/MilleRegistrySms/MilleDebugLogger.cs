/*
 * Builds a RestSmsProviderBase subclass that takes its default URL from the local machine registry
 * and hands traffic to the DebugLogManager of the ManagerProxy singleton. ConfigureRequest logs
 * only the value of the request's last parameter as the request. LogMessage logs the message as
 * the response. Each call passes three fixed strings and false. Any exception thrown while logging
 * is caught and dropped, so it does not reach the caller.
 */
using System;
using MilleRegistrySms;
namespace MilleRegistrySms
{
    class MilleDebugLogger : RestSmsProviders.RestSmsProviderBase
    {
        public override string GetDefaultUrl()
        {
            return ReadRegistryValue(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(-(-1223894315)) ^ 1223897037));
        }
        public override void ConfigureRequest(RestSharp.RestRequest request)
        {
            try
            {
                RestSharp.RequestParameters parameters = request.Parameters;
                RestSharp.Parameter lastParameter = null;
                // Walks the whole collection only to keep its final item; with no parameters,
                // lastParameter stays null and nothing is logged.
                foreach (RestSharp.Parameter parameter in (RestSharp.ParametersCollection<RestSharp.Parameter>)parameters)
                {
                    lastParameter = parameter;
                }
                if (lastParameter != (RestSharp.Parameter)null)
                {
                    unchecked
                    {
                        DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(lastParameter.Value.ToString(), 
                            StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-2112899018 << 2 ^ 138339584), StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-(573897552) ^ -573896650), StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(933397579 - 946619179 ^ -13218420), false);
                    }
                }
            }
            catch(Exception ex)
            {}

        }
        public override void LogMessage(string message)
        {
            try
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(message, 
                    StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(1227564363 >> 6 ^ 19179853), StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-890932846 ^ 1938028971 ^ -1184463681), StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-328690352 ^ -328689156), false);
            }
            catch (Exception ex)
            {}
        }
        private string ReadRegistryValue(string valueName)
        {
            // Opens the subkey read-only; a missing key or a missing value yields an empty string
            // rather than null.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-401499742 ^ -401500904), false);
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
