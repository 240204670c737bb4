/*
 * Resolves the four service addresses the updater uses: each is read from a machine-wide registry
 * key, and any that is absent or empty falls back to a built-in constant.
 */
using log4net;
using System;
using System.IO.Pipes;
using Utility;

namespace MilleUpdater
{
    class MEndpoint
    {
        private const String SERVICE_URL = "https://api.updates.example/LiveUpdateController/json";
        private const String REST_URL = "https://api.updates.example/LiveUpdateController/json";
        private const String PHARMA_BOOK_URL = "https://api.updates.example";
        private const String FEED_URL = "https://api.updates.example/LiveUpdateController/feed/alert.atom";
        public String ServiceUrl { get; set; }
        public String RestUrl { get; set; }
        public String PharmaBookUrl { get; set; }
        public String FeedUrl { get; set; }
        public MEndpoint()
        {
            // If the key is missing, the properties stay null, which the fallback step below
            // treats the same as an empty value.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\MilleUpdater"))
            {
                if (key != null)
                {
                    RestUrl = key.GetValue("rest_url", "").ToString();
                    ServiceUrl = key.GetValue("service_url", "").ToString();
                    PharmaBookUrl = key.GetValue("url_pharma_book", "").ToString();
                    FeedUrl = key.GetValue("feed_url", "").ToString();
                    key.Close();
                }
            }

            // The fallback runs after the registry read, so an empty string stored in the registry
            // also yields the constant.
            ServiceUrl = String.IsNullOrEmpty(ServiceUrl) ? SERVICE_URL : ServiceUrl;
            RestUrl = String.IsNullOrEmpty(RestUrl) ? REST_URL : RestUrl;
            PharmaBookUrl = String.IsNullOrEmpty(PharmaBookUrl) ? PHARMA_BOOK_URL : PharmaBookUrl;
            FeedUrl = String.IsNullOrEmpty(FeedUrl) ? FEED_URL : FeedUrl;
        }
    }
}
