/*
 * Builds a cloud service URL from a scheme flag, host and optional port, and reads the cloud
 * settings from the application properties. Each setting falls back to a built-in value when it is
 * missing or cannot be parsed. ReadCloudProperties yields the endpoint, port and scheme flag in
 * the form GetCloudUrl takes.
 */
using System;
using DAO.Millewin;

namespace DAO.Millewin
{
    public class CloudUtility
    {
        public static string GetCloudUrl(bool useHttps, string baseUrl, string portNumber)
        {
            string url;
            if (useHttps)
            {
                url = @"https://";
            }
            else
            {
                url = @"http://";
            }

            url += baseUrl;

            if (!string.IsNullOrEmpty(portNumber))
            {
                url += ":";
                url += portNumber;
            }

            return url;
        }

        /// <summary>
        /// Each value is read with an empty nation key. An empty endpoint falls back to a built-in
        /// host. A null port becomes empty so GetCloudUrl leaves it out. A missing or non-boolean
        /// flag means HTTPS.
        /// </summary>
        public static void ReadCloudProperties(out string CLOUD_Endpoint, out string CLOUD_Port, out bool CLOUD_UseHttps)
        {
            CLOUD_Endpoint = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "CLOUD_Endpoint");
            if (string.IsNullOrEmpty(CLOUD_Endpoint))
            {
                CLOUD_Endpoint = "api.cloudservice.example";
            }

            CLOUD_Port = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "CLOUD_Port");
            if (string.IsNullOrEmpty(CLOUD_Port))
            {
                CLOUD_Port = string.Empty;
            }

            if (!Boolean.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "CLOUD_UseHttps"), out CLOUD_UseHttps))
            {
                CLOUD_UseHttps = true;
            }
        }

        /// <summary>
        /// Only a value that Boolean.TryParse accepts as true, such as "True" in any letter case,
        /// enables the cloud; a missing or unparsable value yields false.
        /// </summary>
        public static bool ReadCloudEnabled()
        {
            bool CLOUD_Enabled;
            if (!Boolean.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "CLOUD_Enabled"), out CLOUD_Enabled))
            {
                CLOUD_Enabled = false;
            }

            return CLOUD_Enabled;
        }
    }
}
